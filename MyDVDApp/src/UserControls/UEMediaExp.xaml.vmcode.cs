/*
 * Supplies the view model for the media browser. UEMediaExpVM holds the tree roots built by
 * UEFolderItem.SetupRootFolder, UEFolderItem is a folder node filled on demand, and UEFileItem
 * wraps one file with its shell metadata and thumbnail. Setting a node's isExpanded loads the
 * children of each of its children, setting isSelected fills FileList in the background with files
 * that pass the static media-type filter, and clearing it empties FileList. Background work runs
 * on thread-pool tasks and changes bound collections and the cursor through
 * Application.Current.Dispatcher. The shared static state, the fallback folder icon and the
 * filter, must be set by SetupRootFolder and SetShowMediaFileType before nodes are shown or
 * selected.
 */
using Cyrofen.MyDVDApp.Utility;
using Microsoft.WindowsAPICodePack.Shell;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Cyrofen.MyDVDApp.UserControls
{
    using MyDVDApp.Utility;
    using System;
    using System.Windows.Automation;

    using UIcons = Microsoft.WindowsAPICodePack.Shell.StockIcons;

    #region UE view Model

    public partial class UEMediaExp : UserControl
    {
        sealed class UEMediaExpVM : BindableBase   // view model 實體
        {
            /// <summary>
            /// Builds the whole tree once, at construction. ThisPC holds the Libraries node first
            /// when the platform supports it, and the computer node last.
            /// </summary>
            public UEMediaExpVM()
            {
                ThisPC = UEFolderItem.SetupRootFolder();
            }

            IList<UEFolderItem> _Root;

            public IList<UEFolderItem> ThisPC
            {
                get { return _Root; }
                set
                {
                    SetProperty(ref _Root, value);
                }
            }
            /// <summary>
            /// Finds the computer node by type rather than by index, so it works with or without
            /// the Libraries node. First throws if there is no computer node, while a missing
            /// Videos child gives null.
            /// </summary>
            public UEFolderItem MyVideoItem
            {
                get
                {
                    UEFolderItem myiitem=null;
                    var root = ThisPC.First(p => p.FolderItemType == UEFolderItem.UEKnownFolders.MyComputer);
                    var projMyVideo = root.SubFolderList.FirstOrDefault(p => p.FolderItemType == UEFolderItem.UEKnownFolders.MyVideo);
                    myiitem = projMyVideo;
                    return myiitem;
                }
            }
        }

        /// <summary>
        /// The numbers of folders and the props of them.
        /// </summary>

        private sealed class UEFolderItem : BindableBase
        {
            string _FolderName;
            string _iconPath;
            BitmapSource _iconSource;

            /// <summary>
            /// Holds the shell object for nodes that have no file system path, such as library
            /// entries; RequestSubFoldersAsync uses it when fullPath is empty.
            /// </summary>
            public object ShellObjRef { get; set; }

            public string folderName
            {
                get { return _FolderName; }
                set
                {
                    SetProperty(ref _FolderName, value);
                }
            }

            public string iconPath
            {
                get { return _iconPath; }
                set
                {
                    SetProperty(ref _iconPath, value);
                }
            }

            public BitmapSource iconSource
            {
                // Falls back to the shared folder icon, which stays null until SetupRootFolder has
                // run.
                get { if (null != _iconSource) return _iconSource; else return _FolderImageSource; }
                set
                {
                    SetProperty(ref _iconSource, value);
                }
            }

            /// <summary>
            /// Static and shared by all nodes; set by SetupRootFolder each time it runs.
            /// </summary>
            static BitmapSource _FolderImageSource = null;
            static BitmapSource _HardDiskImageSource = null;

            public static BitmapSource FolderImageSource
            {
                get { return _FolderImageSource; }
            }
            public static BitmapSource HardDiskImageSource
            {
                get { return _HardDiskImageSource; }
            }

            string _fullPath;
            /// <summary>
            /// Setting the path also overwrites folderName with the last path segment:
            /// "C:\Data\Videos" gives "Videos", and a drive root "D:\" gives "D:\". Callers that
            /// want another display name must assign folderName after fullPath, as SetupRootFolder
            /// does. A null value throws from DirectoryInfo.
            /// </summary>
            public string fullPath
            {
                get { return _fullPath; }
                set
                {
                    _fullPath = value;
                    folderName = new DirectoryInfo(value).Name;
                }
            }

            /// <summary>
            /// Bits are combined with OR so that one value can enable several extension lists at
            /// once.
            /// </summary>
            [Flags]
            public enum ShowMediaType
            {
                None = 0,
                PhotoFile = 0x1,
                VideoFile = 0x2,
                AudioFile = 0x4
            };

            /// <summary>
            /// Static, so every folder node in every control instance shares it. It starts as None,
            /// under which no file passes the filter.
            /// </summary>
            static ShowMediaType _stShowType;

            static ShowMediaType ShowMediaFileType
            {
                get { return _stShowType; }
            }

            /// <summary>
            /// Maps the single choice to flag bits: Video gives VideoFile (0x2). All, and any value
            /// outside the four named ones, enables all three bits (0x7).
            /// </summary>
            public static void SetShowMediaFileType(UEShowMediaFileType showType)
            {
                // Reset first so that no bit from the previous call survives.
                _stShowType = ShowMediaType.None;

                if (showType == UEShowMediaFileType.Photo)
                {
                    _stShowType |= ShowMediaType.PhotoFile;
                }
                else if (showType == UEShowMediaFileType.Video)
                {
                    _stShowType |= ShowMediaType.VideoFile;
                }
                else if (showType == UEShowMediaFileType.Music)
                {
                    _stShowType |= ShowMediaType.AudioFile;
                }
                else
                {
                    _stShowType = ShowMediaType.AudioFile | ShowMediaType.PhotoFile | ShowMediaType.VideoFile;
                }
            }

            bool _isSelected;
            /// <summary>
            /// Selecting starts RequestAllFilesAsync even when the value was already true, which is
            /// how a filter change refreshes the list. Deselecting clears FileList at once, on the
            /// calling thread.
            /// </summary>
            public bool isSelected
            {
                get { return _isSelected; }
                set
                {
                    SetProperty(ref _isSelected, value);
                    if (value)
                    {
                        // change the view of files
                        RequestAllFilesAsync(delegate (string strExt)
                        {
                            // The filter reads the static type each time it is called, so a change
                            // made while the task is running applies to the files not yet checked.
                            // An extension such as ".mp4" passes when it is found, ignoring case,
                            // in any list enabled by the current bits.
                            bool bRet = false;
                            // each item must be photo file or video file
                            if ((ShowMediaFileType & ShowMediaType.PhotoFile) == ShowMediaType.PhotoFile)
                            {
                                bRet |= UtilityFunction.FileType_OfPhotoFile.IndexOf(strExt, StringComparison.OrdinalIgnoreCase) >= 0;
                            };
                            if ((ShowMediaFileType & ShowMediaType.VideoFile) == ShowMediaType.VideoFile)
                            {
                                bRet |= UtilityFunction.FileType_OfVideoFile.IndexOf(strExt, StringComparison.OrdinalIgnoreCase) >= 0;
                            };
                            if ((ShowMediaFileType & ShowMediaType.AudioFile) == ShowMediaType.AudioFile)
                            {
                                bRet |= UtilityFunction.FileType_OfAudioFile.IndexOf(strExt, StringComparison.OrdinalIgnoreCase) >= 0;
                            };
                            return bRet;
                        });
                    }
                    else
                    {
                        FileList.Clear();
                    }
                }
            }

            bool _isExpanded;
            /// <summary>
            /// Expanding preloads each child's own children. Collapsing discards those
            /// grandchildren, so the next expansion reloads them.
            /// </summary>
            public bool isExpanded
            {
                get
                {
                    return _isExpanded;
                }
                set
                {
                    SetProperty(ref _isExpanded, value);
                    if (value)
                    {
                        // prepare the data for each sub folders
                        PrepairDataForSubFolders();
                    }
                    else
                    {
                        // remove all sub
                        SubFolderList.ToList().ForEach(item => { item.SubFolderList.Clear(); });
                    }
                }
            }

            /// <summary>
            /// Optionally loads the children synchronously, then marks the node expanded through
            /// SetProperty on the field. This bypasses the isExpanded setter, so
            /// PrepairDataForSubFolders is not started; passing false only marks the node expanded.
            /// </summary>
            public void SetFolderExpandAndRequestSubFolders(bool bForceRquestSubFolders = true)
            {
                if (bForceRquestSubFolders)
                {
                    RequestSubFolders(fullPath);
                }
                SetProperty(ref _isExpanded, true, "isExpanded");
            }

            /// <summary>
            /// Each child with no loaded children is filled by its own fire-and-forget async call.
            /// ToList takes a snapshot, so removing a child after an UnauthorizedAccessException
            /// does not disturb the enumeration, and a folder that cannot be read is dropped from
            /// the tree. When this runs on the UI thread, the code after await resumes there, so
            /// Remove happens on the thread that owns the collection.
            /// </summary>
            private void PrepairDataForSubFolders()
            {
                SubFolderList.ToList().ForEach(async (im) =>
                    {
                        if (im.SubFolderList.Count <= 0)
                        {
                            try
                            {
                                await im.RequestSubFoldersAsync(im.fullPath);
                            }
                            catch (UnauthorizedAccessException uae)
                            {
                                SubFolderList.Remove(im);
                            }
                        }
                    });
            }

            /// <summary>
            /// Checks the lists in the order photo, video, audio and returns the first match, or
            /// All when nothing matches. An extension found in two lists is reported as the earlier
            /// one.
            /// </summary>
            private UEShowMediaFileType GetFileItemTypeFromExtension(string strExt)
            {
                UEShowMediaFileType uemType = UEShowMediaFileType.All;
                if (UtilityFunction.FileType_OfPhotoFile.IndexOf(strExt, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    uemType = UEShowMediaFileType.Photo;
                }
                else if (UtilityFunction.FileType_OfVideoFile.IndexOf(strExt, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    uemType = UEShowMediaFileType.Video;
                }
                else if (UtilityFunction.FileType_OfAudioFile.IndexOf(strExt, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    uemType = UEShowMediaFileType.Music;
                }
                return uemType;
            }

            #region sub folders and files
            /// <summary>
            /// Both lists are created here, so callers can add to them without checking for null.
            /// </summary>
            public UEFolderItem()
            {
                this.SubFolderList = new ObservableCollection<UEFolderItem>();
                this.FileList = new ObservableCollection<UEFileItem>();
            }

            /// <summary>
            /// Runs synchronously. It enumerates the direct subfolders of strPath, skips hidden and
            /// system ones, and appends the rest without clearing, so calling it twice lists each
            /// child twice; callers check for an empty list first. An empty path does nothing, and
            /// an UnauthorizedAccessException is passed on to the caller.
            /// </summary>
            public void RequestSubFolders(string strPath)
            {
                if (string.IsNullOrEmpty(strPath)) { }
                else
                {
                    try
                    {
                        List<UEFolderItem> subs = new List<UEFolderItem>(10);
                        var diList = new DirectoryInfo(strPath).EnumerateDirectories();
                        foreach (var di in diList)
                        {

                            if (!(di.Attributes.HasFlag(FileAttributes.Hidden) || di.Attributes.HasFlag(FileAttributes.System)))
                            {

                                UEFolderItem subFolderItem = new UEFolderItem()
                                {
                                    fullPath = di.FullName
                                };
                                subs.Add(subFolderItem);
                            }
                        }
                        if (subs.Count() > 0)
                        {
                            if (SubFolderList == null)
                            {
                                SubFolderList = new ObservableCollection<UEFolderItem>(subs);
                            }
                            else
                            {
                                subs.ForEach(obj => { SubFolderList.Add(obj); });
                            }
                        }
                    }
                    catch (UnauthorizedAccessException uae)
                    {
                        // access denied when try to access the folder
                        throw uae;
                    }
                }
            }

            /// <summary>
            /// Background version of RequestSubFolders. With an empty path it enumerates the
            /// ShellLibrary held in ShellObjRef: members with a path get a fullPath, and the rest
            /// become ShellObj nodes that keep their shell object. With a path it enumerates the
            /// directory as RequestSubFolders does. Thumbnail reads and collection changes go
            /// through the dispatcher because the collection is bound to the UI. An
            /// UnauthorizedAccessException faults the returned task, which PrepairDataForSubFolders
            /// catches; other exceptions are swallowed and leave the list unchanged.
            /// </summary>
            public Task RequestSubFoldersAsync(string strPath)
            {
                var ret = Task.Run(() =>
                {
                    if (string.IsNullOrEmpty(strPath))
                    {
                        if (this.ShellObjRef != null)
                        {
                            var shellLib = this.ShellObjRef as Microsoft.WindowsAPICodePack.Shell.ShellLibrary;
                            // A ShellObjRef that is not a ShellLibrary gives null here, and no
                            // children are added.
                            if ((ShellObject)shellLib != null)
                            {
                                var ielib = shellLib.GetEnumerator();
                                while (ielib.MoveNext())
                                {
                                    var node = new UEFolderItem();
                                    if (string.IsNullOrEmpty(ielib.Current.Path))
                                    {
                                        node.FolderItemType = UEKnownFolders.ShellObj;
                                        node.ShellObjRef = ielib.Current;
                                    }
                                    else
                                    {
                                        node.fullPath = ielib.Current.Path;
                                    }
                                    // Assigned after fullPath because that setter replaces
                                    // folderName with the last path segment; this keeps the
                                    // shell's name instead.
                                    node.folderName = ielib.Current.Name;
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        node.iconSource = ((ShellObject)ielib.Current).Thumbnail.SmallBitmapSource;
                                        this.SubFolderList.Add(node);
                                    });
                                }
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            List<UEFolderItem> subs = new List<UEFolderItem>(10);
                            var diList = new DirectoryInfo(strPath).EnumerateDirectories();
                            foreach (var di in diList)
                            {

                                if (!(di.Attributes.HasFlag(FileAttributes.Hidden) || di.Attributes.HasFlag(FileAttributes.System)))
                                {
                                    UEFolderItem subFolderItem = new UEFolderItem()
                                    {
                                        fullPath = di.FullName,
                                    };
                                    subs.Add(subFolderItem);
                                }
                            }
                            if (subs.Count() > 0)
                            {
                                if (SubFolderList == null)
                                {
                                    SubFolderList = new ObservableCollection<UEFolderItem>(subs);
                                }
                                else
                                {
                                    Application.Current.Dispatcher.Invoke(
                                        () =>
                                        {
                                            subs.ForEach(obj => { SubFolderList.Add(obj); });
                                        }
                                    );
                                }
                            }
                        }
                        catch (UnauthorizedAccessException)
                        {
                            // access denied when try to access the folder
                            throw;
                        }
                        catch (Exception ciex)
                        {
                            // access denied when try to access the folder
                        }
                    }
                });

                return ret;
            }  // end of RequestSubFoldersAsync()

            /// <summary>
            /// Synchronous counterpart of RequestAllFilesAsync. It appends every visible file that
            /// passes the filter, or every visible file when filter is null, without setting
            /// fileItemType and without removing anything. An empty fullPath, as on library and
            /// computer nodes, yields nothing.
            /// </summary>
            public void RequestAllFiles(Func<string, bool> filter = null)
            {
                List<UEFileItem> subs = new List<UEFileItem>(10);

                if (string.IsNullOrEmpty(fullPath))
                {
                }
                else
                {
                    var diList = new DirectoryInfo(fullPath).EnumerateFiles();
                    foreach (var di in diList)
                    {
                        if (!(di.Attributes.HasFlag(FileAttributes.Hidden) || di.Attributes.HasFlag(FileAttributes.System)))
                        {
                            if (null != filter)
                            {
                                if (filter(di.Extension))
                                {
                                    UEFileItem subFileItem = new UEFileItem()
                                    {
                                        fullFileName = di.FullName
                                    };
                                    subs.Add(subFileItem);
                                }
                            }
                            else
                            {
                                UEFileItem subFileItem = new UEFileItem()
                                {
                                    fullFileName = di.FullName
                                };
                                subs.Add(subFileItem);
                            }
                        }
                    }
                    if (subs.Count() > 0)
                    {
                        if (FileList == null)
                        {
                            FileList = new ObservableCollection<UEFileItem>(subs);
                        }
                        else
                        {
                            subs.ForEach(obj => { FileList.Add(obj); });
                        }
                    }
                }
            }

            /// <summary>
            /// Updates FileList in place instead of rebuilding it. bWithData records whether the
            /// list already held items; only then are visible files that fail the filter collected
            /// for removal. Matching files missing from the list are added, and collected files
            /// present in it are removed, both matched by full path through UEFileItem.Equals. For
            /// example, a folder holding a.jpg and b.mp4, listed under All and reselected under
            /// Video, adds nothing and removes a.jpg. Access and I/O errors end the scan quietly,
            /// and the cursor is set back to the arrow in every case.
            /// </summary>
            public Task RequestAllFilesAsync(Func<string, bool> filter = null)
            {

                var ret = Task.Run(
                    () =>
                    {
                        List<UEFileItem> subs = new List<UEFileItem>(10);
                        List<UEFileItem> removedSubs = new List<UEFileItem>(10);

                        // Set through the dispatcher because this code runs on a thread-pool
                        // thread.
                        Application.Current.Dispatcher.Invoke(() => { Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait; });
                        try
                        {

                        bool bWithData = this.FileList.Count > 0;

                        if (string.IsNullOrEmpty(fullPath))
                        {
                        }
                        else
                        {
                            var diList = new DirectoryInfo(fullPath).EnumerateFiles();
                            foreach (var di in diList)
                            {
                                if (!(di.Attributes.HasFlag(FileAttributes.Hidden) || di.Attributes.HasFlag(FileAttributes.System)))
                                {
                                    if (null != filter)
                                    {
                                        if (filter(di.Extension))
                                        {
                                            // Each UEFileItem reads shell metadata in its
                                            // fullFileName setter, so building items here keeps
                                            // that work on the background thread.
                                            UEFileItem subFileItem = new UEFileItem()
                                            {
                                                fullFileName = di.FullName,
                                                fileItemType = GetFileItemTypeFromExtension(di.Extension)
                                            };
                                            subs.Add(subFileItem);
                                        }
                                        else if (bWithData)
                                        {
                                            // Only fullFileName is set, because this item serves
                                            // only to find the listed item with the same path.
                                            UEFileItem subFileItem = new UEFileItem()
                                            {
                                                fullFileName = di.FullName
                                            };
                                            removedSubs.Add(subFileItem);
                                        }
                                    }
                                    else
                                    {
                                        UEFileItem subFileItem = new UEFileItem()
                                        {
                                            fullFileName = di.FullName,
                                            fileItemType = GetFileItemTypeFromExtension(di.Extension)
                                        };
                                        subs.Add(subFileItem);
                                    }
                                }
                            }
                            if (subs.Count() > 0)
                            {
                                if (FileList == null)
                                {
                                    FileList = new ObservableCollection<UEFileItem>(subs);
                                }
                                else
                                {
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        subs.ForEach(obj =>
                                        {
                                            // Contains compares by full path through Equals, so a
                                            // file that is already listed is not added twice.
                                            if (!this.FileList.Contains(obj))
                                            {
                                                this.FileList.Add(obj);
                                            }
                                        });
                                    }
                                    );
                                }
                            }
                            if (removedSubs.Count() > 0)
                            {
                                Application.Current.Dispatcher.Invoke(
                                    () =>
                                    {
                                        removedSubs.ForEach(
                                            obj =>
                                            {
                                                if (this.FileList.Contains(obj))
                                                {
                                                    this.FileList.Remove(obj);
                                                }
                                            });
                                    });
                            }
                        }

                        }
                        catch (UnauthorizedAccessException) { }
                        catch (IOException) { }
                        finally
                        {
                            Application.Current.Dispatcher.Invoke(() => { Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow; });
                        }
                    }
                );
                return ret;
            }

            // 去掉request all files的data init, so we won't call views alwayse when set isSelected = true (switchback)
            public ObservableCollection<UEFolderItem> SubFolderList { get; set; }
            public ObservableCollection<UEFileItem> FileList { get; set; }

            #endregion sub folders and files
            #region setup root folder
            /// <summary>
            /// Builds two roots. The first is a Libraries node whose children are ShellObj nodes,
            /// one per library; it is skipped when KnownFolders.Libraries throws
            /// PlatformNotSupportedException. The second is a computer node holding Desktop,
            /// Documents, Downloads, Music, Pictures, Videos and one node per ready drive. The
            /// method also sets the shared icons, so it must run before any node's iconSource falls
            /// back to FolderImageSource.
            /// </summary>
            public static IList<UEFolderItem> SetupRootFolder()
            {
                IList<UEFolderItem> _Root;

                _Root = new List<UEFolderItem>(2);
                var icons = new UIcons();
                _FolderImageSource = icons.FolderOpen.BitmapSource;
                _HardDiskImageSource = icons.DriveFixed.BitmapSource;

                try
                {
                    UEFolderItem libteof = new UEFolderItem();
                    libteof.FolderItemType = UEKnownFolders.Library;
                    libteof.folderName = KnownFolders.Libraries.ToString();
                    libteof.iconSource = icons.VideoFiles.BitmapSource;

                    ShellObject shLib = ShellObject.FromParsingName(KnownFolders.Libraries.ParsingName);
                    if ((ShellObject)shLib != null)
                    {
                        libteof.iconSource = shLib.Thumbnail.SmallBitmapSource;
                    }

                    var libList = KnownFolders.Libraries.GetEnumerator();
                    while (libList.MoveNext())
                    {
                        var libItem = new UEFolderItem();
                        libItem.FolderItemType = UEKnownFolders.ShellObj;
                        libItem.folderName = libList.Current.Name;
                        libItem.iconSource = libList.Current.Thumbnail.SmallBitmapSource;
                        libItem.ShellObjRef = libList.Current;
                        libteof.SubFolderList.Add(libItem);
                    }
                    _Root.Add(libteof);
                }
                catch (PlatformNotSupportedException pex)
                {
                    // can not access the KnownFolders.Libraries  (OS is not supported 
                }

                UEFolderItem MyTeams = new UEFolderItem();
                MyTeams.FolderItemType = UEKnownFolders.MyComputer;
                MyTeams.folderName = KnownFolders.Computer.ToString();
                MyTeams.iconSource = icons.DesktopPC.BitmapSource;

                UEFolderItem deskTopItem = new UEFolderItem() { folderName = KnownFolders.Desktop.LocalizedName, FolderItemType = UEKnownFolders.Desktop };
                ShellObject shs1 = ShellObject.FromParsingName(KnownFolders.Desktop.ParsingName);
                if ((ShellObject)shs1 != null)
                {
                    deskTopItem.iconSource = shs1.Thumbnail.SmallBitmapSource;
                }

                // folderName is assigned again after fullPath because that setter replaced it with
                // the last path segment. Each known folder below uses the same order.
                deskTopItem.fullPath = KnownFolders.Desktop.Path;
                deskTopItem.folderName = KnownFolders.Desktop.LocalizedName;
                MyTeams.SubFolderList.Add(deskTopItem);

                UEFolderItem docItem = new UEFolderItem() { folderName = KnownFolders.Documents.LocalizedName, FolderItemType = UEKnownFolders.Documents };
                ShellObject shs2 = ShellObject.FromParsingName(KnownFolders.Documents.ParsingName);
                if ((ShellObject)shs2 != null)
                {
                    docItem.iconSource = shs2.Thumbnail.SmallBitmapSource;
                }

                docItem.fullPath = KnownFolders.Documents.Path;
                docItem.folderName = KnownFolders.Documents.LocalizedName;
                MyTeams.SubFolderList.Add(docItem);

                UEFolderItem downloadItem = new UEFolderItem() { folderName = KnownFolders.Downloads.LocalizedName, FolderItemType = UEKnownFolders.Downloads };
                ShellObject shs3 = ShellObject.FromParsingName(KnownFolders.Downloads.ParsingName);
                if ((ShellObject)shs3 != null)
                {
                    downloadItem.iconSource = shs3.Thumbnail.SmallBitmapSource;
                }

                downloadItem.fullPath = KnownFolders.Downloads.Path;
                downloadItem.folderName = KnownFolders.Downloads.LocalizedName;
                MyTeams.SubFolderList.Add(downloadItem);

                UEFolderItem musicItem = new UEFolderItem() { folderName = KnownFolders.Music.LocalizedName, FolderItemType = UEKnownFolders.MyMusic };
                ShellObject shmusic = ShellObject.FromParsingName(KnownFolders.Music.ParsingName);
                if ((ShellObject)shmusic != null)
                {
                    musicItem.iconSource = shmusic.Thumbnail.SmallBitmapSource;
                }

                musicItem.fullPath = KnownFolders.Music.Path;
                musicItem.folderName = KnownFolders.Music.LocalizedName;
                MyTeams.SubFolderList.Add(musicItem);

                UEFolderItem picItem = new UEFolderItem() { folderName = KnownFolders.Pictures.LocalizedName, FolderItemType = UEKnownFolders.MyPhoto };
                ShellObject shpic = ShellObject.FromParsingName(KnownFolders.Pictures.ParsingName);
                if ((ShellObject)shpic != null)
                {
                    picItem.iconSource = shpic.Thumbnail.SmallBitmapSource;
                }

                picItem.fullPath = KnownFolders.Pictures.Path;
                picItem.folderName = KnownFolders.Pictures.LocalizedName;
                MyTeams.SubFolderList.Add(picItem);

                UEFolderItem vidItem = new UEFolderItem() { folderName = KnownFolders.Videos.LocalizedName, FolderItemType = UEKnownFolders.MyVideo };
                ShellObject shvid = ShellObject.FromParsingName(KnownFolders.Videos.ParsingName);
                if ((ShellObject)shvid != null)
                {
                    vidItem.iconSource = shvid.Thumbnail.SmallBitmapSource;
                }

                vidItem.fullPath = KnownFolders.Videos.Path;
                vidItem.folderName = KnownFolders.Videos.LocalizedName;
                MyTeams.SubFolderList.Add(vidItem);
                var dis = DriveInfo.GetDrives().ToList();
                dis.ForEach(
                    (di) =>
                    {
                        // Drives that are not ready get no node; USBDiskArrivedOrRemoved can add
                        // them later. The name puts the letter in parentheses, e.g. "Removable
                        // (E)" or, for a fixed drive labelled Data, "Data (C)", and removal
                        // searches for that part.
                        if (di.IsReady)
                        {
                            var dN = di.Name.Replace(":\\", "");
                            UEFolderItem liL = new UEFolderItem() { FolderItemType = UEKnownFolders.HardDisks };
                            liL.fullPath = di.RootDirectory.FullName;
                            if (di.DriveType == System.IO.DriveType.Removable)
                            {
                                liL.folderName = string.Format("{0} ({1})", di.DriveType.ToString(), dN);
                                liL.iconSource = icons.DriveRemove.BitmapSource;
                            }
                            else
                            {
                                liL.folderName = string.Format("{0} ({1})", di.VolumeLabel, dN);
                                liL.iconSource = icons.DriveFixed.BitmapSource;
                            }
                            MyTeams.SubFolderList.Add(liL);
                        }
                    }
                );

                // Goes through the isExpanded setter, so each child's subfolders start loading in
                // the background right away.
                MyTeams.isExpanded = true;

                _Root.Add(MyTeams);

                return _Root;
            }
            #endregion setup root folder

            internal UEFolderItem.UEKnownFolders FolderItemType { get; set; }

            /// <summary>
            /// Marks a node's role; MyVideoItem, SetDefaultFolder and drive removal find nodes by
            /// this value rather than by name.
            /// </summary>
            internal enum UEKnownFolders
            {
                None,
                MyComputer,
                Desktop,
                MyVideo,
                MyMusic,
                MyPhoto,
                Documents,
                Downloads,
                HardDisks,
                Library,
                ShellObj
            }; //known folders

        }

        /// <summary>
        /// it is the wrapping bindalbe object for LV (list view)
        /// </summary>
        public sealed class UEFileItem : BindableBase
        {
            string _fileName;
            string _fullFileName;
            BitmapSource _iconSource;
            string _Properties;
            bool _isSelected;
            UEShowMediaFileType _fileItemType;
            /// <summary>
            /// Feeds ShowCountFlag, which makes the count visible only when it is above one.
            /// </summary>
            int _ShownFilesCount = 0;
            public string fileName
            {
                get
                {
                    return _fileName;
                }
                set
                {
                    SetProperty(ref _fileName, value);
                }
            }

            /// <summary>
            /// Setting the path fills fileName, FilePropertiesString and the medium thumbnail from
            /// the shell file. The thumbnail is read and assigned through the dispatcher because
            /// this setter runs on a thread-pool thread when RequestAllFilesAsync calls it. The
            /// ShellFile is disposed when the setter returns.
            /// </summary>
            public string fullFileName
            {
                get { return _fullFileName; }
                set
                {
                    _fullFileName = value;
                    fileName = new FileInfo(fullFileName).Name;
                    using (var sf = ShellFile.FromFilePath(value))
                    {
                        if ((ShellObject)sf != null)
                        {
                            FilePropertiesString = RetrieveFileMetaData(sf);
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                iconSource = ((ShellObject)sf).Thumbnail.MediumBitmapSource;
                            });
                        }
                    }

                }
            }

            public BitmapSource iconSource
            {
                get
                {
                    return _iconSource;
                }
                set
                {
                    SetProperty(ref _iconSource, value);
                }
            }

            public string FilePropertiesString
            {
                get { return _Properties; }
                set
                {
                    SetProperty(ref _Properties, value);
                }
            }

            public bool isSelected
            {
                get
                {
                    return _isSelected;
                }
                set
                {
                    SetProperty(ref _isSelected, value);
                }
            }
            public UEShowMediaFileType fileItemType
            {
                get { return _fileItemType; }
                // IsVideoFileItem is derived from this value, so its change is raised here as
                // well.
                set { SetProperty(ref _fileItemType, value); OnPropertyChanged("IsVideoFileItem"); }
            }

            public bool IsVideoFileItem
            {
                get { return fileItemType == UEShowMediaFileType.Video; }
            }

            public int ShownFilesCount
            {
                get
                {
                    return _ShownFilesCount;
                }
                set
                {
                    _ShownFilesCount = value;
                    OnPropertyChanged("ShownFilesCount");
                }
            }

            public Visibility ShowCountFlag
            {
                get
                {
                    return (ShownFilesCount > 1 ? Visibility.Visible : Visibility.Hidden);
                }
            }

            /// <summary>
            /// Given in milliseconds: the shell duration in 100-nanosecond units divided by 10,000.
            /// It stays zero when the file reports no duration.
            /// </summary>
            public double VideoFileDuration { get; private set; }

            /// <summary>
            /// get the file properties such as video files
            /// </summary>
            /// <param name="sf"></param>
            /// <returns>string of content of video properties</returns>
            private string RetrieveFileMetaData(ShellFile sf)
            {
                StringBuilder sb = new StringBuilder();
                if ((ShellObject)sf != null)
                {
                    // item types
                    if (!string.IsNullOrEmpty(sf.Properties.System.ItemTypeText.Value))
                    {
                        sb.AppendLine(TryToGetResourceStringFromApp("Media_Property_ItemType_Label") + sf.Properties.System.ItemTypeText.Value);
                    }

                    // video frame width/height
                    if (sf.Properties.System.Video.FrameWidth.Value.HasValue)
                        sb.AppendLine(TryToGetResourceStringFromApp("Media_Property_FrameWidth_Label") + sf.Properties.System.Video.FrameWidth.Value);
                    if (sf.Properties.System.Video.FrameHeight.Value.HasValue)
                        sb.AppendLine(TryToGetResourceStringFromApp("Media_Property_FrameHeight_Label") + sf.Properties.System.Video.FrameHeight.Value);

                    // video duration
                    if (sf.Properties.System.Media.Duration.Value.HasValue)
                    {
                        // Video duration, in 100-nanosecond units.
                        ulong? msns = sf.Properties.System.Media.Duration.Value / 10000000;
                        // Example: a duration of 36,615,000,000 units is 3661.5 s, and integer
                        // division gives 3661 s. That yields 1 hour with a remainder of 61 s,
                        // hence 1 minute and 1 second, written as 1:1:1 with no zero padding;
                        // VideoFileDuration becomes 3661500.
                        ulong? hours = msns / 3600;
                        ulong? secs = msns % 3600;
                        ulong? mins = secs / 60;
                        ulong? sins = secs % 60;
                        sb.AppendFormat(TryToGetResourceStringFromApp("Media_Property_DurationFormat_Label") + "{0}:{1}:{2}", hours, mins, sins).AppendLine();
                        this.VideoFileDuration = sf.Properties.System.Media.Duration.Value.Value / 10000.0d;
                    }

                    // file size
                    if (sf.Properties.System.Size.Value.HasValue)
                    {
                        // The size is given in whole megabytes, falling back to kilobytes below 1
                        // MB. 5,242,880 bytes gives 5 MB; 500,000 bytes gives 0 MB and then 488
                        // KB; anything under 1,024 bytes gives 0 KB. The format label receives the
                        // number as its first argument and the unit as its second.
                        var fileSize = sf.Properties.System.Size.Value / (1024 * 1024);
                        string uM = "MB";
                        if (fileSize <= 0)
                        {
                            fileSize = sf.Properties.System.Size.Value / (1024);
                            uM = "KB";
                        }
                        sb.AppendFormat(TryToGetResourceStringFromApp("Media_Property_FileSizeFormat_Label"), fileSize, uM);
                    }
                }
                return sb.ToString();
            }

            /// <summary>
            /// Two items with the same fullFileName are equal, which lets FileList.Contains and
            /// Remove in RequestAllFilesAsync match newly built items to the ones already listed.
            /// </summary>
            public override bool Equals(object obj)
            {
                bool bRet = base.Equals(obj);
                if (!bRet)
                {
                    if (obj is UEFileItem)
                    {
                        bRet = this.fullFileName == (obj as UEFileItem).fullFileName;
                    }
                }
                return bRet;
            }

            MethodInfo mi = null;
            /// <summary>
            /// Calls a public method named GetStringResource on the running application's type
            /// through reflection, caching the MethodInfo per item. The method must take one string
            /// and return a string; when the application has no such method, the result is empty.
            /// </summary>
            private string TryToGetResourceStringFromApp(string strResourceKey)
            {
                string strRet = string.Empty;
                var app = Application.Current;

                if (null == mi)
                {
                    mi = app.GetType().GetMethod("GetStringResource");
                }

                if (null != mi)
                {
                    strRet = (string)mi.Invoke(app, new object[] { strResourceKey });
                }

                return strRet;
            }
        }

        #endregion UE view Model
    }
}
