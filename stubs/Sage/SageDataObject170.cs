// Stand-in for Sage 50 2011 (version 17) data objects, namespace SageDataObject170: thin classes
// over the shared implementation in SdoCore.cs, shaped as this version's callers use them
// (TransactionPost.Header(name) a method; frmSage17 casts the workspace to IWorkSpace).
namespace SageDataObject170
{
    using SageSdo;

    public interface IWorkSpace
    {
        bool Connect(string Path = "", string Usr = "", string Psw = "", string Unique = "");
        dynamic CreateObject(string Name);
        void Disconnect();
    }

    public class SDOEngine : EngineCore<Workspaces> { }
    public class Workspaces : WorkspacesCore<WorkSpace> { }
    public class WorkSpace : WorkSpaceCore, IWorkSpace { }
    public class SalesRecord : SalesRecordCore<Fields> { }
    public class SalesDeliveryRecord : SdoObject { }
    public class HeaderData : HeaderDataCore<Fields> { }
    public class SplitData : SplitDataCore<Fields> { }
    public class TransactionPost : TransactionPostCore<Fields, SplitData>
    {
        public Field Header(string Name) => HeaderFields[Name];
    }
    public class Fields : FieldsCore<Field> { }
    public class Field : FieldCore { }
}
