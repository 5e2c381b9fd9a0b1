/*
 * Wires a media browser control together: a folder tree (folderpanel) whose nodes come from the
 * view model, and a file list (previewPanel) whose items can be selected, dragged, double-clicked
 * or played. Selecting a folder node sets its isSelected, which fills that node's FileList in the
 * background using a media-type filter kept in static state on UEFolderItem. Changing
 * UEMediaFileType rewrites that filter and reselects the current folder so its file list is
 * refreshed. SetDefaultFolder and USBDiskArrivedOrRemoved walk or edit the children of the
 * computer node taken from ThisPC[1]. Selection changes, double-clicks and the play command are
 * passed on to the owner through the control's events.
 */
using Cyrofen.MyDVDApp.Utility;
using Microsoft.WindowsAPICodePack.Shell;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cyrofen.MyDVDApp.UserControls
{
    public partial class UEMediaExp : UserControl
    {
        #region public methods

        public UEMediaExp()
        {
            this.InitializeComponent();

            this.DataContext = new UEMediaExpVM();
            // PrePerformDragOperation is answered by _mgr_PrePerformDragOperation, which turns the
            // selected items into full file paths.
            this.Mgr = new ListViewDragSourceManager(this.previewPanel);
            this.Mgr.PrePerformDragOperation += _mgr_PrePerformDragOperation;
            UEMediaFileType = UEShowMediaFileType.All;

            // Assigning All on the previous line does not call OnUEMediaFileTypeChanged, because
            // All is the registered default. The static filter is therefore set here directly;
            // without this call it would stay None and no file would pass.
            UEFolderItem.SetShowMediaFileType(UEMediaFileType);

            var myvideoFolder = (DataContext as UEMediaExpVM).MyVideoItem;
            if (null != myvideoFolder)
            {
                // Setting isSelected on the Videos node starts its asynchronous file load, so the
                // control opens on that folder. MyVideoItem is null when the computer node has no
                // Videos child.
                myvideoFolder.isSelected = true;
            }
        }

        public ListViewDragSourceManager Mgr { get; set; }

        #endregion public methods


        #region drag & drop 處理

        /// <summary>
        /// Maps the selection to an array of full paths for the drag manager. Entries that are not
        /// UEFileItem are skipped, so the array can be shorter than the selection.
        /// </summary>
        private string[] _mgr_PrePerformDragOperation(IList selectedItems)
        {
            List<string> strlist = new List<string>((selectedItems != null) ? selectedItems.Count : 1);
            UEFileItem sItem;
            foreach (var sel in selectedItems)
            {
                sItem = sel as UEFileItem;
                if (sItem != null)
                {
                    strlist.Add(sItem.fullFileName);
                }
            }
            string[] strret = strlist.ToArray();
            return strret;
        }

        /// <summary>
        /// Registered with All as the default; every change goes through OnUEMediaFileTypeChanged,
        /// which updates the shared filter.
        /// </summary>
        static DependencyProperty UEMediaFileTypeProperty = DependencyProperty.Register("UEMediaFileType", typeof(UEShowMediaFileType), typeof(UEMediaExp), new PropertyMetadata(UEShowMediaFileType.All, OnUEMediaFileTypeChanged));

        public UEShowMediaFileType UEMediaFileType
        {
            get
            {
                return (UEShowMediaFileType)this.GetValue(UEMediaFileTypeProperty);
            }
            set
            {
                // this is the approach when using DependencyProperty to do write value
                this.SetValue(UEMediaFileTypeProperty, value);
            }
        }

        /// <summary>
        /// The filter lives in a static field of UEFolderItem, so it is shared by every UEMediaExp
        /// instance. Setting isSelected to true again on the selected folder reruns its file query
        /// with the new filter even when the flag is already true, because that setter always calls
        /// RequestAllFilesAsync. That call removes listed files that no longer pass and adds those
        /// that now do.
        /// </summary>
        private static void OnUEMediaFileTypeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var c = obj as UEMediaExp;
            if (null != c)
            {
                var vm = c.DataContext as UEMediaExpVM;
                if (null != vm)
                {
                    UEFolderItem.SetShowMediaFileType((UEShowMediaFileType)e.NewValue);
                }

                if (c.folderpanel.SelectedItem != null)
                {
                    var sFolder = c.folderpanel.SelectedItem as UEFolderItem;
                    if (null != sFolder)
                    {
                        sFolder.isSelected = true;
                    }
                }
            }

            // Raised after the filter is updated and the reload has been started, so listeners see
            // the new filter.
            if ((obj as UEMediaExp).UEMediaFileTypeChanged != null)
            {
                (obj as UEMediaExp).UEMediaFileTypeChanged(obj, e);
            }
        }
        public EventHandler<DependencyPropertyChangedEventArgs> UEMediaFileTypeChanged;

        #endregion drag & drop 處理


        #region events and event handler

        private SelectionChangedEventHandler UEMediaFileSelectChangeEvent;
        /// <summary>
        /// Subscribers get previewPanel's own SelectionChangedEventArgs, raised after each item's
        /// isSelected has been brought in line with the selection.
        /// </summary>
        public event SelectionChangedEventHandler SelectedMediaFileChanged
        {
            add { UEMediaFileSelectChangeEvent += value; }
            remove { UEMediaFileSelectChangeEvent -= value; }
        }
        // mouse double clicked event and handler
        private Action<UEFileItem> _UEFileItemMouseDoubleClicked;
        /// <summary>
        /// Raised by a double-click on a list item and by the play command, in both cases with the
        /// matching UEFileItem.
        /// </summary>
        public event Action<UEFileItem> UEMediaFileItemDoubleClicked
        {
            add
            {
                _UEFileItemMouseDoubleClicked += value;
            }
            remove
            {
                _UEFileItemMouseDoubleClicked -= value;
            }
        }

        #endregion events and event handler

        #region Get Selected MediaFiles
        /// <summary>
        /// Builds a new list of the full paths of the current previewPanel selection on each call.
        /// </summary>
        public IList<string> UEGetSelectedMediaFiles()
        {
            List<string> strRet = new List<string>();
            UEFileItem fi;
            foreach (var si in this.previewPanel.SelectedItems)
            {
                fi = si as UEFileItem;
                strRet.Add(fi.fullFileName);
            }
            return strRet;
        }
        #endregion Get Selected MediaFiles

        #region set default photo/video/music folders
        /// <summary>
        /// Selects the tree node for a folder. A path containing %video% is taken as relative to
        /// the Videos node: "%video%\Clips" becomes "\Clips" and splits into "" and "Clips". The
        /// empty segment keeps the Videos node and loads its children if none are loaded; "Clips"
        /// is then looked up by folderName. Any other path must exist on disk and is matched from
        /// the drive root down by full path. Both walks stop at the first segment with no matching
        /// node, and the deepest match is selected, which loads its files.
        /// </summary>
        public void SetDefaultFolder(string strFolder)
        {
            Stack<DirectoryInfo> dirStack = new Stack<DirectoryInfo>();
            if (strFolder.IndexOf("%video%") >= 0)
            {
                strFolder = strFolder.Replace("%video%", "");
                var vm = this.DataContext as UEMediaExpVM;
                // Index 1 holds the computer node only when SetupRootFolder also added the
                // Libraries node at index 0.
                var myc = vm.ThisPC[1].SubFolderList; // this is the folder data of "my computer" folder.
                var myvideo = myc.FirstOrDefault(p => p.FolderItemType == UEFolderItem.UEKnownFolders.MyVideo);
                // Marks Videos as expanded without loading it. Its children are loaded in the loop
                // only while its list is still empty, because loading appends and would otherwise
                // list them twice.
                myvideo.SetFolderExpandAndRequestSubFolders(false);
                UEFolderItem curF = myvideo, nextF = null;
                var dirs = strFolder.Split(Path.DirectorySeparatorChar);
                foreach (var dir in dirs)
                {
                    // An empty segment, from a leading or doubled separator, stays on the current
                    // node instead of ending the walk.
                    UEFolderItem found = string.IsNullOrEmpty(dir) ? curF : null;
                    foreach (var subf in curF.SubFolderList)
                    {
                        if (subf.folderName == dir)
                        {
                            found = subf;
                            break;
                        }
                    }
                    curF = found;
                    if (curF != null)
                    {
                        myc = curF.SubFolderList;
                        // RequestSubFolders appends, so it is called only for a node with no
                        // loaded children. It runs synchronously so that the next segment can be
                        // searched right away.
                        if (myc.Count == 0)
                        {
                            curF.SetFolderExpandAndRequestSubFolders(true);
                            myc = curF.SubFolderList;
                        }
                        nextF = curF;
                    }
                    else
                    {
                        break;
                    }
                }
                if (null != nextF)
                {
                    nextF.isSelected = true;
                }
            }
            else
            {
                if (Directory.Exists(strFolder))
                {
                    DirectoryInfo dir = new DirectoryInfo(strFolder);
                    var parentDir = dir.Parent;
                    // The stack ends up with the drive root on top: for D:\Media\Clips it pops
                    // D:\, then D:\Media, then D:\Media\Clips.
                    dirStack.Push(dir);

                    for (; parentDir != null; parentDir = parentDir.Parent)
                    {
                        dirStack.Push(parentDir);
                    }

                    UEFolderItem curF = null;
                    if (dirStack.Count > 0)
                    {
                        var vm = this.DataContext as UEMediaExpVM;
                        var myc = vm.ThisPC[1].SubFolderList; // this is the folder data of "my computer" folder.
                        while (dirStack.Count > 0)
                        {
                            var dir1 = dirStack.Pop();
                            UEFolderItem curF1 = null;
                            foreach (var C in myc)
                            {
                                // This is an exact, case-sensitive string match against paths
                                // taken from DirectoryInfo.FullName and RootDirectory.FullName, so
                                // strFolder must use the same form and casing as the enumerated
                                // names.
                                if (dir1.FullName == C.fullPath)
                                {
                                    curF1 = C;
                                    break;
                                }
                            }
                            if (curF1 != null)
                            {
                                myc = curF1.SubFolderList;
                                if (myc.Count == 0)
                                {
                                    curF1.SetFolderExpandAndRequestSubFolders(true);
                                    myc = curF1.SubFolderList;
                                }
                                curF = curF1;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                    if (null != curF)
                    {
                        curF.isSelected = true;
                    }
                }
            }
        }
        #endregion set default photo/video/music folders
        #region USB arrived or dettached
        /// <summary>
        /// Adds or removes the computer node's child for a drive letter. On arrival the node is
        /// built as SetupRootFolder builds it and its subfolders are loaded synchronously; an
        /// UnauthorizedAccessException from that read leaves this method. On removal, the first
        /// drive node whose name contains the letter in parentheses is dropped. A drive that was
        /// not ready on arrival got no node, so there is nothing to remove for it.
        /// </summary>
        public void USBDiskArrivedOrRemoved(char diskLetter, bool bIsArrived)
        {
            UEMediaExpVM vm = this.DataContext as UEMediaExpVM;
            if (null != vm)
            {
                var myc = vm.ThisPC[1].SubFolderList; // this is the folder data of "my computer" folder.

                if (bIsArrived)
                {
                    // get new hard disk path name
                    var di = System.IO.DriveInfo.GetDrives();
                    string driveName = diskLetter + ":\\";
                    var driveInfoData = di.FirstOrDefault(p => p.Name == driveName);
                    if (driveInfoData.IsReady)
                    {
                        // add item into harddiskLv->UEFolderItem.SubFolderList
                        var shellIcon = new StockIcons();
                        // Strips ":\" from the drive name, leaving only the letter: "E:\" gives
                        // "E", and a removable drive is then named "Removable (E)".
                        var dN = driveInfoData.Name.Replace(":\\", "");
                        UEFolderItem liL = new UEFolderItem() { FolderItemType = UEFolderItem.UEKnownFolders.HardDisks };
                        liL.fullPath = driveInfoData.RootDirectory.FullName;
                        if (driveInfoData.DriveType == System.IO.DriveType.Removable)
                        {
                            liL.folderName = string.Format("{0} ({1})", driveInfoData.DriveType.ToString(), dN);
                            liL.iconSource = shellIcon.DriveRemove.BitmapSource;
                        }
                        else
                        {
                            liL.folderName = string.Format("{0} ({1})", driveInfoData.VolumeLabel, dN);
                            liL.iconSource = shellIcon.DriveFixed.BitmapSource;
                        }
                        myc.Add(liL);
                        liL.RequestSubFolders(liL.fullPath);
                    }
                }
                else
                {
                    // search hard disk item List and find it
                    var harddiskLv = myc.FirstOrDefault((p) =>
                    {
                        bool bRet = false;
                        // Matches the "(letter)" part that both naming branches put at the end of
                        // a drive node's name, e.g. "(E)" for 'E'.
                        bRet = p.FolderItemType == UEFolderItem.UEKnownFolders.HardDisks && p.folderName.IndexOf("(" + diskLetter.ToString() + ")") >= 0;
                        return bRet;
                    });

                    if (null != harddiskLv)
                    {
                        // remove item from harddiskLv->UEFolderItem.SubFolderList
                        myc.Remove(harddiskLv);
                    }
                }
            }
        }
        #endregion USB arrived or dettached

        #region item mouse/selection events

        /// <summary>
        /// Arms a drag only when the press lands inside a ListViewItem, which is found by walking
        /// up the visual tree from the clicked element. Pressing an item that is already selected
        /// marks the event handled, so the ListView does not shrink a multi-item selection to that
        /// item before the drag begins.
        /// </summary>
        private void previewPanel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Func<DependencyObject, ListViewItem> fnFindLv = (dp) =>
            {
                do
                {
                    if (dp is ListViewItem)
                    {
                        return (ListViewItem)dp;
                    }
                    dp = VisualTreeHelper.GetParent(dp);
                }
                while (dp != null);

                return null;
            };

            var lvi = fnFindLv((DependencyObject)e.OriginalSource);
            if (null != lvi)
            {
                // Measured relative to the window root, the same reference that
                // previewPanel_PreviewMouseMove uses when it measures the drag distance.
                _startPoint = e.GetPosition(null);
                bStartDrag = true;
                if (lvi.IsSelected)
                {
                    e.Handled = true;
                }
            }
            else
            {
                bStartDrag = false;
            }
        }
        /// <summary>
        /// Set by a press over an item and cleared once a drag starts, so each press starts at most
        /// one drag.
        /// </summary>
        bool bStartDrag = false;
        private Point _startPoint;

        void MediaCommandsOfPlay_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Play runs the same path as a double-click. The parameter must be the full path of an
        /// item currently in previewPanel.Items; an empty parameter, an unknown path or the absence
        /// of a subscriber does nothing.
        /// </summary>
        void MediaCommandsOfPlay_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var fn = (string)e.Parameter;
            if (!string.IsNullOrEmpty(fn))
            {
                // played as a double-click on the item: the owner previews it
                var fItem = previewPanel.Items.OfType<UEFileItem>().FirstOrDefault(p => p.fullFileName == fn);
                // Copied to a local first, so a handler removed between the null check and the
                // call cannot leave a null delegate.
                var parent = _UEFileItemMouseDoubleClicked;
                if (fItem != null && parent != null)
                {
                    parent(fItem);
                }
            }
        }

        /// <summary>
        /// Starts the drag once the pointer has moved at least the system drag distance on either
        /// axis from the press point. With a 4-pixel minimum, a move of (3, 2) returns early while
        /// (5, 0) starts the drag. The data is a List&lt;string&gt; of full paths under the custom
        /// format name UEMediaFormat, so drop targets must ask for that format. DoDragDrop blocks
        /// until the drop finishes.
        /// </summary>
        private void previewPanel_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            var lv = sender as ListView;
            if (null != lv)
            {
                if (e.LeftButton == MouseButtonState.Pressed && bStartDrag)
                {
                    Vector diff = _startPoint - e.GetPosition(null);
                    if (Math.Abs(diff.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(diff.Y) < SystemParameters.MinimumVerticalDragDistance)
                    {
                        return;
                    }
                    bStartDrag = false;
                    List<string> strlist = new List<string>(lv.SelectedItems.Count);
                    foreach (var item in lv.SelectedItems)
                    {
                        strlist.Add((item as UEFileItem).fullFileName);
                    }
                    DataObject dddata = new DataObject("UEMediaFormat", strlist);
                    DragDrop.DoDragDrop((DependencyObject)e.OriginalSource, dddata, DragDropEffects.Copy | DragDropEffects.Move);
                }

            }
        }

        // when mouse up, it might be (either) clicked event on list (only one item, not items) or mouse up (cancel drag and drop event)
        // but FOR NOW, don't need to handle clicked event
        private void previewPanel_PreviewMouseUp_1(object sender, MouseButtonEventArgs e)
        {
            var lv = sender as ListView;
            if (null != lv)
            {
            }
        }

        #endregion item mouse/selection events

        #region selection handler
        /// <summary>
        /// Copies the ListView selection into each item's isSelected before passing the event on to
        /// SelectedMediaFileChanged subscribers.
        /// </summary>
        private void previewPanel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (var added in e.AddedItems)
            {
                var addedItem = added as UEFileItem;
                if (added != null)
                {
                    // in order to change background
                    addedItem.isSelected = true;
                }
            }
            foreach (var removed in e.RemovedItems)
            {
                var removedItem = removed as UEFileItem;
                if (removed != null)
                {
                    // in order to change background
                    removedItem.isSelected = false;
                }
            }
            var parent = UEMediaFileSelectChangeEvent;
            if (parent != null)
            {
                parent(sender, e);
            }
        }
        #endregion selection handler

        #region mouse double clicked
        /// <summary>
        /// The sender is the item container; ItemContainerGenerator maps it back to its UEFileItem,
        /// and a container with no UEFileItem raises nothing.
        /// </summary>
        private void OnItemMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var lvi = sender as ListViewItem;
            if (null != lvi)
            {
                var fItem = previewPanel.ItemContainerGenerator.ItemFromContainer(lvi) as UEFileItem;
                if (null != fItem)
                {
                    var parent = _UEFileItemMouseDoubleClicked;
                    if (parent != null)
                    {
                        parent(fItem);
                    }
                }
            }
        }

        #endregion mouse double clicked

        /// <summary>
        /// Also serves as a per-file type: GetFileItemTypeFromExtension returns All for an
        /// extension that is in none of the photo, video or audio lists.
        /// </summary>
        public enum UEShowMediaFileType
        {
            Photo = 0,
            Video = 1,
            Music = 2,
            All = 3
        }
    }
}
