// Stand-in for Sage 50 2012 (version 18) data objects, namespace SageDataObject180: thin classes
// over the shared implementation in SdoCore.cs, shaped as this version's callers use them
// (TransactionPost.Header(name) a method).
namespace SageDataObject180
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
        public Field Header(string Name) => HeaderFields[Name];
    }
    public class Fields : FieldsCore<Field> { }
    public class Field : FieldCore { }
}
