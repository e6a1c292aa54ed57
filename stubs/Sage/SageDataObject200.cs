// Stand-in for Sage 50 2014 (version 20) data objects, namespace SageDataObject200: thin classes
// over the shared implementation in SdoCore.cs, shaped as this version's callers use them
// (TransactionPost.Header indexed as Header[name]).
namespace SageDataObject200
{
    using SageSdo;

    public class SDOEngine : EngineCore<Workspaces> { }
    public class Workspaces : WorkspacesCore<WorkSpace> { }
    public class WorkSpace : WorkSpaceCore { }
    public class SalesRecord : SalesRecordCore<Fields> { }
    public class SalesDeliveryRecord : SdoObject { }
    public class HeaderData : HeaderDataCore<Fields> { }
    public class SplitData : SplitDataCore<Fields> { }
    public class TransactionPost : TransactionPostCore<Fields, SplitData>
    {
        public Fields Header => HeaderFields;
    }
    public class Fields : FieldsCore<Field> { }
    public class Field : FieldCore { }
}
