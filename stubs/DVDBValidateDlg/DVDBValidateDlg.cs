/*
 * Stand-in for the DVDBValidateDlg type library that comes with the engine (the native host):
 * the validation dialog that DVDProjectManager.ValidateProject news up, with the one member it
 * calls. The dialog belongs to the host; this stand-in shows nothing.
 */
namespace DVDBValidateDlg
{
    public interface IDVDBValidateDlgObj
    {
        void Validate(int hWndParent, object pProjectData, int options);
    }

    public class CDVDBValidateDlgObjClass : IDVDBValidateDlgObj
    {
        public void Validate(int hWndParent, object pProjectData, int options)
        {
        }
    }
}
