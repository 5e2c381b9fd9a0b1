/*
 * Implements the event interface through the add_/remove_ methods of the provider.
 */
namespace DSChapterDetectDialogLib
{
    internal sealed partial class _IDSChaptersViewEvents_EventProvider
    {
        /// <summary>
        /// These are explicit implementations, visible only through _IDSChaptersViewEvents_Event;
        /// each accessor forwards unchanged to the provider method for the same event, which owns
        /// the connection-point work.
        /// </summary>
        event _IDSChaptersViewEvents_ThumbnailChangedEventHandler _IDSChaptersViewEvents_Event.ThumbnailChanged
        {
            add { add_ThumbnailChanged(value); }
            remove { remove_ThumbnailChanged(value); }
        }

        event _IDSChaptersViewEvents_ThumbnailItemSelectedEventHandler _IDSChaptersViewEvents_Event.ThumbnailItemSelected
        {
            add { add_ThumbnailItemSelected(value); }
            remove { remove_ThumbnailItemSelected(value); }
        }

        event _IDSChaptersViewEvents_ThumbnailItemDblClickEventHandler _IDSChaptersViewEvents_Event.ThumbnailItemDblClick
        {
            add { add_ThumbnailItemDblClick(value); }
            remove { remove_ThumbnailItemDblClick(value); }
        }

        event _IDSChaptersViewEvents_ThumbnailItemRenameEventHandler _IDSChaptersViewEvents_Event.ThumbnailItemRename
        {
            add { add_ThumbnailItemRename(value); }
            remove { remove_ThumbnailItemRename(value); }
        }

        event _IDSChaptersViewEvents_ThumbnailItemRemoveEventHandler _IDSChaptersViewEvents_Event.ThumbnailItemRemove
        {
            add { add_ThumbnailItemRemove(value); }
            remove { remove_ThumbnailItemRemove(value); }
        }

        /// <summary>
        /// The same forwarding applies to the one event whose handler answers through an out
        /// parameter; this accessor treats it no differently.
        /// </summary>
        event _IDSChaptersViewEvents_ToolbarButtonUiUpdateEventHandler _IDSChaptersViewEvents_Event.ToolbarButtonUiUpdate
        {
            add { add_ToolbarButtonUiUpdate(value); }
            remove { remove_ToolbarButtonUiUpdate(value); }
        }
    }
}
