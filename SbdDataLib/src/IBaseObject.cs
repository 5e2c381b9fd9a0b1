/*
 * Declares a COM interface for an object's start time, duration, group index, thumbnail and XML
 * metadata stored under string tags. Members must stay in native vtable order.
 */
using System;
using System.Runtime.InteropServices;

namespace SbdDataLib
{
    [ComImport]
    [ComConversionLoss]
    [Guid("F838BF3F-90E9-4E8E-B8FD-E961F6BFE061")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBaseObject
    {
        void GetThumbnail(out Int32 pSize, [Out] IntPtr pThumbnail);
        double GetStartTime();
        void GetGroupIndex(out int plIndex, out int plFirst);
        double ComputeDuration();
        void SetMetaData([In, MarshalAs(UnmanagedType.BStr)] string bsTag, [In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode piNode);
        void GetMetaData([In, MarshalAs(UnmanagedType.BStr)] string bsTag, [MarshalAs(UnmanagedType.Interface)] out IXMLDOMNode ppiNode);
        void RemoveMetaData([In, MarshalAs(UnmanagedType.BStr)] string bsTag);
        /// <summary>
        /// Only one byte goes by reference, so hand over a buffer by passing its first element,
        /// with its length in lSize.
        /// </summary>
        void PutThumbnail([In] Int32 lSize, [In] ref byte pThumbnail);
    }
}
