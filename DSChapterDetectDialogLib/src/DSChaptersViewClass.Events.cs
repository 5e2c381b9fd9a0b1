/*
 * The chapters view's events, which the runtime routes to _IDSChaptersViewEvents_EventProvider.
 */
namespace DSChapterDetectDialogLib
{
    public partial class DSChaptersViewClass
    {
        /// <summary>
        /// These six events match _IDSChaptersViewEvents_Event by name and delegate type, which
        /// lets the class serve as that interface; they have no bodies, being declared extern on
        /// this interop class.
        /// </summary>
        public virtual extern event _IDSChaptersViewEvents_ThumbnailChangedEventHandler ThumbnailChanged;
        public virtual extern event _IDSChaptersViewEvents_ThumbnailItemSelectedEventHandler ThumbnailItemSelected;
        public virtual extern event _IDSChaptersViewEvents_ThumbnailItemDblClickEventHandler ThumbnailItemDblClick;
        public virtual extern event _IDSChaptersViewEvents_ThumbnailItemRenameEventHandler ThumbnailItemRename;
        public virtual extern event _IDSChaptersViewEvents_ThumbnailItemRemoveEventHandler ThumbnailItemRemove;
        public virtual extern event _IDSChaptersViewEvents_ToolbarButtonUiUpdateEventHandler ToolbarButtonUiUpdate;
    }
}
