// Stand-in for Microsoft.Reporting.WinForms (the ReportViewer control and its LocalReport), a
// report renderer that is not available here. Written from its callers in src/frmProcess.cs and
// src/frmProcess.Designer.cs. It renders no layout: RefreshReport shows the report parameters in
// a Label ("lblReportParameters", one "name: value" line each) docked on top and the rows of the
// first data source in a read-only DataGridView ("dgvReportRows") filling the rest. When the report
// definition can't be found, the Label shows the error and the grid is emptied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public enum ProcessingMode { Local, Remote }

    public class ReportDataSource
    {
        public ReportDataSource() { }
        public ReportDataSource(string name, object value) { Name = name; Value = value; }
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportParameter
    {
        public ReportParameter() { }
        public ReportParameter(string name, string value) { Name = name; Value = value; }
        internal string Name { get; }
        internal string Value { get; }
    }

    public class LocalReport
    {
        internal readonly List<ReportParameter> Parameters = new List<ReportParameter>();
        public Collection<ReportDataSource> DataSources { get; } = new Collection<ReportDataSource>();
        public string ReportPath { get; set; }
        public string ReportEmbeddedResource { get; set; }

        /// <summary>Sets the given parameters, replacing any earlier value under the same name.</summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (var p in parameters)
            {
                Parameters.RemoveAll(q => q.Name == p.Name);
                Parameters.Add(p);
            }
        }

        // Null when the definition is found, else the error text. A path is relative to the current directory.
        internal string FindDefinition()
        {
            if (!string.IsNullOrEmpty(ReportPath))
                return File.Exists(Path.GetFullPath(ReportPath)) ? null : "The report definition '" + ReportPath + "' could not be found.";
            if (string.IsNullOrEmpty(ReportEmbeddedResource))
                return "No report definition has been specified.";
            // The entry assembly's resources, then (for a host such as a test runner) any loaded assembly's.
            var assemblies = new[] { Assembly.GetEntryAssembly() }.Concat(AppDomain.CurrentDomain.GetAssemblies());
            return assemblies.Any(a => a != null && !a.IsDynamic && a.GetManifestResourceNames().Contains(ReportEmbeddedResource))
                ? null : "The report definition resource '" + ReportEmbeddedResource + "' could not be found.";
        }
    }

    public class ReportViewer : Control
    {
        private readonly Label parameters = new Label { Name = "lblReportParameters", Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(4), UseMnemonic = false };
        private readonly DataGridView rows = new DataGridView
        {
            Name = "dgvReportRows", Dock = DockStyle.Fill, ReadOnly = true,
            AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
        };

        public ReportViewer()
        {
            rows.CellPainting += PaintWithoutPrefix;
            Controls.Add(rows);        // added first, so the Label docks above it
            Controls.Add(parameters);
        }

        // Mono's grid would take an '&' in a cell for a mnemonic prefix and hide it, so such cells draw their own text.
        private static void PaintWithoutPrefix(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || !(e.FormattedValue is string text) || !text.Contains("&")) return;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            e.PaintBackground(e.ClipBounds, selected);
            TextRenderer.DrawText(e.Graphics, text, e.CellStyle.Font, e.CellBounds,
                selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor,
                TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            e.Handled = true;
        }

        public LocalReport LocalReport { get; } = new LocalReport();
        public ProcessingMode ProcessingMode { get; set; } = ProcessingMode.Local;

        /// <summary>Shows the parameters and the first data source's rows, or the error text.</summary>
        public void RefreshReport()
        {
            rows.Rows.Clear();
            rows.Columns.Clear();
            string error = LocalReport.FindDefinition();
            if (error != null)
            {
                parameters.Text = "Report error: " + error;
                return;
            }
            parameters.Text = string.Join(Environment.NewLine, LocalReport.Parameters.Select(p => p.Name + ": " + p.Value));
            object value = LocalReport.DataSources.Count > 0 ? LocalReport.DataSources[0].Value : null;
            if (value is DataSet ds) value = ds.Tables.Count > 0 ? ds.Tables[0] : null;
            if (value is BindingSource bs) value = bs.List;
            if (value == null) return;
            var list = ListBindingHelper.GetList(value) as IEnumerable;
            PropertyDescriptorCollection props = ListBindingHelper.GetListItemProperties(value);
            foreach (PropertyDescriptor p in props)
                rows.Columns.Add(p.Name, p.DisplayName);
            if (list == null || props.Count == 0) return;
            foreach (object item in list)
                rows.Rows.Add(props.Cast<PropertyDescriptor>().Select(p => p.GetValue(item)).ToArray());
        }
    }
}
