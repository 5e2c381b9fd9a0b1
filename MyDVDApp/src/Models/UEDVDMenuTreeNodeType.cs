namespace Cyrofen.MyDVDApp.Models
{
    /// <summary>
    /// UE DVDProject menu tree node type.
    /// </summary>
    public enum UEDVDMenuTreeNodeType
    {
        // Common type.
        UnKnownNode = 0,

        // menu node.
        MenuNode = 1,

        // navigation node.
        NavigationNode = 2,

        // Combined type = MenuNode | NavigationNode = 3.
        MenuNavigaionNode = MenuNode | NavigationNode,
        
        // title node.
        TitleNode = 4,

        // title navigation node.
        TitleNavigationNode = TitleNode | NavigationNode,

        // chapter node.
        ChapterNode = 8,

        // root node.
        RootNode = 16,

        // intro node.
        IntroNode = 32,

        // chapter menu node.
        ChapterMenuNode = 64,

        // chapter navigation node.
        ChapterNavigationNode = 66,
    }
}
