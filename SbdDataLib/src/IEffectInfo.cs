/*
 * Declares a COM interface for reading and updating one effect's ID, layer, GUID, XML data, alpha
 * file, thumbnail and name.
 */
using System;
using System.Runtime.InteropServices;

namespace SbdDataLib
{
    [ComImport]
    [Guid("B9CA3DAC-0CEB-4071-85DE-3BE5448D82AD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComConversionLoss]
    public interface IEffectInfo
    {
        void GetEffectInfo(out int pdwID, out int pdwLayer, out Guid pGUID,
                            [MarshalAs(UnmanagedType.Interface)] out IXMLDOMNode piData);
        void GetAlphaFileObject([MarshalAs(UnmanagedType.IUnknown)] out object ppiAlphaFile);
        void PutAlphaFile([In, MarshalAs(UnmanagedType.BStr)] string bsFileName, [In] Int16 sType);
        void PutData([In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode piData, [In] Int32 bUpdate);
        void GetEffectThumbnail(out Int32 pSize, [Out] IntPtr pThumbnail);
        /// <summary>
        /// bGetText is an Int32, not bool, and its default of 1 is compiled into each C# call that
        /// omits it.
        /// </summary>
        void GetEffectName([MarshalAs(UnmanagedType.BStr)] out string pVal, [In] Int32 bGetText = 1);
    }
}
