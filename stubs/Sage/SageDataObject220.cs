// Stand-in for Sage 50 2016 (version 22) data objects, namespace SageDataObject220: thin classes
// over the shared implementation in SdoCore.cs, shaped as this version's callers use them
// (TransactionPost.Header indexed as Header[name]); they implement the interfaces that
// src/SageDataObject220/SageDataObject220.cs declares.
namespace SageDataObject220
{
    using SageSdo;

    public class SDOEngine : EngineCore<Workspaces>, ISDOEngine { }
    public class Workspaces : WorkspacesCore<WorkSpace>, IWorkspaces
    {
        object IWorkspaces.Add(string Name) => Add(Name);
    }
    public class WorkSpace : WorkSpaceCore, IWorkSpace { }
    public class SalesRecord : SalesRecordCore<Fields>, ISalesRecord { }
    public class SalesDeliveryRecord : SdoObject { }
    public class HeaderData : HeaderDataCore<Fields>, IHeaderData { }
    public class SplitData : SplitDataCore<Fields>, ISplitData { }
    public class TransactionPost : TransactionPostCore<Fields, SplitData>, ITransactionPost
    {
        public Fields Header => HeaderFields;
        object ITransactionPost.Header { get => Header; set => throw new System.NotSupportedException(); }
        object ITransactionPost.Items { get => Items; set => throw new System.NotSupportedException(); }
    }
    public class Fields : FieldsCore<Field>, IFields
    {
        Field IFields.Item(ref object Index) => Item(System.Convert.ToString(Index));
    }
    public class Field : FieldCore, IField { }
}
