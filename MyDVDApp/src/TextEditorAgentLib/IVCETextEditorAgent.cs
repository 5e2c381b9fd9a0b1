/*
 * Declares a COM interface that sends one formatting command, marshaled as a BSTR, to a text
 * editor agent.
 */
namespace TextEditorAgentLib
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, Guid("31E02AE0-084F-497C-9C4D-B0021E9A0B8A")]
    public interface IVCETextEditorAgent
    {
        void EditorFormatCommand([MarshalAs(UnmanagedType.BStr)] string bstr);
    }
}
