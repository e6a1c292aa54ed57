// Stand-in for Sage 50 2015 (version 21) data objects, namespace SageDataObject210: thin classes
// over the shared implementation in SdoCore.cs, shaped as this version's callers use them
// (TransactionPost.Header(name) a method); WorkSpace and Workspaces implement the interfaces
// that src/SageDataObject210/SageDataObject210.cs declares.
namespace SageDataObject210
{
    using SageSdo;

    public class SDOEngine : EngineCore<Workspaces> { }
    public class Workspaces : WorkspacesCore<WorkSpace>, IWorkspaces
    {
        object IWorkspaces.Add(string Name) => Add(Name);
    }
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
