/*
 * Receives the editing component's event callbacks through IDSMenuEditorEvents and forwards each
 * one to the owning AxCDSMenuEditCtrl through its matching Raise method, giving that control as
 * the sender.
 */
namespace AxDVDMenuEditor
{
    /// <summary>
    /// ClassInterfaceType.None generates no class interface, so COM sees only the implemented
    /// events interface.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxCDSMenuEditCtrlEventMulticaster : DVDMenuEditor.IDSMenuEditorEvents
    {
        private AxDVDMenuEditor.AxCDSMenuEditCtrl parent;

        public AxCDSMenuEditCtrlEventMulticaster(AxDVDMenuEditor.AxCDSMenuEditCtrl parent)
        {
            this.parent = parent;
        }

        public virtual void OnEnterTextEditMode()
        {
            System.EventArgs e = new System.EventArgs();
            this.parent.RaiseOnOnEnterTextEditMode(this.parent, e);
        }

        public virtual void OnExitTextEditMode()
        {
            System.EventArgs e = new System.EventArgs();
            this.parent.RaiseOnOnExitTextEditMode(this.parent, e);
        }

        public virtual void ViewChanged(uint dwId)
        {
            // The view id is handed on unchanged inside the event arguments.
            AxDVDMenuEditor.IDSMenuEditorEvents_ViewChangedEvent e = new AxDVDMenuEditor.IDSMenuEditorEvents_ViewChangedEvent(dwId);
            this.parent.RaiseOnViewChanged(this.parent, e);
        }
    }
}
