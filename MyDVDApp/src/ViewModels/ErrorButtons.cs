/*
 * Lists the button sets for error prompts, numbered from 1, so 0 matches no member.
 */
namespace Cyrofen.MyDVDApp.ViewModels
{
    public enum ErrorButtons
    {
        OkCancel = 1,
        RetryCancel = 2,
        CancelOnly = 3,
        OkOnly = 4
    }
}
