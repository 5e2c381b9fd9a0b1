namespace Cyrofen.MyDVDApp.Utility.General
{
    public enum UEThemeStyle
    {
        HDTheme = 0,
        SDTheme = 1,
    };

    public enum UEDVDThemeItemKind
    {
        Theme,
        MainMenu,
        Chapter
    };
}
