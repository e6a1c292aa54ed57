/*
 * Declares embedded COM dispatch interfaces for a data object engine: the engine exposes
 * workspaces, workspaces connect and create named objects, cursors step through records that
 * expose field collections, and a transaction post holds a header and items. Each call goes
 * through IDispatch by the DispId on the member, so the ids must match the server, not the member
 * order. IWorkSpace and IWorkspaces carry the same GUIDs as in SageDataObject210, and
 * TypeIdentifier lets the runtime treat embedded interfaces with equal GUIDs as one type.
 */
namespace SageDataObject220
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [ComImport, TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("7E8B84E0-EEFE-11D0-9E5F-008048AADD4E"), DefaultMember("_Value")]
    public interface IField
    {
        object Value { [DispId(6)] get; [DispId(6)] set; }
    }

    [ComImport, TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("3D02C550-EEFE-11D0-9E5F-008048AADD4E")]
    public interface IFields : IEnumerable
    {
        /// <summary>
        /// Index goes by reference as a VARIANT, and the returned Field comes back as an interface
        /// pointer, not an IDispatch.
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        Field Item([MarshalAs(UnmanagedType.Struct)] ref object Index);
    }

    [ComImport, TypeIdentifier, Guid("025D7426-F4F8-11D0-A350-000000000000"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHeaderData
    {
        Fields Fields { [DispId(0x30002)] get; [DispId(0x30002)] set; }
        /// <summary>
        /// The bool result is the only signal these declarations give of whether the move
        /// succeeded, so a loop can stop when MoveNext returns false.
        /// </summary>
        [DispId(0x20003)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool MoveFirst();
        [DispId(0x20005)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool MoveNext();
    }

    [ComImport, TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("DE4DA901-EEF8-11D0-9E5F-008048AADD4E")]
    public interface ISDOEngine
    {
        Workspaces Workspaces { [DispId(1)] get; [DispId(1)] set; }
    }

    [ComImport, TypeIdentifier, Guid("C18182B6-F2D2-11D0-9E63-008048AADD4E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISalesRecord
    {
        /// <summary>
        /// Fields here uses DispId 0x20001, while IHeaderData and ISplitData use 0x30002; a member
        /// copied between interfaces must keep its own interface's id.
        /// </summary>
        Fields Fields { [DispId(0x20001)] get; [DispId(0x20001)] set; }
        [DispId(0x20004)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool MoveFirst();
        [DispId(0x20006)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool MoveNext();
        /// <summary>
        /// Find takes a Partial flag and reports its outcome as a bool, like the moves.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x2000c)]
        bool Find(bool Partial);
    }

    [ComImport, TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("2EAE5310-F696-11D0-9E71-008048AADD4E")]
    public interface ISplitData
    {
        Fields Fields { [DispId(0x30002)] get; [DispId(0x30002)] set; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeIdentifier, Guid("79CFE843-F7A0-11D0-9715-0080489E4153")]
    public interface ITransactionPost
    {
        /// <summary>
        /// Header and Items are typed as object, so callers reach their members late-bound or by a
        /// cast.
        /// </summary>
        object Header { [DispId(0x10001)] get; [DispId(0x10001)] set; }
        object Items { [DispId(0x10002)] get; [DispId(0x10002)] set; }
        /// <summary>
        /// Update reports through its bool result whether the post went through.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Update();
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeIdentifier, Guid("7075CC64-F056-11D0-A34B-000000000000")]
    public interface IWorkSpace
    {
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Connect([MarshalAs(UnmanagedType.BStr)] string Path = "", [MarshalAs(UnmanagedType.BStr)] string Usr = "", [MarshalAs(UnmanagedType.BStr)] string Psw = "", [MarshalAs(UnmanagedType.BStr)] string Unique = "");
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        object CreateObject([MarshalAs(UnmanagedType.BStr)] string Name);
        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Disconnect();
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("7075CC61-F056-11D0-A34B-000000000000"), TypeIdentifier]
    public interface IWorkspaces
    {
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
