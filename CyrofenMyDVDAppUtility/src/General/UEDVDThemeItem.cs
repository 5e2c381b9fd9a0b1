/*
 * Holds one DVD menu theme as a bindable item: titles, thumbnail paths and images, motion preview
 * paths, and style and aspect flags, with most setters raising change notification through
 * SetProperty. Assigning ThemeStyleName fills in the rest: SetThemeItemValue reads the theme file
 * path, picks a title, sets the HD and 16:9 flags and finds PNG thumbnails named after the file,
 * then SetMotionPaths looks in the same folder for matching video previews. Paths under the user's
 * Personal folder are handled as custom themes by a shorter branch.
 */
using System.Windows.Media;
using System.IO;
using System.Xml;
using System;

namespace Cyrofen.MyDVDApp.Utility.General
{
    public sealed class UEDVDThemeItem: BindableBase
    {
        /// <summary>
        /// Defaults apply until ThemeStyleName is assigned; ThemeStyle starts as SDTheme and the
        /// non-custom branch only ever raises it to HDTheme.
        /// </summary>
        public UEDVDThemeItem()
        {
            MainMenuTitle = "Main";
            ChapterTitle = "Chapter";
            _bIsExpaned = false;
            ThemeStyle = UEThemeStyle.SDTheme;
            Is16x9Theme = false;
        }

        private string _ThemeTitle;
        public string ThemeTitle
        {
            get
            {
                return _ThemeTitle;
            }
            set
            {
                SetProperty(ref _ThemeTitle, value, "ThemeTitle");
            }
        }

        private string _ThemeThumbnailPath;
        public string ThemeThumbnailPath
        {
            get
            {
                return _ThemeThumbnailPath;
            }
            set
            {
                SetProperty(ref _ThemeThumbnailPath, value, "ThemeThumbnailPath");
            }
        }

        private System.Windows.Media.ImageSource _ThemeThumbnail;
        public System.Windows.Media.ImageSource ThemeThumbnail
        {
            get
            {
                return _ThemeThumbnail;
            }
            set
            {
                SetProperty(ref _ThemeThumbnail, value, "ThemeThumbnail");
                // The main menu image follows the theme image, so a MainMenuThumbnail set before
                // this is replaced; set it afterwards to keep a different one.
                MainMenuThumbnail = value;
            }
        }

        private string _MainMenuTitle;
        public string MainMenuTitle
        {
            get
            {
                return _MainMenuTitle;
            }
            set
            {
                SetProperty(ref _MainMenuTitle, value, "MainMenuTitle");
            }
        }

        private System.Windows.Media.ImageSource _MainMenuThumbnail;
        public System.Windows.Media.ImageSource MainMenuThumbnail
        {
            get
            {
                return _MainMenuThumbnail;
            }
            set
            {
                SetProperty(ref _MainMenuThumbnail, value, "MainMenuThumbnail");
            }
        }

        private string _MainMenuThumbnailPath;
        public string MainMenuThumbnailPath
        {
            get
            {
                return _MainMenuThumbnailPath;
            }
            set
            {
                SetProperty(ref _MainMenuThumbnailPath, value, "MainMenuThumbnailPath");
            }
        }

        private string _ChapterTitle;
        public string ChapterTitle
        {
            get
            {
                return _ChapterTitle;
            }
            set
            {
                SetProperty(ref _ChapterTitle, value, "ChapterTitle");
            }
        }

        private System.Windows.Media.ImageSource _ChapterThumbnail;
        public System.Windows.Media.ImageSource ChapterThumbnail
        {
            get
            {
                return _ChapterThumbnail;
            }
            set
            {
                SetProperty(ref _ChapterThumbnail, value, "ChapterThumbnail");
            }
        }

        private string _ChapterThumbnailPath;
        public string ChapterThumbnailPath
        {
            get
            {
                return _ChapterThumbnailPath;
            }
            set
            {
                SetProperty(ref _ChapterThumbnailPath, value, "ChapterThumbnailPath");
            }
        }

        private string _ThemeStyleName;

        public string ThemeStyleName
        {
            get 
            { 
                return _ThemeStyleName; 
            }
            // No change notification is raised for this property itself, only for the ones
            // SetThemeItemValue assigns; the value must not be null because SetThemeItemValue
            // calls Contains on it.
            set 
            {
                _ThemeStyleName = value;
                SetThemeItemValue(value);
            }
        }

        /// <summary>
        /// Strips folder and extension, e.g. "C:\Themes\hd_Beach.xml" gives "hd_Beach"; empty when
        /// ThemeStyleName is null or empty.
        /// </summary>
        public string ThemeKeyName
        {
            get 
            {
                if (!string.IsNullOrEmpty(ThemeStyleName))
                {
                    return Path.GetFileNameWithoutExtension(ThemeStyleName);
                }
                return string.Empty;
            }
        }

        private bool _bIsSelected;
        public bool IsSelected
        {
            get
            {
                return _bIsSelected;
            }
            set
            {
                SetProperty(ref _bIsSelected, value, "IsSelected");
            }
        }

        private bool _bIsExpaned;
        public bool IsExpaned 
        { 
            get
            {
                return _bIsExpaned;
            }
            set
            {
                SetProperty(ref _bIsExpaned, value, "IsExpaned");
            }
        }
        private UEDVDThemeItemKind _SelectedChapterOrMenu;
        public UEDVDThemeItemKind SelectedChapterOrMenu
        {
            get
            {
                return _SelectedChapterOrMenu;
            }
            set
            {
                SetProperty(ref _SelectedChapterOrMenu, value, "SelectedChapterOrMenu");
            }
        }

        private string _MenuMotionPath;
        public string MenuMotionPath
        {
            get
            {
                return _MenuMotionPath;
            }
            set
            {
                SetProperty(ref _MenuMotionPath, value, "MenuMotionPath");
            }
        }

        private string _ChapterMotionPath;
        public string ChapterMotionPath
        {
            get
            {
                return _ChapterMotionPath;
            }
            set
            {
                SetProperty(ref _ChapterMotionPath, value, "ChapterMotionPath");
            }
        }

        /// <summary>
        /// The private setter means only the constructor and SetThemeItemValue decide the style.
        /// </summary>
        private UEThemeStyle _uThemeStyle;
        public UEThemeStyle ThemeStyle
        {
            get { return _uThemeStyle; }
            private set { _uThemeStyle = value; }
        }

        private bool _bIs16x9Theme;
        public bool Is16x9Theme
        {
            get { return _bIs16x9Theme; }
            private set { _bIs16x9Theme = value; }
        }

        private void SetThemeItemValue(string themePath)
        {
            // A plain substring test: any path containing the Personal folder path counts as a
            // custom theme, which is always 16:9 and HD, titled by its file name with underscores
            // and prefixes left as they are.
            if (themePath.Contains(CUSTOM_THEMES_ROOT_FOLDER))
            {
                Is16x9Theme = true;
                ThemeTitle = Path.GetFileNameWithoutExtension(themePath);
                ThemeStyle = UEThemeStyle.HDTheme;
                // Thumbnails are looked up by exact name next to the theme file, e.g.
                // "Beach_mainm.png" and "Beach_chapm.png"; a missing file leaves the earlier path
                // unchanged.
                string sPath = Path.Combine(Path.GetDirectoryName(themePath),
                            ThemeTitle + "_mainm.png");
                if (File.Exists(sPath))
                {
                    MainMenuThumbnailPath = sPath;
                    ThemeThumbnailPath = sPath;
                }
                sPath = Path.Combine(Path.GetDirectoryName(themePath),
                            ThemeTitle + "_chapm.png");
                if (File.Exists(sPath))
                    ChapterThumbnailPath = sPath;
                SetMotionPaths(Path.GetDirectoryName(themePath), ThemeTitle);
                // Returning here skips the localized title lookup and the prefix cleanup below.
                return;
            }
            string themeFileName = Path.GetFileNameWithoutExtension(themePath);
            string themeFolder = Path.GetDirectoryName(themePath);

            // bIsHDTheme is true exactly when "4x3" appears anywhere in the path, folder names
            // included, and Is16x9Theme is its negation.
            bool bIsHDTheme = themePath.IndexOf("4x3") >= 0;
            Is16x9Theme = !bIsHDTheme;

            // The title comes from the first element child of the localized node whose name
            // attribute is "ThemeName"; otherwise ThemeTitle keeps whatever value it already had.
            string nameKey = ThemeContainer.GetThemeNameFromThemeFile(themePath);
            if (!string.IsNullOrEmpty(nameKey))
            {
                XmlElement localizedNode = ThemeContainer.GetThemeLocalizedNodeByKey(nameKey);
                if(localizedNode != null)
                {
                    for (XmlNode n = localizedNode.FirstChild; n != null; n = n.NextSibling)
                    {
                        if (n.NodeType == XmlNodeType.Element && n.Attributes["name"].Value == "ThemeName")
                        {
                            ThemeTitle = n.InnerText;
                            break;
                        }
                    }
                }
            }
            
            // Because ThemeTitle survives earlier assignments, this fallback runs only when
            // nothing has set a title yet. Each Replace removes every occurrence, e.g.
            // "hd_c10_Summer_Fun" becomes "c10_Summer_Fun", then "Summer_Fun", then "Summer Fun".
            if (string.IsNullOrEmpty(ThemeTitle))
            {
                ThemeTitle = themeFileName.Replace("hd_", "")
                                .Replace("c10_", "")
                                .Replace("c11_", "")
                                .Replace("c12_", "")
                                .Replace("c13_", "")
                                .Replace("A1_", "")
                                .Replace("_", " ");
            }

            // Only files not marked "4x3" whose name contains "hd_" become HDTheme; others keep
            // the style they already had.
            if (!bIsHDTheme)
            {
                if (themeFileName.IndexOf("hd_") >= 0)
                {
                    ThemeStyle = UEThemeStyle.HDTheme;
                }
            }

            // For "hd_Beach" this matches files such as "hd_Beach_mainm.png" in the theme's
            // folder; Directory.GetFiles throws if that folder does not exist.
            string sSearchPattern = string.Format("{0}_*.png", themeFileName);
            string[] files = Directory.GetFiles(themeFolder, sSearchPattern);
            foreach (string sPath in files)
            {
                // The suffix is found anywhere in the full path; when several files match, the
                // last one returned wins.
                if (sPath.IndexOf("_mainm.") > 0)
                {
                    MainMenuThumbnailPath = sPath;
                    ThemeThumbnailPath = sPath;
                }
                else if (sPath.IndexOf("_chapm.") > 0)
                {
                    ChapterThumbnailPath = sPath;
                }

                // Stops once all three paths are non-empty, which can happen on the first file if
                // they were already set by an earlier assignment.
                if (!string.IsNullOrEmpty(MainMenuThumbnailPath) && !string.IsNullOrEmpty(ThemeThumbnailPath) && !string.IsNullOrEmpty(ChapterThumbnailPath))
                {
                    break;
                }
            }
            SetMotionPaths(themeFolder, themeFileName);
        }

        /// <summary>
        /// The motion previews are the video files named as the menu thumbnails
        /// </summary>
        private void SetMotionPaths(string themeFolder, string themeFileName)
        {
            // A missing folder leaves both motion paths untouched instead of throwing.
            if (!Directory.Exists(themeFolder))
                return;
            foreach (string sPath in Directory.GetFiles(themeFolder, string.Format("{0}_*.*", themeFileName)))
            {
                // Candidates match "{name}_*.*", but only those UtilityFunction.isVideoFile
                // accepts are used, so the PNG thumbnails sharing the prefix are skipped.
                if (!UtilityFunction.isVideoFile(sPath))
                    continue;
                if (sPath.IndexOf("_mainm.") > 0)
                {
                    MenuMotionPath = sPath;
                }
                else if (sPath.IndexOf("_chapm.") > 0)
                {
                    ChapterMotionPath = sPath;
                }
            }
        }

        /// <summary>
        /// Read once when the type is initialized; SetThemeItemValue compares every theme path
        /// against this folder path.
        /// </summary>
        private static string CUSTOM_THEMES_ROOT_FOLDER = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
    }
}
