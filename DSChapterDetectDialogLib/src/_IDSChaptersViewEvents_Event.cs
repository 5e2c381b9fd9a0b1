/*
 * The managed event surface of the chapters view's _IDSChaptersViewEvents source interface: one
 * event per method, which the event provider wires to the connection point, and their handler
 * delegates with the parameters of those methods.
 */
namespace DSChapterDetectDialogLib
{
using System.Runtime.InteropServices;

    /// <summary>
    /// The attribute names the COM source interface and the provider type that the runtime creates
    /// on the first subscription, and that provider connects handlers to the object's
    /// _IDSChaptersViewEvents connection point.
    /// </summary>
    [ComEventInterface(typeof(_IDSChaptersViewEvents), typeof(_IDSChaptersViewEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IDSChaptersViewEvents_Event
    {
        event _IDSChaptersViewEvents_ThumbnailChangedEventHandler ThumbnailChanged;
        event _IDSChaptersViewEvents_ThumbnailItemSelectedEventHandler ThumbnailItemSelected;
        event _IDSChaptersViewEvents_ThumbnailItemDblClickEventHandler ThumbnailItemDblClick;
        event _IDSChaptersViewEvents_ThumbnailItemRenameEventHandler ThumbnailItemRename;
        event _IDSChaptersViewEvents_ThumbnailItemRemoveEventHandler ThumbnailItemRemove;
        event _IDSChaptersViewEvents_ToolbarButtonUiUpdateEventHandler ToolbarButtonUiUpdate;
    }

    /// <summary>
    /// bstrVal arrives as a BSTR marshalled to a managed string, and [In] marks it as flowing only
    /// from the view to the handler.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IDSChaptersViewEvents_ThumbnailChangedEventHandler([MarshalAs(UnmanagedType.BStr)] [In] string bstrVal);

    [ComVisible(false)]
    public delegate void _IDSChaptersViewEvents_ThumbnailItemSelectedEventHandler([MarshalAs(UnmanagedType.BStr)] [In] string bstrVal);

    /// <summary>
    /// The double-click, rename and remove notifications carry no arguments.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IDSChaptersViewEvents_ThumbnailItemDblClickEventHandler();

    [ComVisible(false)]
    public delegate void _IDSChaptersViewEvents_ThumbnailItemRenameEventHandler();

    [ComVisible(false)]
    public delegate void _IDSChaptersViewEvents_ThumbnailItemRemoveEventHandler();

    /// <summary>
    /// The only handler that answers back: it receives a button ID and must assign vbEnabled, as C#
    /// requires for every out parameter, and that value flows back to the view.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IDSChaptersViewEvents_ToolbarButtonUiUpdateEventHandler([In] int lButtonID, out bool vbEnabled);
}
