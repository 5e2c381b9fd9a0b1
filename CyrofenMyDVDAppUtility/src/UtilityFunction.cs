/*
 * Groups the static helpers used across the program: media extension lists turned into open-file
 * dialog filter strings, locale folder and DVD theme path selection, folder copy, unzip and
 * read-only clearing, window capture and volume messages through Win32Functions, on/off switches
 * read from an XML file beside the executable, and Blu-ray licence checks. The licence methods
 * share one lazily created PCUCore, which exists from the first licence call until Destory_ICPU1
 * releases it; a later call creates a fresh one. The configuration and locale helpers read the
 * disk again on every call and keep no state of their own.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using CSIPM;

namespace Cyrofen.MyDVDApp.Utility
{
    /// <summary>
    /// Helpers shared by the application, its user controls and the theme container.
    /// </summary>
    public static class UtilityFunction
    {
        #region media file types
        /// <summary>
        /// Each entry keeps its leading dot, which EachTypeFilters strips for the label; the order
        /// here is the order of the per-type dialog filters, and isVideoFile compares against these
        /// without regard to case.
        /// </summary>
        private static readonly string[] VideoExtensions = { ".avi", ".mpg", ".mpeg", ".mp4", ".m4v", ".mov", ".wmv", ".mts", ".m2ts", ".vob", ".mkv" };
        private static readonly string[] AudioExtensions = { ".mp3", ".wav" };
        private static readonly string[] PhotoExtensions = { ".bmp", ".jpg", ".jpeg", ".png", ".gif", ".tif", ".tiff" };

        /// <summary>
        /// A semicolon-joined wildcard list, rebuilt on every read; for the audio list it reads
        /// "*.mp3;*.wav".
        /// </summary>
        public static string FileType_OfVideoFile
        {
            get { return ToFilterPattern(VideoExtensions); }
        }

        public static string FileType_OfAudioFile
        {
            get { return ToFilterPattern(AudioExtensions); }
        }

        public static string FileType_OfPhotoFile
        {
            get { return ToFilterPattern(PhotoExtensions); }
        }

        /// <summary>
        /// True only when the extension is in VideoExtensions, ignoring case: "clip.MP4" matches,
        /// while a name with no extension or a null name gives false.
        /// </summary>
        public static bool isVideoFile(string fileName)
        {
            string ext = Path.GetExtension(fileName);
            return !string.IsNullOrEmpty(ext) && VideoExtensions.Contains(ext, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// One filter for each video type, then one for all of them.
        /// </summary>
        public static string FileTypeOf_GetVideoFileExtensionForOpenfileDialog(string fileLabel, string allVideoFileLabel)
        {
            // Filters are joined with '|' because the dialog expects label|pattern pairs; the
            // combined filter comes last, so it is last in the dialog's list.
            return EachTypeFilters(VideoExtensions, fileLabel) + "|" + TypeFilter(allVideoFileLabel, FileType_OfVideoFile);
        }

        /// <summary>
        /// One filter for each audio type, then one for all of them.
        /// </summary>
        public static string FileTypeOf_GetAudioFileExtensionForOpenfileDialog(string fileLabel, string allAudioFileLabel)
        {
            // With fileLabel "files" and allAudioFileLabel "All audio" this gives "MP3 files
            // (*.mp3)|*.mp3|WAV files (*.wav)|*.wav|All audio (*.mp3;*.wav)|*.mp3;*.wav".
            return EachTypeFilters(AudioExtensions, fileLabel) + "|" + TypeFilter(allAudioFileLabel, FileType_OfAudioFile);
        }

        /// <summary>
        /// One filter for all photo types.
        /// </summary>
        public static string FileTypeOf_GetPhotoFileExtensionForOpenfileDialog(string fileLabel)
        {
            // Unlike the video and audio versions, no per-type entries are built, so the dialog
            // offers a single choice.
            return TypeFilter(fileLabel, FileType_OfPhotoFile);
        }

        private static string ToFilterPattern(IEnumerable<string> extensions)
        {
            return string.Join(";", extensions.Select(ext => "*" + ext));
        }

        /// <summary>
        /// The pattern appears twice: once inside the visible label and once as the part the dialog
        /// matches against.
        /// </summary>
        private static string TypeFilter(string label, string pattern)
        {
            return string.Format("{0} ({1})|{1}", label, pattern);
        }

        private static string EachTypeFilters(IEnumerable<string> extensions, string fileLabel)
        {
            // Substring(1) drops the dot and the rest is upper-cased, so ".m2ts" yields the label
            // "M2TS " followed by fileLabel; each extension must therefore have a first character
            // to drop.
            return string.Join("|", extensions.Select(ext => TypeFilter(ext.Substring(1).ToUpperInvariant() + " " + fileLabel, "*" + ext)));
        }
        #endregion

        #region themes and locales
        /// <summary>
        /// Relative to the executable's folder; each subfolder whose name parses as a number counts
        /// as an installed locale ID.
        /// </summary>
        private const string LOCALE_FOLDER = "Resources\\Shared\\Locale";
        /// <summary>
        /// Returned by GetFirstInstalledAvaiAppLocalID when no numeric locale folder exists.
        /// </summary>
        private const int DEFAULT_LOCALE_ID = 1033;

        /// <summary>
        /// The themes folder of the content root for the aspect ratio, or the given theme file in it.
        /// </summary>
        public static string CominbeDVDThemePathFromAppRoot(string appRoot, bool is16x9, string theme = null)
        {
            // For appRoot "root", is16x9 true and theme "Blue" the result is
            // root\Content\DVD\Themes\16x9\Blue; is16x9 false picks the 4x3 folder instead.
            string themesFolder = Path.Combine(appRoot, "Content", "DVD", "Themes", is16x9 ? "16x9" : "4x3");
            // A null or empty theme returns the themes folder itself.
            return string.IsNullOrEmpty(theme) ? themesFolder : Path.Combine(themesFolder, theme);
        }

        /// <summary>
        /// The language of the program: the user's UI language when its locale is installed, else the first installed locale.
        /// </summary>
        public static int GetInstalledAppLocalID()
        {
            CultureInfo ui = CultureInfo.CurrentUICulture;
            List<int> installed = GetInstalledLocaleIDs();
            // A match on the neutral parent culture is enough, yet the specific UI LCID is still
            // returned, so the caller can get an ID with no folder of its own;
            // GetFirstInstalledAvaiAppLocalID returns the parent's ID in that case.
            if (installed.Contains(ui.LCID) || installed.Contains(ui.Parent.LCID))
            {
                return ui.LCID;
            }
            // Both culture checks have already failed here, so this can only yield the first
            // installed ID or the default.
            return GetFirstInstalledAvaiAppLocalID();
        }

        /// <summary>
        /// The installed locale folder to read: the user's UI language, its neutral language, else the first installed one.
        /// </summary>
        public static int GetFirstInstalledAvaiAppLocalID()
        {
            CultureInfo ui = CultureInfo.CurrentUICulture;
            List<int> installed = GetInstalledLocaleIDs();
            if (installed.Contains(ui.LCID))
                return ui.LCID;
            if (installed.Contains(ui.Parent.LCID))
                return ui.Parent.LCID;
            // The list is sorted, so the lowest-numbered folder wins; with no locale folders the
            // default is returned.
            return installed.Count > 0 ? installed[0] : DEFAULT_LOCALE_ID;
        }

        private static List<int> GetInstalledLocaleIDs()
        {
            List<int> ids = new List<int>();
            // Based on AppDomain.BaseDirectory rather than the working directory, so the folders
            // are found wherever the program is started from.
            string localeRoot = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LOCALE_FOLDER);
            if (Directory.Exists(localeRoot))
            {
                foreach (string dir in Directory.EnumerateDirectories(localeRoot))
                {
                    int id;
                    // Folders named "1033" and "1041" would be kept and one named "Fonts" skipped;
                    // the number is not checked against known cultures.
                    if (int.TryParse(Path.GetFileName(dir), out id))
                        ids.Add(id);
                }
            }
            // Sorting makes the result independent of the order in which the file system lists the
            // folders.
            ids.Sort();
            return ids;
        }
        #endregion

        #region directories
        /// <summary>
        /// Copies the top-level files, overwriting any of the same name, then recurses into each
        /// subfolder when asked, always passing true so the whole tree follows. Any exception
        /// yields false, and a failing subfolder stops the copy at once, leaving whatever was
        /// already copied in place.
        /// </summary>
        public static bool DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(sourceDirName);
                // CreateDirectory does nothing when the folder exists, so copying onto an existing
                // tree merges into it.
                Directory.CreateDirectory(destDirName);
                foreach (FileInfo file in dir.GetFiles())
                {
                    file.CopyTo(Path.Combine(destDirName, file.Name), true);
                }
                if (copySubDirs)
                {
                    foreach (DirectoryInfo subdir in dir.GetDirectories())
                    {
                        if (!DirectoryCopy(subdir.FullName, Path.Combine(destDirName, subdir.Name), true))
                            return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Clears the read-only flag of the folder and all it holds, so that it can be deleted.
        /// </summary>
        public static void RemoveDirectoryReadonly(string dirName)
        {
            DirectoryInfo dir = new DirectoryInfo(dirName);
            if (!dir.Exists)
                return;
            // The folder's own flag is cleared first, then AllDirectories reaches every nested
            // file and folder; a missing folder is ignored rather than reported.
            dir.Attributes &= ~FileAttributes.ReadOnly;
            foreach (FileSystemInfo item in dir.EnumerateFileSystemInfos("*", SearchOption.AllDirectories))
            {
                item.Attributes &= ~FileAttributes.ReadOnly;
            }
        }

        public static bool ExtractZipToDirectory(string zipFile, string destDirName)
        {
            try
            {
                // The overwrite flag lets files already in destDirName be replaced; a missing
                // archive, bad data or any IO error comes back as false instead of an exception.
                ZipFile.ExtractToDirectory(zipFile, destDirName, true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region windows
        /// <summary>
        /// The command value of WM_APPCOMMAND is carried in the high word of lParam, which is why
        /// the volume helpers shift these codes left by 16.
        /// </summary>
        private const int WM_APPCOMMAND = 0x0319;
        private const int APPCOMMAND_VOLUME_DOWN = 9;
        private const int APPCOMMAND_VOLUME_UP = 10;
        /// <summary>
        /// Raster operation given to BitBlt for a straight copy of the source pixels.
        /// </summary>
        private const int SRCCOPY = 0x00CC0020;

        public static IntPtr GetAppWndHWnd()
        {
            // Zero when there is no running Application, no main window, or the main window has
            // not yet created its native handle.
            Window wnd = Application.Current != null ? Application.Current.MainWindow : null;
            return wnd != null ? new WindowInteropHelper(wnd).Handle : IntPtr.Zero;
        }

        /// <summary>
        /// Copies the window's client area, cut to the centred part of the given width/height ratio.
        /// </summary>
        public static ImageSource GrabWindowBitmapToSource(IntPtr hWnd, double aspectRatio)
        {
            // GetClientRect gives client coordinates, so left and top are zero and the size is
            // right and bottom; an unknown handle or an empty client area returns null.
            Win32Functions.RECT rc;
            if (!Win32Functions.GetClientRect(hWnd, out rc))
                return null;
            int width = rc.right - rc.left;
            int height = rc.bottom - rc.top;
            if (width <= 0 || height <= 0)
                return null;

            int cropWidth = width;
            int cropHeight = height;
            // A ratio that is zero, negative, infinite or NaN skips cropping, and the whole client
            // area is taken.
            if (aspectRatio > 0 && !double.IsInfinity(aspectRatio))
            {
                // The side that is too long is cut down. For 1000x500 at 4/3, 500*1.333 = 666.7 <
                // 1000, so cropWidth becomes 667 and the copy starts at x = (1000-667)/2 = 166.
                // For 1000x600 at ratio 2, the else branch gives cropHeight = 500 and y = 50.
                if (width > height * aspectRatio)
                    cropWidth = (int)Math.Round(height * aspectRatio);
                else
                    cropHeight = (int)Math.Round(width / aspectRatio);
            }

            IntPtr hdcWnd = Win32Functions.GetDC(hWnd);
            IntPtr hdcMem = Win32Functions.CreateCompatibleDC(hdcWnd);
            IntPtr hBitmap = Win32Functions.CreateCompatibleBitmap(hdcWnd, cropWidth, cropHeight);
            // The previous object is kept so it can be put back into the memory DC before the
            // bitmap is converted or deleted.
            IntPtr hOld = Win32Functions.SelectObject(hdcMem, hBitmap);
            try
            {
                // The source offset centres the cropped rectangle within the client area.
                Win32Functions.BitBlt(hdcMem, 0, 0, cropWidth, cropHeight, hdcWnd, (width - cropWidth) / 2, (height - cropHeight) / 2, SRCCOPY);
                // The bitmap is deselected first because GDI lets a bitmap be selected into only
                // one DC, and it must not be selected anywhere when it is deleted.
                Win32Functions.SelectObject(hdcMem, hOld);
                BitmapSource source = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                // Freezing makes the image read-only, so it can be used from threads other than
                // the one that captured it.
                source.Freeze();
                return source;
            }
            finally
            {
                // Runs on the return as well as on an exception, freeing the bitmap, the memory DC
                // and the window DC in the reverse order of their creation.
                Win32Functions.DeleteObject(hBitmap);
                Win32Functions.DeleteDC(hdcMem);
                Win32Functions.ReleaseDC(hWnd, hdcWnd);
            }
        }

        /// <summary>
        /// APPCOMMAND_VOLUME_UP &lt;&lt; 16 is 10 &lt;&lt; 16 = 0xA0000, putting the command in the
        /// high word of lParam; wParam names the window the command comes from. SendMessage waits
        /// until the window procedure has handled it.
        /// </summary>
        public static void IncVolume(IntPtr hWnd)
        {
            Win32Functions.SendMessage(hWnd, WM_APPCOMMAND, hWnd, new IntPtr(APPCOMMAND_VOLUME_UP << 16));
        }

        public static void DecVolume(IntPtr hWnd)
        {
            Win32Functions.SendMessage(hWnd, WM_APPCOMMAND, hWnd, new IntPtr(APPCOMMAND_VOLUME_DOWN << 16));
        }

        public static bool IsWin8OrLater()
        {
            // Windows 8 reports version 6.2, so this is true on it and on every later release.
            return OperatingSystem.IsWindowsVersionAtLeast(6, 2);
        }

        /// <summary>
        /// Whether chapter points that fall too close are dropped without asking.
        /// </summary>
        public static bool HideChapter()
        {
            // ReadConfiguraionFile always adds each requested key, so this indexer finds it; a
            // missing file, or a key not set to a parsable true, gives false.
            return ReadConfiguraionFile("hide-chapter")["hide-chapter"];
        }
        #endregion

        #region configuration file
        /// <summary>
        /// The configuration file that ships beside the program.
        /// </summary>
        private const string CONFIGURATION_FILE_NAME = "MyDVDAppConfiguration.xml";

        /// <summary>
        /// Each of the three project keys is always present in the result, false unless the file
        /// sets it to true.
        /// </summary>
        public static Dictionary<string, bool> CheckAllowedProjectTypesFromConfiguraionFile()
        {
            return ReadConfiguraionFile("dvd-project", "avchd-project", "bd-project");
        }

        public static Dictionary<string, bool> CheckUpgradeAndRegisterAllowedFromConfiguraionFile()
        {
            return ReadConfiguraionFile("upgrade-allowed", "register-allowed");
        }

        /// <summary>
        /// Reads the values of the keys from the configuration file; a key that it doesn't set to true is false.
        /// </summary>
        private static Dictionary<string, bool> ReadConfiguraionFile(params string[] keys)
        {
            // Every requested key is seeded as false, so callers can index any of them without
            // checking for it first.
            Dictionary<string, bool> values = keys.ToDictionary(key => key, key => false);
            string configFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIGURATION_FILE_NAME);
            // Without the file every switch stays false.
            if (!File.Exists(configFile))
                return values;

            XmlDocument doc = new XmlDocument();
            // A malformed file makes Load throw, and the exception reaches the caller.
            doc.Load(configFile);
            // Every add element anywhere in the document is read, whatever its parent. Keys match
            // case-sensitively, while bool.TryParse accepts "true" and "True" alike. A later
            // element for the same key overrides an earlier one, and an unparsable value leaves
            // the key as it was.
            foreach (XmlElement element in doc.GetElementsByTagName("add"))
            {
                string key = element.GetAttribute("key");
                bool value;
                if (values.ContainsKey(key) && bool.TryParse(element.GetAttribute("value"), out value))
                {
                    values[key] = value;
                }
            }
            return values;
        }
        #endregion

        #region licence
        private const string APP_PRODUCT_ID = "MyDVDApp";
        private const string BLURAY_FEATURE_ID = "BluRayAuthoring";

        /// <summary>
        /// Shared by all the licence methods; null until first use and again after Destory_ICPU1.
        /// </summary>
        private static PCUCore _ICPU1;

        private static PCUCore ICPU1
        {
            get
            {
                // The first licence call builds the instance.
                if (_ICPU1 == null)
                    _ICPU1 = new PCUCore();
                return _ICPU1;
            }
        }

        private static ePCU_FEATURE_STATUS BlurayFeatureStatus(bool useDefault)
        {
            ePCU_FEATURE_STATUS status;
            // Any non-success return is reported as NotApplicable, so a failed query looks the
            // same as a feature the licence component does not know. useDefault is passed straight
            // through, and only EnableBlurayAuthoringAlways sets it to true.
            if (ICPU1.FindFeatureStatus(out status, APP_PRODUCT_ID, BLURAY_FEATURE_ID, useDefault) != ePCU_FUNCTIONS_RETURN.ePCU_SUCCESS)
                return ePCU_FEATURE_STATUS.ePCU_NotApplicable;
            return status;
        }

        /// <summary>
        /// Whether the Blu-ray feature has been activated.
        /// </summary>
        public static bool CFAIsBlurActivated()
        {
            return BlurayFeatureStatus(false) == ePCU_FEATURE_STATUS.ePCU_Enabled;
        }

        /// <summary>
        /// Whether the licence component knows the Blu-ray feature, so that it can be activated.
        /// </summary>
        public static bool CFAHasActivateModule()
        {
            return BlurayFeatureStatus(false) != ePCU_FEATURE_STATUS.ePCU_NotApplicable;
        }

        public static bool ShowActivateBlurayMenuItem()
        {
            ePCU_FEATURE_STATUS status = BlurayFeatureStatus(false);
            // The menu item shows for every status except NotApplicable and Hidden, so it still
            // shows when the feature is already enabled.
            return status != ePCU_FEATURE_STATUS.ePCU_NotApplicable && status != ePCU_FEATURE_STATUS.ePCU_Hidden;
        }

        /// <summary>
        /// Whether the product's licence enables Blu-ray authoring without a separate activation.
        /// </summary>
        public static bool EnableBlurayAuthoringAlways()
        {
            // The product activation and the feature status must both hold; this feature query
            // passes true for useDefault, unlike the other checks.
            return ICPU1.GetStatus(APP_PRODUCT_ID) == ePCUStatus.ePCU_Activated
                && BlurayFeatureStatus(true) == ePCU_FEATURE_STATUS.ePCU_Enabled;
        }

        public static bool BDProjectEnabled()
        {
            // Either route is enough: the product's own licence or a separate Blu-ray activation.
            return EnableBlurayAuthoringAlways() || CFAIsBlurActivated();
        }

        /// <summary>
        /// Lets the licence component offer the Blu-ray activation; true only when the feature is activated afterwards.
        /// </summary>
        public static bool ActivateBlurForProduct(IntPtr hWnd, string productTitle)
        {
            // The title is set first, then the feature is invoked; the return value comes from a
            // fresh status query, not from FeatureInvoked.
            ICPU1.SetProductTitle(productTitle, APP_PRODUCT_ID);
            ICPU1.FeatureInvoked(BLURAY_FEATURE_ID);
            return CFAIsBlurActivated();
        }

        public static void Register(IntPtr hWnd, string appRootPath)
        {
            // Registration is started with the application-menu trigger and the given window
            // handle.
            ICPU1.RegisterProduct(ePCU_REG_TRIGGER.ePCU_REG_TRIGGER_APPUI_MENU, APP_PRODUCT_ID, hWnd);
        }

        public static void Upgrade(IntPtr hWnd, string appRootPath)
        {
            // Starts the predefined purchase sequence for the product.
            ICPU1.ShowWizard(PCU_PREDEFINED_SEQUENCES.ePCU_SEQ_PURCHASE, APP_PRODUCT_ID, hWnd);
        }

        public static void Destory_ICPU1()
        {
            // The instance is released and then set to null, so a second call finds null and does
            // nothing, and a later licence call creates a new instance.
            if (_ICPU1 != null)
            {
                _ICPU1.Release(true);
                _ICPU1 = null;
            }
        }
        #endregion
    }
}
