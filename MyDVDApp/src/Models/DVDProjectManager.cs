/*
 * Holds the view-model for one node of the DVD menu tree, plus the value converters and small
 * helper types used around that tree and around burning. Each node keeps a parent link and an
 * observable list of children. Setting a node's type decides whether it counts as holding content,
 * and that flag picks its title, its placeholder thumbnail and its type icon. While
 * EditNodeTitleMode is on, a rename is forwarded by node type to the DVDProjectManager singleton,
 * which then marks the project changed. The converters turn a node into a Visibility for
 * context-menu items, UEDVDTitle copies a project title's fields, and VideoCoreError maps known
 * error codes to localized text.
 */
using Cyrofen.MyDVDApp.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DSProjectData;
using System.IO;
using System.Windows;
using Cyrofen.MyDVDApp.Models.DVDProject;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using Cyrofen.MyDVDApp.Utility;
using System.Windows.Data;
using System.Linq;
using Microsoft.WindowsAPICodePack.Shell;

namespace Cyrofen.MyDVDApp.Models
{
    /// <summary>
    /// Tree node bound to the menu tree view; title, selection, expansion, thumbnail, children,
    /// type and edit mode go through SetProperty so bound controls are notified of changes.
    /// </summary>
    public sealed class UEDVDMenuTreeItemData : BindableBase
    {
        private string _NodeTitle; // Mark the title, like root for root node, menu title for menu node
        private bool _bIsSelected = false;
        private bool _bIsExpand = false;
        private ImageSource _NodeThumbnail = null;// Store the thumbnail
        private ObservableCollection<UEDVDMenuTreeItemData> _SubMenus; // Store the subMenus
        private UEDVDMenuTreeNodeType _DSMenuNodeType;// Mark the node type, decides the node operation
        private bool _bHasBeenSetData;// Store whether the node has button or not
        /// <summary>
        /// Shared by all nodes; the DefaultNodeTitle getter fills it from the string resources on
        /// its first successful lookup and reuses it after that.
        /// </summary>
        private static string _DefaultNodeTitle;// Default node title
        /// <summary>
        /// Shared placeholder image, built on the first GetDefaultNodeThumbnail call and then
        /// returned to every node that has no content.
        /// </summary>
        private static ImageSource _defaultThumb = null;

        /// <summary>
        /// Builds a node with no parent and an empty title by chaining to the two-argument
        /// constructor.
        /// </summary>
        public UEDVDMenuTreeItemData() : this(null, string.Empty) { }
        /// <summary>
        /// While true, the next assignment to NodeTitle is also written into the project data; the
        /// NodeTitle setter turns it off after every assignment.
        /// </summary>
        private bool _EditNodeTitleMode = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentNode">Mark this item node's parent node</param>
        /// <param name="strNodeTitle">Mark the node title</param>
        public UEDVDMenuTreeItemData(UEDVDMenuTreeItemData parentNode, string strNodeTitle)
        {
            // Assigned while EditNodeTitleMode is still false, so the title is only stored and no
            // project rename is attempted during construction.
            NodeTitle = strNodeTitle;
            SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>();
            ParentNode = parentNode;
            // UnKnownNode sets HasBeenSetData to false and leaves NodeTypeIcon null, because
            // GetNodeTypeIcon has no image for that type.
            DSMenuNodeType = UEDVDMenuTreeNodeType.UnKnownNode;
            DSMenuNodeData = 0;
            NodeThumbnail = null;
            // Reassigning false here reloads the placeholder thumbnail that the previous line
            // cleared, so a new node ends up showing the default image rather than nothing.
            HasBeenSetData = false;
            // Written to the field directly, so no change notification is raised here; new nodes
            // start expanded.
            _bIsExpand = true;
            NodeThumbnailFilePath = string.Empty;
        }

        /// <summary>
        /// Get or Set the node title
        /// </summary>
        public string NodeTitle
        {
            // A node without content shows the shared placeholder label instead of its stored
            // title, so a title given to an UnKnownNode node stays hidden until a type is
            // assigned.
            get
            {
                if (!HasBeenSetData)
                    return DefaultNodeTitle;
                else return _NodeTitle;
            }
            set
            {
                // The value is stored and announced first, whether or not the project rename below
                // succeeds.
                SetProperty(ref _NodeTitle, value);
                // Do some work and update the DVD data when not load the DVD
                if (EditNodeTitleMode)
                {
                    bool bChanged = false;

                    // Chooses the project call by node type, passing DSMenuNodeData as the
                    // identifier; root, title navigation and chapter menu nodes each have their
                    // own call, and every other type falls to RenameProjectNodeTitle.
                    if (DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode)
                    {
                        bChanged = DVDProjectManager.Inst.RenameRootMenuNodeTitle(value);
                    }
                    else if (DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNavigationNode)
                    {
                        bChanged = DVDProjectManager.Inst.RenameChapterTitleNodeDisplayName(DSMenuNodeData, value);
                    }
                    else if (DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode)
                    {
                        bChanged = DVDProjectManager.Inst.RenameChapterMenuNodeDisplayName(DSMenuNodeData, value);
                    }
                    else
                    {
                        bChanged = DVDProjectManager.Inst.RenameProjectNodeTitle(DSMenuNodeData, value);
                    }

                    // Only a rename that the project manager reports as applied marks the project
                    // as changed.
                    if (bChanged)
                    {
                        DVDProjectManager.Inst.SetProjectChanged();
                    }
                }
                // Reset after every assignment, in or out of edit mode, so each rename that should
                // reach the project must switch edit mode on again first.
                EditNodeTitleMode = false;
            }
        }

        /// <summary>
        ///  Select the node and show the icons on the canvas
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _bIsSelected;
            }
            set
            {
                SetProperty(ref _bIsSelected, value);
            }
        }

        /// <summary>
        /// expand the item or not
        /// </summary>
        public bool IsExpand
        {
            get
            {
                return _bIsExpand;
            }
            set
            {
                SetProperty(ref _bIsExpand, value);
            }
        }

        /// <summary>
        /// Store the node thumbnail file path
        /// </summary>
        public string NodeThumbnailFilePath { get; set; }

        /// <summary>
        /// Get or set the thumbnail
        /// </summary>
        public ImageSource NodeThumbnail
        {
            get
            {
                return _NodeThumbnail;
            }
            set
            {
                SetProperty(ref _NodeThumbnail, value);
            }
        }

        /// <summary>
        /// Get or set the submenus
        /// </summary>
        public ObservableCollection<UEDVDMenuTreeItemData> SubMenus
        {
            get
            {
                return _SubMenus;
            }
            set
            {
                SetProperty(ref _SubMenus, value);
            }
        }

        /// <summary>
        /// Get the parent node
        /// </summary>
        public UEDVDMenuTreeItemData ParentNode { get; set; }

        /// <summary>
        ///  Add the sub item
        /// </summary>
        /// <param name="subNode"></param>
        /// <returns></returns>
        public UEDVDMenuTreeItemData AddSubItem(UEDVDMenuTreeItemData subNode)
        {
            // A null argument is ignored and returned as null. A node that belongs to a different
            // parent is first removed from that parent's list, so it is listed under one parent
            // only; if its parent is already this node, nothing is removed and it is added once
            // more.
            if (subNode != null)
            {
                if (subNode.ParentNode != null)
                {
                    if (subNode.ParentNode != this)
                    {
                        subNode.ParentNode.SubMenus.Remove(subNode);
                        subNode.ParentNode = this;
                    }
                }

                subNode.ParentNode = this;
                SubMenus.Add(subNode);
            }

            // Returns the same instance that was passed in, so a caller can keep using it after
            // attaching.
            return subNode;
        }

        /// <summary>
        /// Unique identifier
        /// </summary>
        public int DSMenuNodeData { get; set; }

        /// <summary>
        /// Get or Set the DS Menu node type
        /// </summary>
        public UEDVDMenuTreeNodeType DSMenuNodeType
        {
            get
            {
                return _DSMenuNodeType;
            }
            set
            {
                SetProperty(ref _DSMenuNodeType, value);
                // Any type other than UnKnownNode marks the node as holding content; returning to
                // UnKnownNode brings back the placeholder label and thumbnail through
                // HasBeenSetData.
                if (value != UEDVDMenuTreeNodeType.UnKnownNode)
                {
                    HasBeenSetData = true;
                }
                else
                {
                    HasBeenSetData = false;
                }
                // NodeTypeIcon has a private setter with no notification of its own, so its change
                // is announced here by name after the icon is rebuilt for the new type.
                NodeTypeIcon = GetNodeTypeIcon();
                OnPropertyChanged("NodeTypeIcon");
            }
        }

        /// <summary>
        /// Get or Set whether the node has menu data or not
        /// </summary>
        public bool HasBeenSetData
        {
            get
            {
                return _bHasBeenSetData;
            }
            set
            {
                // Stored without an equality check, so every assignment raises HasBeenSetData, and
                // every false assignment reloads the placeholder thumbnail.
                _bHasBeenSetData = value;
                if (!value)
                {
                    // No Playlist or Menu data, So use the default NodeThumbnail
                    NodeThumbnail = GetDefaultNodeThumbnail();
                }
                OnPropertyChanged("HasBeenSetData");
            }
        }

        /// <summary>
        /// Show the node default title
        /// </summary>
        public string DefaultNodeTitle
        {
            get
            {
                // The lookup repeats until it yields a non-empty string: with no application
                // controller, or an empty resource, the getter returns null or empty and tries
                // again on the next read.
                if (string.IsNullOrEmpty(_DefaultNodeTitle))
                {
                    // The as-cast yields null instead of throwing when the running application
                    // does not implement IApplicationController.
                    IApplicationController appController = Application.Current as IApplicationController;

                    if (appController != null)
                    {
                        _DefaultNodeTitle = appController.GetStringResource("TreeNode_DragContentHere_Label");
                    }
                }
                return _DefaultNodeTitle;
            }
        }

        /// <summary>
        /// Must be true at the moment NodeTitle is assigned for the rename to reach the project
        /// data; SetNodeTitleWithoutUpdateDVDData ignores it.
        /// </summary>
        public bool EditNodeTitleMode
        {
            get
            {
                return _EditNodeTitleMode;
            }
            set
            {
                SetProperty(ref _EditNodeTitleMode, value);
            }
        }

        /// <summary>
        /// Node Type Icon
        /// </summary>
        public ImageSource NodeTypeIcon { get; private set; }

        public string ThemeFilePath { get; set; }

        /// <summary>
        /// 1-based order of a chapter node among its title's chapters, counting the chapters on the
        /// chapter menu's earlier pages; 0 for other nodes
        /// </summary>
        public int ChapterOrder
        {
            get
            {
                // Only a chapter node that has a parent gets an order; every other node reports 0.
                if (DSMenuNodeType != UEDVDMenuTreeNodeType.ChapterNode || ParentNode == null)
                    return 0;
                // Position among the parent's chapter children only, skipping siblings of other
                // kinds; IndexOf is 0-based, hence the added 1.
                int order = ParentNode.SubMenus.Where(p => p.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNode).ToList().IndexOf(this) + 1;
                // Climbs while the current node is a chapter navigation page, adding the chapter
                // count of that page's parent, which holds the chapters of the earlier page.
                // Example: the third chapter on a page whose parent lists 6 chapters gets 3 + 6 =
                // 9; if that parent is itself a navigation page whose parent lists 6 more, the
                // result is 15.
                for (var page = ParentNode; page.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNavigationNode && page.ParentNode != null; page = page.ParentNode)
                    order += page.ParentNode.SubMenus.Count(p => p.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNode);
                return order;
            }
        }

        /// <summary>
        /// Width to height of the video of this node or of its nearest ancestor that has one; 0 if none
        /// </summary>
        public double VideoAspectRatio
        {
            get
            {
                // Starts at this node and climbs through parents, using the first node whose
                // NodeThumbnailFilePath names an existing file with a known width and a positive
                // height; a 1920 by 1080 video gives about 1.778.
                for (var node = this; node != null; node = node.ParentNode)
                {
                    // File.Exists returns false for a null or empty path, so nodes without a file
                    // are skipped instead of failing.
                    if (File.Exists(node.NodeThumbnailFilePath))
                    {
                        // Reads the frame size from the file's Windows shell property store
                        // through the API Code Pack.
                        var video = ShellFile.FromFilePath(node.NodeThumbnailFilePath).Properties.System.Video;
                        // A missing or zero height is rejected before dividing, so a node whose
                        // file lacks these values does not stop the climb; the width is converted
                        // to double so the ratio keeps its fraction.
                        if (video.FrameWidth.Value.HasValue && video.FrameHeight.Value.GetValueOrDefault() > 0)
                            return (double)video.FrameWidth.Value.Value / video.FrameHeight.Value.Value;
                    }
                }
                // Reached only when no node up the chain yields a usable frame size.
                return 0;
            }
        }

        /// <summary>
        /// get the default node thumbnail
        /// </summary>
        /// <returns></returns>
        public static ImageSource GetDefaultNodeThumbnail()
        {
            // Built once and shared by every node; freezing makes the image read-only so it can be
            // used from any thread.
            if (_defaultThumb == null)
            {
                _defaultThumb = new BitmapImage();
                // Loads the placeholder PNG packed into the application's resources.
                StreamResourceInfo sriThumb = Application.GetResourceStream(new Uri("/Assets/treenode_ph.png", UriKind.RelativeOrAbsolute));
                if (sriThumb != null)
                {
                    // Copies the resource into a MemoryStream of exactly the stream's length in
                    // one read, and that MemoryStream becomes the bitmap's source.
                    MemoryStream ms = new MemoryStream();
                    ms.SetLength(sriThumb.Stream.Length);
                    sriThumb.Stream.Read(ms.GetBuffer(), 0, (int)sriThumb.Stream.Length);
                    ms.Flush();

                    BitmapImage thumb = _defaultThumb as BitmapImage;
                    // StreamSource may only be set between BeginInit and EndInit.
                    thumb.BeginInit();
                    thumb.StreamSource = ms;
                    thumb.EndInit();

                    if (thumb.CanFreeze && !thumb.IsFrozen)
                    {
                        thumb.Freeze();
                    }
                }
                // The resource stream is closed once its bytes sit in the MemoryStream; the
                // MemoryStream stays open as the bitmap's source.
                sriThumb.Stream.Close();
            }
            return _defaultThumb;
        }

        /// <summary>
        /// Get Node Type Icon
        /// </summary>
        private ImageSource GetNodeTypeIcon()
        {
            // Maps the node type to an icon resource; title and chapter nodes share one icon, and
            // types without a case, such as UnKnownNode, get null.
            ImageSource image = null;
            string img = "";

            switch (DSMenuNodeType)
            {
                case UEDVDMenuTreeNodeType.IntroNode:
                    img = "/Assets/treeicon_intro.png";
                    break;
                case UEDVDMenuTreeNodeType.RootNode:
                    img = "/Assets/treeicon_root.png";
                    break;
                case UEDVDMenuTreeNodeType.MenuNode:
                    img = "/Assets/treeicon_menut.png";
                    break;
                case UEDVDMenuTreeNodeType.NavigationNode:
                    img = "/Assets/treeicon_nav.png";
                    break;
                case UEDVDMenuTreeNodeType.ChapterMenuNode:
                    img = "/Assets/treeicon_chaptermenu.png";
                    break;
                case UEDVDMenuTreeNodeType.TitleNode:
                case UEDVDMenuTreeNodeType.ChapterNode:
                    img = "/Assets/treeicon_titlet.png";
                    break;
                default:
                    break;
            }

            // Unlike the shared thumbnail, a new bitmap is built on each call and is not frozen.
            if (!String.IsNullOrEmpty(img))
            {
                image = new BitmapImage();
                StreamResourceInfo sriIcon = Application.GetResourceStream(new Uri(img, UriKind.RelativeOrAbsolute));
                if (sriIcon != null)
                {
                    MemoryStream ms = new MemoryStream();
                    ms.SetLength(sriIcon.Stream.Length);
                    sriIcon.Stream.Read(ms.GetBuffer(), 0, (int)sriIcon.Stream.Length);
                    ms.Flush();

                    BitmapImage thumb = image as BitmapImage;
                    thumb.BeginInit();
                    thumb.StreamSource = ms;
                    thumb.EndInit();
                }
                sriIcon.Stream.Close();
            }
            return image;
        }


        /// <summary>
        /// Count of DVD Items
        /// </summary>
        /// <returns></returns>
        public int CountOfDVDItems()
        {
            // Counts direct children that have a node type set; grandchildren are not visited.
            // Together with CountOfPlaceHolderNodes the two counts add up to SubMenus.Count.
            int count = 0;

            foreach (UEDVDMenuTreeItemData item in SubMenus)
            {
                if (item.HasBeenSetData)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Count of PlaceHolder Nodes
        /// </summary>
        /// <returns></returns>
        public int CountOfPlaceHolderNodes()
        {
            // Counts direct children still of UnKnownNode type, which are the ones showing the
            // placeholder title and thumbnail.
            int count = 0;

            foreach (UEDVDMenuTreeItemData item in SubMenus)
            {
                if (!item.HasBeenSetData)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        ///  Set node title without update DVD data
        /// </summary>
        /// <param name="strTitle"></param>
        public void SetNodeTitleWithoutUpdateDVDData(string strTitle)
        {
            // Writes the field through SetProperty with the property name given explicitly, so
            // bound views are notified, but the NodeTitle setter's project rename and edit-mode
            // reset are both skipped.
            SetProperty(ref _NodeTitle, strTitle, "NodeTitle");
        }

        /// <summary>
        /// whether the menu data has been set or not
        /// </summary>
        /// <returns></returns>
        public bool MenuDataHasBeenSet()
        {
            // 0 is the value the constructor assigns, so any non-zero identifier counts as set;
            // this is separate from HasBeenSetData, which follows the node type.
            return !(DSMenuNodeData == 0);
        }

    }

    /// <summary>
    /// observablecollection的wrapper类，用来在xaml文件中直接做为resource使用。
    /// </summary>
    public sealed class UEDVDMenuTreeItemDataProvider : ObservableCollection<UEDVDMenuTreeItemData>
    {
        /// <summary>
        /// XAML instantiation requires this parameterless constructor; the other two fill the
        /// collection from an existing sequence or list.
        /// </summary>
        public UEDVDMenuTreeItemDataProvider()
        { }
        public UEDVDMenuTreeItemDataProvider(IEnumerable<UEDVDMenuTreeItemData> list)
            : base(list)
        { }

        public UEDVDMenuTreeItemDataProvider(List<UEDVDMenuTreeItemData> list)
            : base(list)
        { }
    }

    #region DVD菜单树视图 元素 操作菜单 Menu Item

    /// <summary>
    /// DVD菜单树项目的菜单项的Visibility属性适配器类
    /// </summary> 
    [ValueConversion(typeof(UEDVDMenuTreeItemData), typeof(Visibility))]
    public sealed class UEDVDMenuTreeNodeOperationShowAddTitleMenuItemConverter : IValueConverter
    {
        /// <summary>
        /// Visible for menu, root and navigation nodes, and for any other node that is still a
        /// placeholder; filled nodes of other types and a null value give Collapsed. The direct
        /// cast throws for a non-null value of any other type.
        /// </summary>
        public Object Convert(object value, Type targetType, object parameter,
          System.Globalization.CultureInfo culture)
        {
            Visibility visibility = Visibility.Collapsed;

            UEDVDMenuTreeItemData node = (UEDVDMenuTreeItemData)value;
            if (node != null)
            {
                switch (node.DSMenuNodeType)
                {
                    case UEDVDMenuTreeNodeType.MenuNode:
                    case UEDVDMenuTreeNodeType.RootNode:
                    case UEDVDMenuTreeNodeType.NavigationNode:
                        visibility = Visibility.Visible;
                        break;
                    default:
                        if (!node.HasBeenSetData)
                        {
                            visibility = Visibility.Visible;
                        }
                        break;
                }
            }

            return visibility;
        }

        public Object ConvertBack(object value, Type targetType, object parameter,
          System.Globalization.CultureInfo culture)
        {
            // One-way only: a Visibility cannot be turned back into a node.
            throw new System.NotSupportedException();
        }
    }

    /// <summary>
    /// DVD菜单树项目的菜单项的Visibility属性适配器类
    /// </summary> 
    [ValueConversion(typeof(UEDVDMenuTreeItemData), typeof(Visibility))]
    public sealed class UEDVDMenuTreeNodeOperationShowAddSubMenuMenuItemConverter : IValueConverter
    {
        /// <summary>
        /// Same rule as the add-title converter, so the two menu items show and hide together.
        /// </summary>
        public Object Convert(object value, Type targetType, object parameter,
          System.Globalization.CultureInfo culture)
        {
            Visibility visibility = Visibility.Collapsed;

            UEDVDMenuTreeItemData node = (UEDVDMenuTreeItemData)value;
            if (node != null)
            {
                switch (node.DSMenuNodeType)
                {
                    case UEDVDMenuTreeNodeType.MenuNode:
                    case UEDVDMenuTreeNodeType.RootNode:
                    case UEDVDMenuTreeNodeType.NavigationNode:
                        visibility = Visibility.Visible;
                        break;
                    default:
                        if (!node.HasBeenSetData)
                        {
                            visibility = Visibility.Visible;
                        }
                        break;
                }
            }

            return visibility;
        }

        public Object ConvertBack(object value, Type targetType, object parameter,
          System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }

    /// <summary>
    /// DVD菜单树项目的菜单项的Visibility属性适配器类
    /// </summary> 
    [ValueConversion(typeof(UEDVDMenuTreeItemData), typeof(Visibility))]
    public sealed class UEDVDMenuTreeNodeOperationShowDeleteMenuItemConverter : IValueConverter
    {
        public Object Convert(object value, Type targetType, object parameter,
          System.Globalization.CultureInfo culture)
        {
            // Starts Visible, so a null value leaves the item shown. A filled MenuNode stays
            // Visible, while an empty MenuNode collapses.
            Visibility visibility = Visibility.Visible;

            UEDVDMenuTreeItemData node = (UEDVDMenuTreeItemData)value;
            if (node != null)
            {
                UEDVDMenuTreeNodeType nodeType = node.DSMenuNodeType;
                // Filled root and chapter nodes cannot be deleted from the menu, and every
                // placeholder is hidden as well, so only filled nodes of other types remain
                // Visible after this step.
                if ((nodeType == UEDVDMenuTreeNodeType.RootNode || nodeType == UEDVDMenuTreeNodeType.ChapterNode) && node.HasBeenSetData)
                {
                    visibility = Visibility.Collapsed;
                }
                else
                {
                    if (!node.HasBeenSetData)
                    {
                        visibility = Visibility.Collapsed;
                    }
                }

                // Chapter navigation pages are hidden last, whatever their data state.
                if (visibility == Visibility.Visible
                    && (nodeType == UEDVDMenuTreeNodeType.ChapterNavigationNode))
                {
                    visibility = Visibility.Collapsed;
                }
            }

            return visibility;
        }

        public Object ConvertBack(object value, Type targetType, object parameter,
          System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }

    #endregion

    /// <summary>
    /// DVD title mapping object
    /// </summary>
    internal sealed class UEDVDTitle : IUEDVDTitle
    {
        /// <summary>
        /// dsTitle must implement IDSTitle; otherwise the as-cast gives null and reading Source
        /// throws NullReferenceException. The three values are read once here.
        /// </summary>
        public UEDVDTitle(Object dsTitle)
        {
            IDSTitle object_title = dsTitle as IDSTitle;
            Source = object_title.Source;
            Label = object_title.Label;
            ID = object_title.ID;
        }

        /// <summary>
        /// video source path
        /// </summary>
        public string Source { get; set; }
        /// <summary>
        /// title's displayed name
        /// </summary>
        public string Label { get; private set; }
        /// <summary>
        /// Identifier
        /// </summary>
        public int ID { get; private set; }
        /// <summary>
        /// Get Corresponding DVD Project Data Object
        /// </summary>
        /// <returns></returns>
        public Object GetProjectData()
        {
            // The mapping keeps no reference to the project object it was built from, so it has
            // nothing to return.
            throw new System.NotSupportedException();
        }
        /// <summary>
        /// If Two Object Identifiers are same
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public bool IsSameUEDVDTitle(IUEDVDTitle title)
        {
            // Sameness is by ID alone; Source and Label are ignored, and a null argument is never
            // the same title.
            bool bValid = false;
            if (title != null)
            {
                bValid = title.ID == this.ID;
            }
            return bValid;
        }
    }

    /// <summary>
    /// VC SDK operation error code
    /// </summary>
    public class VideoCoreError
    {
        /// <summary>
        /// Unformatted Disc error Code 0xC20100AA
        /// </summary>
        public const uint E_DSBURNER_INVALID_TARGET_DISC = 0xC20100AA;
        /// <summary>
        /// Project specification is not within DVD standards 0x8004521E
        /// </summary>
        public const uint E_RPLS_RECORD_TITLE_FIRST = 0x8004521E;
        /// <summary>
        /// Can not find a compatilbe DSBurner 0xC20100BB
        /// </summary>
        public const uint E_DSBURNER_NO_MORE_BURNERS = 0xC20100BB;
        /// <summary>
        /// Download DSIC failed 0xC20100BD
        /// </summary>
        public const uint E_DSBURNER_FATAL_DEVICE_ERROR = 0xC20100BD;
        /// <summary>
        /// Not enough system memory 0x8007000E
        /// </summary>
        public const uint E_OUT_OF_MEMORY = 0x8007000E;
        /// <summary>
        /// Project Specification is not within DVD standards 0x8004520C
        /// </summary>
        public const uint E_RPLS_FATAL_ERROR_OUT_OF_MEMORY = 0x8004520C;
        /// <summary>
        /// Build failed        0xC20100D8
        /// </summary>
        public const uint E_BDMV_FORMATTER_PROJECT_BUILD_TO_DEVICE_FAIL = 0xC20100D8;
        /// <summary>
        /// 0xEE000000
        /// </summary>
        public const uint E_CUSTOMED_ERROR_BASE = 0xEE000000;

        /// <summary>
        /// no dsic information found in the disc
        /// </summary>
        public const uint E_NEED_ERASE_DSIC = 0xEE000001;

        /// <summary>
        /// no dsic found in the driver
        /// </summary>
        public const uint E_NO_DSIC_IN_DRIVER = 0xEE000002;

        /// <summary>
        /// no compatible driver
        /// </summary>
        public const uint E_NO_COMPATIBLE_DRIVE = 0xEE000003;
        /// <summary>
        /// Get a user-friendly description according error code
        /// </summary>
        /// <param name="errCode"></param>
        /// <returns></returns>
        public static string GetErrorDesp(uint errCode)
        {
            // The direct cast requires the running application to implement
            // IApplicationController. Each known code picks the string resource of the same name;
            // codes with no branch here, including E_CUSTOMED_ERROR_BASE and E_NEED_ERASE_DSIC,
            // fall through to E_UNKNOWN_ERROR.
            IApplicationController appController = (IApplicationController)Application.Current;
            if (errCode == E_DSBURNER_INVALID_TARGET_DISC)
            {
                return appController.GetStringResource("E_DSBURNER_INVALID_TARGET_DISC");
            }
            else if (errCode == E_RPLS_RECORD_TITLE_FIRST)
            {
                return appController.GetStringResource("E_RPLS_RECORD_TITLE_FIRST");
            }
            else if (errCode == E_DSBURNER_NO_MORE_BURNERS)
            {
                return appController.GetStringResource("E_DSBURNER_NO_MORE_BURNERS");
            }
            else if (errCode == E_NO_DSIC_IN_DRIVER)
            {
                return appController.GetStringResource("E_NO_DSIC_IN_DRIVER");
            }
            else if (errCode == E_OUT_OF_MEMORY)
            {
                return appController.GetStringResource("E_OUT_OF_MEMORY");
            }
            else if (errCode == E_RPLS_FATAL_ERROR_OUT_OF_MEMORY)
                return "E_RPLS_FATAL_ERROR_OUT_OF_MEMORY";
            else if (errCode == E_DSBURNER_FATAL_DEVICE_ERROR)
                return appController.GetStringResource("E_DSBURNER_FATAL_DEVICE_ERROR");
            else if (errCode == E_BDMV_FORMATTER_PROJECT_BUILD_TO_DEVICE_FAIL)
                return appController.GetStringResource("E_BDMV_FORMATTER_PROJECT_BUILD_TO_DEVICE_FAIL");
            else if (errCode == E_NO_COMPATIBLE_DRIVE)
                return appController.GetStringResource("E_NO_COMPATIBLE_DRIVE");
            else
                return appController.GetStringResource("E_UNKNOWN_ERROR");
        }
    }
}
