 using System;

namespace Cyrofen.MyDVDApp.Utility.General
{
    /// <summary>
    /// Encapsulates the event data that will be used when DVDThemeItem selection changed event is raised.
    /// </summary>
    public sealed class UEDVDThemeItemSelectionChangedArge : EventArgs
    {
        UEDVDThemeItem themeItem;
        UEDVDThemeItemKind themeItemKind;

        /// <summary>
        /// Creates a new instance of UEDVDThemeItemSelectionChangedArge 
        /// </summary>
        public UEDVDThemeItemSelectionChangedArge()
        { }

        /// <summary>
        /// A DVD theme item which represents a DVD theme to be selected.
        /// </summary>
        public UEDVDThemeItem ThemeItem
        {
            get { return themeItem; }
            set { themeItem = value; }
        }

        /// <summary>
        /// A DVD theme item kind which represents the kind of a settings item.
        /// </summary>
        public UEDVDThemeItemKind SelectedThemeItemKind
        {
            get { return themeItemKind; }
            set { themeItemKind = value; }
        }
    }
}
