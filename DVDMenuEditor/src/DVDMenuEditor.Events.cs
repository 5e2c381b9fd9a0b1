// Coclass interface of the menu-editing control and the managed events of IDSMenuEditorEvents.
namespace DVDMenuEditor
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Creating this interface with new creates CDSMenuEditCtrlClass; it joins the control's
    /// default interface with its events.
    /// </summary>
    [ComImport(), GuidAttribute("0252B3E5-79FB-48EE-BFE9-10C99126821A")]
    [CoClass(typeof(CDSMenuEditCtrlClass))]
    public interface CDSMenuEditCtrl : IDSMenuEditCtrl, IDSMenuEditorEvents_Event
    {
    }
    
    /// <summary>
    /// One .NET event per method of IDSMenuEditorEvents; IDSMenuEditorEvents_EventProvider
    /// implements them.
    /// </summary>
    [ComEventInterface(typeof(IDSMenuEditorEvents), typeof(IDSMenuEditorEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface IDSMenuEditorEvents_Event
    {
        event IDSMenuEditorEvents_OnEnterTextEditModeEventHandler OnEnterTextEditMode;
        
        event IDSMenuEditorEvents_OnExitTextEditModeEventHandler OnExitTextEditMode;
        
        event IDSMenuEditorEvents_ViewChangedEventHandler ViewChanged;
    }
}
