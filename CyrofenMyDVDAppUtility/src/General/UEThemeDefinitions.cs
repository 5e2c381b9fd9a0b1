/*
 * Enumerations for DVD themes: HD or SD style, the kind of theme item, and whether a theme applies
 * to one item or all.
 */
namespace Cyrofen.MyDVDApp.Utility.General
{
    public enum UEThemeStyle
    {
        HDTheme = 0,
        SDTheme = 1,
    };

    public enum UEDVDThemeItemKind
    {
        nonekind,
        themekind,
        menukind,
        chapterkind
    };

    public enum UEDVDThemeApplyThemeKind
    {
        applySingle,
        applyAll
    };
}
