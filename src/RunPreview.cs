using System.Data;

namespace SEPA_DD
{
    /// <summary>
    /// The data set behind the run preview report: frmProcess.GetData fills its DataTable1 with
    /// the preview query's columns.
    /// </summary>
    public class RunPreview : DataSet
    {
        public RunPreview()
        {
            this.Tables.Add("DataTable1");
        }
    }
}
