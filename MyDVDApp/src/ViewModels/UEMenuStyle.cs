/*
 * Names three menu styles, two DVD aspect ratios and HD, numbered 0 to 2.
 */
namespace Cyrofen.MyDVDApp.ViewModels
{
    public enum UEMenuStyle
    {
        DVD16x9,
        DVD4x3,
        HD
    }
}
