/*
 * Declares embedded COM interop types for a disc authoring project. The project object exposes
 * disc settings, and reaches its titles and menus by index or by numeric ID. Strings cross as
 * BSTRs. The DispIds and enum values are fixed numbers that must match the COM component's own.
 * For these ComImport interfaces the declaration order sets the vtable slot each call uses, so
 * members must not be reordered or inserted.
 */
namespace DSProjectData
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, Guid("A9D954A0-0B4E-4AFA-B5FA-B43CB8DC0852")]
    public interface IDSProjectData
    {
        /// <summary>
        /// DispId 4 is also used for Label on IDSTitle and IDSMenu, and each setter marshals the
        /// managed string to a BSTR.
        /// </summary>
        string Label { [DispId(4)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(4)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        DiscFormat DiscFormat { [DispId(20)] get; [DispId(20)] [param: In] set; }
        string VolumeName { [DispId(0x15)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x15)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        string ThemeSource { [DispId(0x3d)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3d)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Typed as uint rather than the TargetType enum. Every enum value is a distinct single
        /// bit, so a combination survives the cast: ISOTarget | ISO_DVDplusR gives 2 | 0x200 =
        /// 0x202.
        /// </summary>
        uint TargetType { [DispId(0x18)] get; [DispId(0x18)] [param: In] set; }
        string ImagePath { [DispId(0x19)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x19)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        string TargetDrive { [DispId(0x1a)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x1a)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        string DisplayName { [DispId(0x23)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x23)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        int TitleCount { [DispId(0x1d)] get; }
        int MenuCount { [DispId(30)] get; }
        uint Options { [DispId(0x1c)] get; [DispId(0x1c)] [param: In] set; }
        /// <summary>
        /// Any index checking happens in the COM object, and a failing HRESULT surfaces here as an
        /// exception.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x26)]
        IDSTitle GetTitle([In] int index);
        /// <summary>
        /// Typed as CDSMenu, which carries IDSMenu's GUID, so the result offers IDSMenu's members
        /// without a further cast.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x2a)]
        CDSMenu GetMenu([In] int index);
        /// <summary>
        /// Comes back as a plain IUnknown object. Casting it to the expected interface issues
        /// QueryInterface and throws InvalidCastException if the object lacks that interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [DispId(0x35)]
        object FindByID([In] int ID);
        DiscSizeEnum DiscSize { [DispId(0x40)] get; [DispId(0x40)] [param: In] set; }
    }

    [ComImport, Guid("04F47E75-CFD6-4A83-BEF7-E88F6A68691D"), TypeIdentifier]
    public interface IDSMenuButton : IDSMenuElement
    {
        [DispId(1)]
        int ID { get; }

        [DispId(2)]
        uint Tag { get; [param: In] set; }

        /// <summary>
        /// Fills both coordinates through out parameters instead of returning a FloatPoint.
        /// </summary>
        [DispId(0x1f7)]
        void GetPosition(out float pX, out float pY);

        [DispId(0x1f8)]
        void SetPosition([In] float x, [In] float y);
    }

    [ComImport, Guid("40CCFF83-B38E-4E74-8B55-3E0B819D8164"), TypeIdentifier]
    public interface IDSTitle
    {
        [DispId(1)]
        int ID { get; }

        uint Tag { [DispId(2)] get; [DispId(2)] [param: In] set; }

        string Source { [DispId(200)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(200)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string Label { [DispId(4)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(4)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [return: MarshalAs(UnmanagedType.IUnknown)]
        [DispId(7)]
        object GetProduction();

        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0xcf)]
        string GetSourceFromProd();
    }

    [ComImport, Guid("D47A5FF2-46EA-49FA-B8A7-368A0C3C9709"), TypeIdentifier]
    public interface IDSEncodingParams
    {
        AspectRatio AspectRatio { [DispId(0x65)] get; [DispId(0x65)] [param: In] set; }
    }

    [ComImport, Guid("B2EBFBA2-7FBB-4106-9400-2363BF5CEC3F"), TypeIdentifier]
    public interface IDSMenu
    {
        int ID { [DispId(1)] get; }

        uint Tag { [DispId(2)] get; [DispId(2)] [param: In] set; }

        string Background { [DispId(0x12d)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x12d)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        int TemplateID { [DispId(10)] get; [DispId(10)] [param: In] set; }
        string Label { [DispId(4)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(4)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Gives button positions as one BSTR rather than numbers, unlike
        /// IDSMenuButton.GetPosition.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x13f)]
        string GetButtonPosition();
    }

    // The element base of buttons and texts, and the menu coclass interface that GetMenu returns:
    // no member of their own is called.
    public interface IDSMenuElement
    {
    }

    /// <summary>
    /// Shares IDSMenu's GUID, so a QueryInterface for it resolves to the same COM interface.
    /// </summary>
    [ComImport, Guid("B2EBFBA2-7FBB-4106-9400-2363BF5CEC3F")]
    public interface CDSMenu : IDSMenu
    {
    }

    [ComImport, Guid("F6ED8B37-9C97-4375-80BF-D053B7814EDB"), TypeIdentifier]
    public interface IDSMenuText : IDSMenuElement
    {
        string String { [DispId(0x384)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x384)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }

    /// <summary>
    /// Two 4-byte floats at Pack 4 give an 8-byte layout, with x at offset 0, y at offset 4 and no
    /// padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4), TypeIdentifier("C9198FE3-9839-49B7-8F12-2327D676BCD6", "DSProjectData.FloatPoint")]
    public struct FloatPoint
    {
        public float x;
        public float y;
    }

    [TypeIdentifier("C9198FE3-9839-49B7-8F12-2327D676BCD6", "DSProjectData.TargetType")]
    public enum TargetType
    {
        DiscTarget = 1,
        ISO_DVDdash9 = 8,
        ISO_DVDplus9 = 0x10,
        ISO_DVDdashR = 0x80,
        ISO_DVDdashRW = 0x100,
        ISO_DVDplusR = 0x200,
        ISO_DVDplusRW = 0x400,
        FolderTarget = 4,
        ISOTarget = 2,
        ISO_BDR = 0x20,
        ISO_BDRE = 0x40,
        ISO_HDR = 0x800,
        ISO_HDRDL = 0x1000
    }

    /// <summary>
    /// The COM side reads the numbers, not the listing order, so entries may appear in any order
    /// but their values must not change.
    /// </summary>
    [TypeIdentifier("C9198FE3-9839-49B7-8F12-2327D676BCD6", "DSProjectData.DiscFormat")]
    public enum DiscFormat
    {
        AVCHD = 11,
        DVD_dashVR = 3,
        DVD_plusVR = 2,
        DVD_Video = 1,
        DVD_Video_CD = 4,
        H_BDMV = 7,
        H_BD_AV = 8,
        H_HDDVD = 9,
        H_HDDVD_VR = 10,
        SVCD = 6,
        VCD = 5
    }

    /// <summary>
    /// Runs from 1 to 11 with no zero member, so default(DiscSizeEnum), which is 0, names no size.
    /// </summary>
    [TypeIdentifier("C9198FE3-9839-49B7-8F12-2327D676BCD6", "DSProjectData.DiscSizeEnum")]
    public enum DiscSizeEnum
    {
        SZ_BD100 = 10,
        SZ_BD128 = 11,
        SZ_BD25 = 8,
        SZ_BD50 = 9,
        SZ_CD650 = 1,
        SZ_CD700 = 2,
        SZ_DVD14 = 3,
        SZ_DVD47 = 4,
        SZ_DVD85 = 5,
        SZ_HD15 = 6,
        SZ_HD30 = 7
    }

    /// <summary>
    /// Zero is AspectRatio_None, so an unset value reads as no aspect ratio.
    /// </summary>
    [TypeIdentifier("C9198FE3-9839-49B7-8F12-2327D676BCD6", "DSProjectData.AspectRatio")]
    public enum AspectRatio
    {
        AspectRatio_None = 0,
        AspectRatio_16x9 = 2,
        AspectRatio_4x3 = 1
    }
}
