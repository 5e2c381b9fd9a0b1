using System;

namespace Cyrofen.MyDVDApp.Utility.General
{
    /// <summary>
    /// It is a EventArg which is passed to subscriber when Selection changes
    /// </summary>
    public sealed class UEDVDThemeItemSelectionChangedArge : EventArgs
    {
        #region members
        private UEDVDThemeItem themeItem;
        private UEDVDThemeItemKind selectedThemeItemKind;
        #endregion

        /// <summary>
        /// Constructor to over-write from parent implementation.
        /// </summary>
        public UEDVDThemeItemSelectionChangedArge()
            : base()
        {
        }

        /// <summary>
        /// Gets/Sets the ThemeItem object.
        /// </summary>
        public UEDVDThemeItem ThemeItem
        {
            get { return themeItem; }
            set { themeItem = value; }
        }

        /// <summary>
        /// Gets/Sets the UEDVDThemeItemKind.
        /// </summary>
        public UEDVDThemeItemKind SelectedThemeItemKind
        {
            get { return selectedThemeItemKind; }
            set { selectedThemeItemKind = value; }
        }
    }
}
