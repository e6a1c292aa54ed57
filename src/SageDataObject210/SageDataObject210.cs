/*
 * Declares late-bound COM dispatch interfaces for adding a named workspace and connecting it to a
 * data path. IWorkspaces.Add returns an IDispatch object for a name, and IWorkSpace connects,
 * creates named objects and disconnects.
 */
namespace SageDataObject210
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, Guid("7075CC64-F056-11D0-A34B-000000000000"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWorkSpace
    {
        /// <summary>
        /// Every argument defaults to an empty string and is marshalled as a BSTR, so callers may
        /// pass only the path; the bool result reports whether the connection was made.
        /// </summary>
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

    [ComImport, TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("7075CC61-F056-11D0-A34B-000000000000")]
    public interface IWorkspaces
    {
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
