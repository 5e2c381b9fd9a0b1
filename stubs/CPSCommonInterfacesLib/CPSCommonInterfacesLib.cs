/*
 * Stand-in for the CPSCommonInterfacesLib type library, which comes with the engine: the wizard
 * interface that the chapter-detection dialog implements, with the members it implements. Its GUID
 * is a placeholder: the real one is in no given file.
 */
namespace CPSCommonInterfacesLib
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("5F1B2C6A-3D4E-4B8F-9A0C-1E2D3F4A5B6C"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPSCommonWizard
    {
        [DispId(1)]
        void Run([ComAliasName("stdole.OLE_HANDLE")] int hWnd);

        [DispId(2)]
        void SetFiles([In] [MarshalAs(UnmanagedType.Struct)] ref object pvecRotation, [In] [MarshalAs(UnmanagedType.Struct)] ref object pvecMonikers, [In] [MarshalAs(UnmanagedType.Struct)] ref object pvecItemIDs);
    }
}
