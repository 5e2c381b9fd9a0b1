/*
 * Builds and caches one sorted list of DVD menu themes per aspect ratio and hands them out as WPF
 * collection views. LoadTheme scans an optional user theme folder under the Personal folder and
 * the installed theme folder, which the AlternateContent registry value can redirect. It orders
 * the themes by title, loads their thumbnails, and stores the result in _themes16x9 or _themes4x3.
 * Later calls reuse that cached list. The lookup methods and AddNewTheme read only these static
 * fields, so they expect a Get...ThemesAsync call for the same ratio to have run first.
 * GetThemeLocalizedNodeByKey likewise relies on the string table that LoadTheme loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Collections;
using System.Collections.ObjectModel;

namespace Cyrofen.MyDVDApp.Utility.General
{
    /// <summary>
    /// all menus thumbnails in other language need to translate by run time
    /// </summary>
    public sealed class ThemeContainer
    {
        /// <summary>
        /// Null means that ratio has not been loaded yet. Once set, LoadTheme returns it without
        /// rescanning the disk, so later changes on disk only appear through AddNewTheme.
        /// </summary>
        private static ObservableCollection<UEDVDThemeItem> _themes4x3;
        private static ObservableCollection<UEDVDThemeItem> _themes16x9;

        // localized DVD templates based on language id
        private static XmlDocument __localStringTable;

        /// <summary>
        /// Custom themes live under the user's Personal folder, with customThemesFolderName
        /// combined beneath it.
        /// </summary>
        private static string CUSTOM_THEMES_ROOT_FOLDER = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        /// <summary>
        /// Load Themes from path
        /// </summary>
        private static async Task<ObservableCollection<UEDVDThemeItem>> LoadTheme(string appRootPath, string customThemesFolderName, bool is16x9 = true)
        {
            SortedSet<UEDVDThemeItem> sortedSet = null;

            ObservableCollection<UEDVDThemeItem> themes = _themes16x9;
            if (!is16x9)
            {
                themes = _themes4x3;
            }

            // The first call for a ratio builds the list. SortedSet with ByAlpha keeps the themes
            // ordered by ThemeTitle and silently drops any item whose title compares equal to one
            // already added. Custom themes are added before installed ones, so a custom theme wins
            // a title clash.
            if (null == themes)
            {
                sortedSet = new SortedSet<UEDVDThemeItem>(new ByAlpha());
            }
            else
            {
                return themes;
            }

            // Here to handle alterantive folder.
            string alternateContentFolder = appRootPath;
            // The AlternateContent value is cut just before its last "Content", ignoring case. For
            // example, "D:\Media\Content\DVD" gives index 9 and becomes "D:\Media\".
            RegistryKey path = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Roxio\\MYDVD\\MyDVD\\Paths");
            if (path!=null&& path.GetValue("AlternateContent")!=null)
            {
                alternateContentFolder = path.GetValue("AlternateContent") as string;
                alternateContentFolder = alternateContentFolder.Substring(0, alternateContentFolder.LastIndexOf("Content", StringComparison.CurrentCultureIgnoreCase));
            }
            // The key is closed whether or not the value was present.
            if (path != null)
                path.Close();
            if(!string.IsNullOrEmpty(customThemesFolderName))
            {
                // load user custom theme here
                string customThemesPath = Path.Combine(CUSTOM_THEMES_ROOT_FOLDER, customThemesFolderName);
                if (Directory.Exists(customThemesPath))
                {
                    foreach(string item in Directory.EnumerateDirectories(customThemesPath))
                    {
                        // A custom theme must be a subfolder X holding X\X.dmsd, for example
                        // "...\Wedding\Wedding.dmsd". ValidateThemeDirectory then checks for the
                        // rest of its files.
                        string themeDmsdFile = Path.Combine(item, Path.GetFileName(item)) + ".dmsd";
                        if (File.Exists(themeDmsdFile))
                        {
                            if(ValidateThemeDirectory(item))
                                sortedSet.Add(new UEDVDThemeItem() { ThemeStyleName = themeDmsdFile});
                        }
                    }
                }
            }

            // Only the top-level *.dmsd files of the installed folder for this ratio are
            // enumerated. Subfolders are not searched.
            string dmsdFolder = UtilityFunction.CominbeDVDThemePathFromAppRoot(alternateContentFolder, is16x9, null);
            // The string table is loaded from appRootPath, not from the alternate folder, so
            // localized lookups work after any theme load.
            ThemeContainer.LoadLocalizedStringTable(appRootPath);
            string filter = "*.dmsd";
            // The exclusion test is a substring match against the full path, so any file name
            // ending in "4AE.dmsd" is skipped as well.
            string[] excludeSamples = new string[] { "4AE.dmsd" };
            // loop all folders
            foreach (string file in Directory.EnumerateFiles(dmsdFolder, filter))
            {
                bool bExclude = false;
                foreach (string iter in excludeSamples)
                {
                    if (file.Contains(iter))
                    {
                        bExclude = true;
                        break;
                    }
                }

                if (!bExclude)
                {
                    // create theme item
                    UEDVDThemeItem themeItem = new UEDVDThemeItem()
                    {
                        ThemeStyleName = file
                    };
                    sortedSet.Add(themeItem);
                }
            }

            // Thumbnails are loaded one at a time once the set is complete. A missing image file
            // just leaves that property unset.
            foreach (UEDVDThemeItem item in sortedSet)
            {
                if (File.Exists(item.ThemeThumbnailPath))
                {
                    item.ThemeThumbnail = await LoadImageSourceFromFile(item.ThemeThumbnailPath);
                }
                if (File.Exists(item.ChapterThumbnailPath))
                {
                    item.ChapterThumbnail = await LoadImageSourceFromFile(item.ChapterThumbnailPath);
                }
            }

            // The sorted set is copied into a new ObservableCollection in title order. Items that
            // AddNewTheme appends later go at the end and are not re-sorted.
            if (!is16x9)
            {
                _themes4x3 = new ObservableCollection<UEDVDThemeItem>(sortedSet);
            }
            else
            {
                _themes16x9 = new ObservableCollection<UEDVDThemeItem>(sortedSet);
            }

            themes = is16x9 ? _themes16x9 : _themes4x3;
            return themes;
        }

        /// <summary>
        /// The base name is the folder's last segment without any extension. The method returns
        /// false at the first missing file among base.dmsd, base_chapm.png, base_mainm.png,
        /// base_thmbn.png, base_main.dmsm and base_chap.dmsm.
        /// </summary>
        private static bool ValidateThemeDirectory(string themeFolder)
        {
            string mainBackground = Path.GetFileNameWithoutExtension(themeFolder);
            string dmsdFile = Path.Combine(themeFolder, mainBackground + ".dmsd");
            if (!System.IO.File.Exists(dmsdFile))
                return false;
            string chapmFile = Path.Combine(themeFolder, String.Format("{0}_chapm.png", mainBackground));
            if (!System.IO.File.Exists(chapmFile))
                return false;
            string mainmFile = Path.Combine(themeFolder, String.Format("{0}_mainm.png", mainBackground));
            if (!System.IO.File.Exists(mainmFile))
                return false;

            string thmbnFile = Path.Combine(themeFolder, String.Format("{0}_thmbn.png", mainBackground));
            if (!System.IO.File.Exists(thmbnFile))
                return false;

            string mainDmsmFile = Path.Combine(themeFolder, String.Format("{0}_main.dmsm", mainBackground));
            if (!System.IO.File.Exists(mainDmsmFile))
                return false;
            string chapDmsmFile = Path.Combine(themeFolder, String.Format("{0}_chap.dmsm", mainBackground));
            if (!System.IO.File.Exists(chapDmsmFile))
                return false;

            return true;
        }

        /// <summary>
        /// A new ListCollectionView is made on each call, so the HD filter does not touch the
        /// shared default view that GetAllThemesAsync returns.
        /// </summary>
        public async static Task<ICollectionView> GetHDThemesAsync(string appRootPath, string customThemesFolderName, bool is16x9 = true)
        {
            ObservableCollection<UEDVDThemeItem> themes = await LoadTheme(appRootPath, customThemesFolderName, is16x9);
            ICollectionView collection = new ListCollectionView(themes);
            collection.Filter = null;
            collection.Filter = o => (o as UEDVDThemeItem).ThemeStyle == UEThemeStyle.HDTheme;
            
            return collection;
        }

        /// <summary>
        /// Runs synchronously. Blocking on .Result is harmless here because LoadImageSourceFromFile
        /// has no await and returns an already completed task. There is no duplicate check, and the
        /// list for the chosen ratio must already be loaded.
        /// </summary>
        public static void AddNewTheme(string themePath, bool is16x9 = true)
        {
            if (string.IsNullOrEmpty(themePath))
                return;

            UEDVDThemeItem item = new UEDVDThemeItem() { ThemeStyleName = themePath   };
            if(File.Exists(item.ThemeThumbnailPath))
            {
                item.ThemeThumbnail = LoadImageSourceFromFile(item.ThemeThumbnailPath).Result;
            }
            if (File.Exists(item.ChapterThumbnailPath))
            {
                item.ChapterThumbnail = LoadImageSourceFromFile(item.ChapterThumbnailPath).Result;
            }
            if (is16x9)
                _themes16x9.Add(item);
            else
                _themes4x3.Add(item);
        }

        /// <summary>
        /// Despite its name this method is neither async nor reloading. It clears the filter on the
        /// default view of the cached list, which every binding using that default view shares.
        /// </summary>
        public static ICollectionView RefreshAllThemesAsync(bool is16x9 = true)
        {
            ObservableCollection<UEDVDThemeItem> themes = is16x9 ? _themes16x9 : _themes4x3;
            ICollectionView collection = CollectionViewSource.GetDefaultView(themes);
            collection.Filter = null;
            return collection;
        }

        /// <summary>
        /// CollectionViewSource.GetDefaultView returns the same view for the same collection, so
        /// repeated calls share one view and its filter.
        /// </summary>
        public async static Task<ICollectionView> GetAllThemesAsync(string appRootPath, string customThemesFolderName, bool is16x9 = true)
        {
            ObservableCollection<UEDVDThemeItem> themes = await LoadTheme(appRootPath, customThemesFolderName, is16x9);
            ICollectionView collection = CollectionViewSource.GetDefaultView(themes);
            collection.Filter = null;
            return collection;
        }

        /// <summary>
        /// The SD counterpart of GetHDThemesAsync, again using its own ListCollectionView.
        /// </summary>
        public async static Task<ICollectionView> GetSDThemesAsync(string appRootPath, string customThemesFolderName, bool is16x9 = true)
        {
            ObservableCollection<UEDVDThemeItem> themes = await LoadTheme(appRootPath, customThemesFolderName, is16x9);
            ICollectionView collection = new ListCollectionView(themes);
            collection.Filter = null;
            collection.Filter = o => (o as UEDVDThemeItem).ThemeStyle == UEThemeStyle.SDTheme;
            return collection;
        }

        /// <summary>
        /// It is expensive operation, don't use frequently
        /// </summary>
        public static UEDVDThemeItem LoadThemeItemByThemeFileNameAsync(string themeFilePath, bool is16x9 = true, bool bIgnorePath = true)
        {
            // Runs synchronously and only searches the cached list. It returns null if that ratio
            // is not loaded or nothing matches.
            UEDVDThemeItem item = null;
            ObservableCollection<UEDVDThemeItem> themes = _themes16x9;
            if (!is16x9)
            {
                themes = _themes4x3;
            }

            if (null != themes)
            {
                // With bIgnorePath the match compares the file name without extension to
                // ThemeKeyName, ignoring case, so "C:\x\Comic.dmsd" matches key "comic". Otherwise
                // ThemeStyleName must equal the path exactly, with case.
                string strThemeName = System.IO.Path.GetFileNameWithoutExtension(themeFilePath);
                foreach (UEDVDThemeItem iter in themes)
                {
                    UEDVDThemeItem iterItem = iter as UEDVDThemeItem;
                    if (null == iterItem)
                        continue;
                    if (!bIgnorePath)
                    {
                        if (iterItem.ThemeStyleName == themeFilePath)
                        {
                            item = iterItem;
                            break;
                        }
                    }
                    else
                    {
                        if (string.Compare(iterItem.ThemeKeyName, strThemeName, true) == 0)
                        {
                            item = iterItem;
                            break;
                        }
                    }
                }
            }
            return item;
        }

        public static UEDVDThemeItem FindThemeByThemeKeyName(string themeName, bool bIs16x9 = true)
        {
            // Returns the first cached theme in title order whose ThemeKeyName contains themeName.
            // The test is case-sensitive, and an empty themeName matches the first item.
            UEDVDThemeItem item = null;
            ObservableCollection<UEDVDThemeItem> themes = _themes16x9;
            if (!bIs16x9)
            {
                themes = _themes4x3;
            }

            if (null != themes)
            {
                foreach (UEDVDThemeItem iter in themes)
                {
                    UEDVDThemeItem iterItem = iter as UEDVDThemeItem;
                    if (null == iterItem)
                        continue;
                    if (iterItem.ThemeKeyName.IndexOf(themeName) >= 0)
                    {
                        item = iterItem;
                        break;
                    }
                }
            }
            return item;
        }

        public static UEDVDThemeItem FindThemeByThemeBackgroundName(string backgroundName, bool bIs16x9 = true)
        {
            // Returns the first cached theme whose .dmsd file lists a menu background with exactly
            // this name, without extension.
            UEDVDThemeItem item = null;
            ObservableCollection<UEDVDThemeItem> themes = _themes16x9;
            if (!bIs16x9)
            {
                themes = _themes4x3;
            }

            if (null != themes)
            {
                foreach (UEDVDThemeItem iter in themes)
                {
                    UEDVDThemeItem iterItem = iter as UEDVDThemeItem;
                    if(null == iterItem)
                        continue;

                    // Each theme file is loaded and parsed again on every call, so the cost grows
                    // with the number of themes.
                    List<string> backgrounds = GetBackgroundsInTheme(iterItem.ThemeStyleName);
                    if (backgrounds != null && backgrounds.IndexOf(backgroundName) >= 0)
                    {
                        item = iterItem;
                        break;
                    }
                }
            }
            return item;
        }

        public static List<string> GetBackgroundsInTheme(string themePath)
        {
            // Yields one entry per Menu element in document order, with folder and extension
            // removed from its background attribute. A missing attribute gives an empty entry.
            // Only a missing file returns null; other load errors propagate.
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            try
            {
                doc.Load(themePath);
            }
            catch(FileNotFoundException)
            {
                return null;
            }
            List<string> result = new List<string>();
            IEnumerator iter = doc.GetElementsByTagName("Menu").GetEnumerator();
            while(iter.MoveNext())
            {
                XmlElement element = iter.Current as XmlElement;
                string backgroundName = System.IO.Path.GetFileNameWithoutExtension(element.GetAttribute("background"));
                result.Add(backgroundName);
            }
            return result;
        }
        /// <summary>
        /// Load image source from file
        /// freeze it's thread safe
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <returns></returns>
        private async static Task<ImageSource> LoadImageSourceFromFile(string strFilePath)
        {
            // The method contains no await, so it completes synchronously.
            BitmapImage thumbNail = new BitmapImage();
            thumbNail.CacheOption = BitmapCacheOption.Default;
            thumbNail.BeginInit();
            thumbNail.UriSource = new Uri(strFilePath, UriKind.Absolute);
            thumbNail.EndInit();

            // Freezing makes the bitmap read-only so it can be used from threads other than the
            // one that created it.
            if (thumbNail.CanFreeze)
            {
                thumbNail.Freeze();
            }

            return thumbNail;
        }

        /// <summary>
        /// Load Localized string table based on id
        /// we suppose that all language localized templates are install
        /// </summary>
        public static void LoadLocalizedStringTable(string appStartPath)
        {
            // The table is loaded once per process. If the XML file is missing it stays null and
            // the next call tries again. For example, id 1033 gives
            // appStartPath\Resources\Shared\Locale\1033\Strings\VCPlugInStrings.xml.
            if (null == __localStringTable)
            {
                string pRoot = System.IO.Path.Combine(appStartPath, "Resources\\Shared\\Locale\\");
                int id = UtilityFunction.GetFirstInstalledAvaiAppLocalID();
                pRoot = System.IO.Path.Combine(pRoot, id.ToString());
                pRoot = System.IO.Path.Combine(pRoot, "Strings");
                string dvdStringXml = System.IO.Path.Combine(pRoot, "VCPlugInStrings.xml");
                if (System.IO.File.Exists(dvdStringXml))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(dvdStringXml);
                    __localStringTable = doc;
                }
            }
        }

        /// <summary>
        /// Only access buttomName and VideoName string
        /// </summary>
        /// <param name="themeSectionName"></param>
        /// <returns></returns>
        public static XmlElement GetThemeLocalizedNodeByKey(string themeSectionName)
        {
            XmlElement foundElement = null;
            // Walks only the direct children of the root, skipping non-element nodes. It returns
            // the first element whose name attribute equals themeSectionName exactly, or null.
            Debug.Assert(null!=__localStringTable);
            XmlNode element = __localStringTable.DocumentElement.FirstChild;
            while (element != null)
            {
                if (element.NodeType == XmlNodeType.Element && element.Attributes["name"].Value == themeSectionName)
                {
                    foundElement = element as XmlElement;
                    break;
                }
                element = element.NextSibling;
            }
            return foundElement;
        }

        /// <summary>
        /// Extract theme dislay String from Theme Name
        /// it is like <string value="General Fun:Comic Capers.dm_themes"/>
        /// we return Comic Capers
        /// </summary>
        /// <param name="themeFile"></param>
        /// <returns></returns>
        public static string GetThemeNameFromThemeFile(string themeFile)
        {
            // Returns an empty string if the file does not exist. Otherwise it reads the label
            // attribute of the root's first child.
            string themeName = string.Empty;
            if (System.IO.File.Exists(themeFile))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(themeFile);
                XmlNode themeElement = doc.DocumentElement.FirstChild;
                if (null != themeElement)
                {
                    string strThemeName = themeElement.Attributes["label"].Value;
                    int nStart = strThemeName.IndexOf(":");
                    int nEnd = strThemeName.IndexOf(".");
                    Debug.Assert(nStart >= 0);
                    Debug.Assert(nEnd >= 0);
                    Debug.Assert(nStart < nEnd);
                    try
                    {
                        // The name is the text between the first ':' and the first '.'. For
                        // "General Fun:Comic Capers.dm_themes", nStart is 11 and nEnd is 24, so
                        // Substring(12, 12) gives "Comic Capers".
                        themeName = strThemeName.Substring(nStart + 1, nEnd - nStart - 1);
                    }
                    catch (Exception)
                    {
                        //OK, the standard always change, we need to do compatible
                        // here, usually, don't op on all path
                        // here to handle if it's "D:\User_Themes_Custom\Wedding Events\WAthena_AE\WAthena_AE.dmsd"
                        nStart = strThemeName.LastIndexOf("\\");
                        // This fallback runs only when Substring throws, meaning there is no '.'
                        // or the first '.' comes before the first ':'. It then keeps the text
                        // after the last backslash and before the last '.'.
                        if (nStart >= 0)
                            strThemeName = strThemeName.Substring(nStart + 1, strThemeName.Length - (nStart + 1));
                        nEnd = strThemeName.LastIndexOf(".");
                        if (nEnd >= 0)
                            strThemeName = strThemeName.Substring(0, nEnd);
                        themeName = strThemeName;
                    }
                }
            }
            return themeName;
        }

        /// <summary>
        /// Uses a culture-sensitive compare of ThemeTitle. Titles that compare equal count as the
        /// same item in LoadTheme's SortedSet.
        /// </summary>
        private sealed class ByAlpha : IComparer<UEDVDThemeItem>
        {
            public int Compare(UEDVDThemeItem x, UEDVDThemeItem y)
            {
                return string.Compare(x.ThemeTitle, y.ThemeTitle);
            }
        }
    }
}
