/*
 * Declares an embedded IUnknown-based COM interface for markers placed at times, along with its
 * enums and the marker record. Calls go through the vtable in declaration order. MarkerAdd returns
 * the ID that MarkerRemove and MarkerGetByID later take.
 */
namespace SbdDataLib
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("FF155B07-F837-42A5-8489-3230F34E2901"), TypeIdentifier]
    public interface IMarker
    {
        int MarkerAdd([In] double fTime, [In] eMarkerType lType, [In] tagENM_MARKER_STATE enState);
        void MarkerRemove([In] int ID);
        /// <summary>
        /// Takes the type as int, so a caller passes a value such as
        /// (int)eMarkerType.mrkCHAPTER_POINT, which is 0.
        /// </summary>
        int MarkerGetCount([In] int lType);
        void MarkerGetByIndex([In] int lIndex, [In] int lType, out tagMarker pData);
        void MarkerGetByID([In] int lID, out tagMarker pData);
    }

    [TypeIdentifier("34637159-37C5-48B2-82BE-D162C4BE07AD", "SbdDataLib.eMarkerType")]
    public enum eMarkerType
    {
        mrkCHAPTER_POINT = 0,
        mrkOther = 4,
        mrkLOOP = 3,
        mrkLSP = 2,
        mrkTHUMB_TIME = 1,
        mrkTimeline = 5,
        mrkTLandCT = 6
    }

    [TypeIdentifier("34637159-37C5-48B2-82BE-D162C4BE07AD", "SbdDataLib.tagENM_MARKER_STATE")]
    public enum tagENM_MARKER_STATE
    {
        enStateNormal = 0,
        enStateNormalWithFocus = 1,
        enStateSelect = 2,
        enStateSelectWithFocus = 3
    }

    /// <summary>
    /// Fields sit at offsets 0, 4, 8, 16, 20 and 24. The double aligns to 8, so the 28 bytes of
    /// data pad out to a 32-byte struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8), TypeIdentifier("34637159-37C5-48B2-82BE-D162C4BE07AD", "SbdDataLib.tagMarker")]
    public struct tagMarker
    {
        public int ID;
        public int lType;
        public double fTime;
        public int lLinkedID;
        public int bSnapTo;
        public tagENM_MARKER_STATE enState;
    }
}
