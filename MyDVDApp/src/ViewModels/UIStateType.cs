/*
 * Names six UI states, numbered 0 to 5, from Normal through progress, errors, Complete and Cancel.
 */
namespace Cyrofen.MyDVDApp.ViewModels
{
    public enum UIStateType
    {
        Normal,
        Progress,
        ErrorDuringProgress,
        ErrorAtStart,
        Complete,
        Cancel
    }
}
