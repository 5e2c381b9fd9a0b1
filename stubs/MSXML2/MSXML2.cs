/*
 * Stand-in for the MSXML2 type library of Windows, whose interop is not among the project's files:
 * the interfaces that the interop libraries name in their signatures. No member of them is
 * called, so they declare none.
 */
namespace MSXML2
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("2933BF80-7B36-11D2-B20E-00C04F983E60"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IXMLDOMNode
    {
    }

    [ComImport, Guid("2933BF82-7B36-11D2-B20E-00C04F983E60"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IXMLDOMNodeList
    {
    }

    [ComImport, Guid("2933BF81-7B36-11D2-B20E-00C04F983E60"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IXMLDOMDocument : IXMLDOMNode
    {
    }

    [ComImport, Guid("2933BF95-7B36-11D2-B20E-00C04F983E60"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IXMLDOMDocument2 : IXMLDOMDocument
    {
    }
}
