 using System;

namespace Cyrofen.MyDVDApp.Utility.General
{
    /// <summary>
    /// Encapsulates the event data that will be used when DVDThemeItem apply theme raised.
    /// </summary>
    public sealed class UEDVDThemeApplyThemeArge : EventArgs
    {
        UEDVDThemeItem themeItem;
        UEDVDThemeApplyThemeKind applyKind;

        /// <summary>
        /// Creates a new instance of UEDVDThemeApplyThemeArge 
        /// </summary>
        public UEDVDThemeApplyThemeArge()
        { }

        /// <summary>
        /// A DVD theme item which represents a DVD theme to be apply.
        /// </summary>
        public UEDVDThemeItem ThemeItem
        {
            get { return themeItem; }
            set { themeItem = value; }
        }

        /// <summary>
        /// A DVD theme item kind which represents the kind of a apply theme item.
        /// </summary>
        public UEDVDThemeApplyThemeKind ApplyKind
        {
            get { return applyKind; }
            set { applyKind = value; }
        }
    }
}
