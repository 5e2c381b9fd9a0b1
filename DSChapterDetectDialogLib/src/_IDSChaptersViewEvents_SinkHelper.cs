/*
 * Receives calls from the native view's connection point and forwards each one to a managed
 * delegate. The event provider creates one instance per subscription, registers it with Advise,
 * stores the returned cookie here and sets exactly one delegate field. The native side then calls
 * every registered instance for every event, and each instance passes on only the event whose
 * delegate is set.
 */
namespace DSChapterDetectDialogLib
{
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IDSChaptersViewEvents_SinkHelper : _IDSChaptersViewEvents
    {
        /// <summary>
        /// Cookie returned by Advise for this instance, zero until then; the provider passes it to
        /// Unadvise when the matching handler is removed.
        /// </summary>
        public int m_dwCookie;
        public _IDSChaptersViewEvents_ThumbnailChangedEventHandler m_ThumbnailChangedDelegate;
        public _IDSChaptersViewEvents_ThumbnailItemSelectedEventHandler m_ThumbnailItemSelectedDelegate;
        public _IDSChaptersViewEvents_ThumbnailItemDblClickEventHandler m_ThumbnailItemDblClickDelegate;
        public _IDSChaptersViewEvents_ThumbnailItemRenameEventHandler m_ThumbnailItemRenameDelegate;
        public _IDSChaptersViewEvents_ThumbnailItemRemoveEventHandler m_ThumbnailItemRemoveDelegate;
        public _IDSChaptersViewEvents_ToolbarButtonUiUpdateEventHandler m_ToolbarButtonUiUpdateDelegate;

        /// <summary>
        /// A null delegate makes the call a no-op, which is the common case because each instance
        /// carries only one handler.
        /// </summary>
        public void ThumbnailChanged(string bstrVal)
        {
            if (m_ThumbnailChangedDelegate != null) 
            {
                m_ThumbnailChangedDelegate(bstrVal);
                return;
            }
        }
        public void ThumbnailItemSelected(string bstrVal)
        {
            if (m_ThumbnailItemSelectedDelegate != null) 
            {
                m_ThumbnailItemSelectedDelegate(bstrVal);
                return;
            }
        }
        public void ThumbnailItemDblClick()
        {
            if (m_ThumbnailItemDblClickDelegate != null) 
            {
                m_ThumbnailItemDblClickDelegate();
                return;
            }
        }
        public void ThumbnailItemRename()
        {
            if (m_ThumbnailItemRenameDelegate != null) 
            {
                m_ThumbnailItemRenameDelegate();
                return;
            }
        }
        public void ThumbnailItemRemove()
        {
            if (m_ThumbnailItemRemoveDelegate != null) 
            {
                m_ThumbnailItemRemoveDelegate();
                return;
            }
        }
        public void ToolbarButtonUiUpdate(int lButtonID, out bool vbEnabled)
        {
            // The out value must be assigned before any return. With no handler attached the
            // native side receives false; with one attached, the handler's value replaces it.
            vbEnabled = false;
            if (m_ToolbarButtonUiUpdateDelegate != null) 
            {
                m_ToolbarButtonUiUpdateDelegate(lButtonID, out vbEnabled);
                return;
            }
        }

        internal _IDSChaptersViewEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_ThumbnailChangedDelegate = null;
            m_ThumbnailItemSelectedDelegate = null;
            m_ThumbnailItemDblClickDelegate = null;
            m_ThumbnailItemRenameDelegate = null;
            m_ThumbnailItemRemoveDelegate = null;
            m_ToolbarButtonUiUpdateDelegate = null;
        }
    }
}
