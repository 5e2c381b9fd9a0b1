/*
 * Hosts a WPF TreeView of UEDVDMenuTreeItemData nodes and turns mouse, keyboard, drag-and-drop and
 * routed-command input into calls on events and public delegates that the owner assigns. The
 * control makes few decisions itself: it checks node state (HasBeenSetData, DSMenuNodeType,
 * EditNodeTitleMode), then hands adding, removing, renaming, editing, drag checks and drops to the
 * delegates, and each call is skipped when its delegate is null. EditNodeTitleMode on a data item
 * marks it as being renamed; selection changes, context-menu opening, the operation button and Esc
 * clear it, while double-click, the rename command and F2 set it. Several handlers reach into an
 * item's generated container by the template part names "contentPresenter", "titleTextBox" and
 * "titleBorder" to move focus or show and hide the title border. Dragging starts only from the
 * selected item under the pointer, and drop targets are found by hit-testing the tree and reading
 * the hit element's DataContext.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using DVDMenuEditor;
using Cyrofen.MyDVDApp.Models;
using System.Collections.ObjectModel;
using Cyrofen.MyDVDApp.ViewModels;

namespace Cyrofen.MyDVDApp.UserControls
{
    /// <summary>
    /// Interaction logic for UEDVDMenuTree.xaml
    /// </summary>
    public partial class UEDVDMenuTreeCtrl : UserControl
    {
        private bool bStartDrag = false;
        private Point _startPoint;
        public UEDVDMenuTreeCtrl()
        {
            // Loads the XAML that defines the tree field and the named resources used below, so it
            // must run before any member touches this.tree or calls FindResource.
            InitializeComponent();
        }

        #region Dependency
        /// <summary>
        /// Bindable collection of tree item data held in UEDVDMenuTreeSourceProperty; the getter
        /// casts the stored value, so it must be this collection type or null, which is the
        /// registered default.
        /// </summary>
        public ObservableCollection<UEDVDMenuTreeItemData> UEDVDMenuTreeSource
        {
			get { return (ObservableCollection<UEDVDMenuTreeItemData>)GetValue(UEDVDMenuTreeSourceProperty); }
			set { SetValue(UEDVDMenuTreeSourceProperty, value); }
        }
        // Using a DependencyProperty as the backing store for UEDVDMenuTreeSource.  This enables animation, styling, binding, etc...
        private static DependencyProperty UEDVDMenuTreeSourceProperty =
            DependencyProperty.Register("UEDVDMenuTreeSource", typeof(ObservableCollection<UEDVDMenuTreeItemData>),
              typeof(UEDVDMenuTreeCtrl), new PropertyMetadata(null, new PropertyChangedCallback(OnUEDVDMenuTreeSourcChanged)));

        private static void OnUEDVDMenuTreeSourcChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            UEDVDMenuTreeCtrl musicListCtrlObj = obj as UEDVDMenuTreeCtrl;
            if (null != musicListCtrlObj)
            {

            }
        }
        #endregion

        #region public method & logic
        /// <summary>
        /// Finds the item's container anywhere in the tree, focuses and selects it, then also calls
        /// TreeViewItem's non-public Select(bool) through reflection, which ties this method to
        /// that internal member of the WPF TreeViewItem in use. A null item, or one whose container
        /// cannot be found synchronously, leaves the selection unchanged.
        /// </summary>
        public void UESetTreeSelectedNode(UEDVDMenuTreeItemData item)
        {
            if (null != item)
            {
                TreeViewItem treeItem = GetContainerFromItem(this.tree, item);
                if (null != treeItem)
                {
                    treeItem.Focus();
                    treeItem.IsSelected = true;

                    System.Reflection.MethodInfo selectMethod =
         typeof(TreeViewItem).GetMethod("Select", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    selectMethod.Invoke(treeItem, new object[] { true });

                }
            }
        }

        #endregion
        #region container lookup

        #region increate treeView have the Scrolling character
        /// <summary>
        /// Marking the request handled keeps it from bubbling up to the ScrollViewer, so focusing
        /// or selecting an item does not make the tree scroll to bring it into view.
        /// </summary>
        private void TreeViewItem_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }
        #endregion

        /// <summary>
        /// Depth-first search for the TreeViewItem that wraps item, starting at parent and
        /// recursing into each child container in index order. Children whose containers are
        /// already generated are searched at once; for a child whose generator is not finished, a
        /// StatusChanged callback is attached instead, and its later result lands in a local that
        /// this call has already moved past. So only nodes whose ancestors' containers exist can be
        /// returned; otherwise the result is null.
        /// </summary>
        private TreeViewItem GetContainerFromItem(ItemsControl parent, object item)
        {
            if (parent == null)
                return null;

            // ContainerFromItem only sees the direct children of parent, which is why deeper items
            // need the loop below.
            DependencyObject container = parent.ItemContainerGenerator.ContainerFromItem(item);

            if (container == null)
            {
                for (int i = 0; i < parent.Items.Count; i++)
                {
                    // ContainerFromIndex yields null for an index whose container is not
                    // generated; that null then reaches the else branch, and the recursive call
                    // returns null at its first check.
                    var childContainer = parent.ItemContainerGenerator.ContainerFromIndex(i) as ItemsControl;
                    TreeViewItem childFound = null;

                    System.EventHandler callBack = null;
                    // The callback unsubscribes itself once containers are generated, so it runs
                    // at most once for each child container it was attached to.
                    callBack = delegate
                    {
                        if (childContainer.ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
                            return;
                        childContainer.ItemContainerGenerator.StatusChanged -= callBack;
                        childFound = GetContainerFromItem(childContainer, item);
                    };

                    // child not created so created it...
                    if (childContainer != null && childContainer.ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
                        childContainer.ItemContainerGenerator.StatusChanged += callBack; //recurisve call to return once child generated
                    else
                        childFound = GetContainerFromItem(childContainer, item);

                    // The first match in child order wins; later siblings are not searched.
                    if (childFound != null)
                        return childFound;
                }
            }

            // The direct-child container found at this level, or null when neither this level nor
            // any synchronously searched child held the item.
            return container as TreeViewItem;
        }
        #endregion

        /// <summary>
        /// Raised by the double-click handler for clicks outside the title text block, with the
        /// clicked node's data, which may be null when the DataContext is not a tree item.
        /// </summary>
        public event EventHandler<UEDVDMenuTreeItemData> DVDMenuTreeItemDoubleClicked;
        /// <summary>
        /// Raised from the preview left-button-down handler whenever the press lands inside a
        /// TreeViewItem.
        /// </summary>
        public event EventHandler<UEDVDMenuTreeItemData> DVDMenuTreeItemClicked;
        /// <summary>
        /// Forwards the tree's SelectedItemChanged with the original sender and arguments, after
        /// this control has updated title borders and edit mode.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<object> SelectedDVDMenuTreeItemChanged;
        /// <summary>
        /// Double-clicking the text block named "nodeTitleBlock" on a node that has data and is not
        /// the root enters rename mode, focuses that node's title text box and collapses its
        /// border. A double-click anywhere else leaves rename mode and raises
        /// DVDMenuTreeItemDoubleClicked, except on nodes without data or on the root, where the
        /// event is only marked handled.
        /// </summary>
        private void OnItemMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Returns at once for an event already marked handled; every branch below that acts
            // sets Handled.
            if (!e.Handled)
            {
                if (e.OriginalSource is TextBlock)
                {
                    TextBlock textBlock = e.OriginalSource as TextBlock;
                    // The name must match the text block's x:Name in the item template, or title
                    // double-clicks fall through to nothing.
                    if (textBlock.Name == "nodeTitleBlock")
                    {
                        UEDVDMenuTreeItemData treeItemData = (e.OriginalSource as FrameworkElement).DataContext as UEDVDMenuTreeItemData;
                        // A node without data does nothing here, and the event is left unhandled.
                        if (treeItemData.HasBeenSetData)
                        {
                            if (treeItemData.DSMenuNodeType != UEDVDMenuTreeNodeType.RootNode)
                            {
                                // The flag is set before the text box is looked up, so it stays
                                // set even if the template parts below are not found.
                                treeItemData.EditNodeTitleMode = true;
                                //begin to get focus of this
                                //pay attention of this, why it can use TreeViewItem instead use the i-node's TreeViewItem?
                                TreeViewItem treeViewItem = sender as TreeViewItem;
                                if (null != treeViewItem)
                                {
                                    // The control template must name its presenter
                                    // "contentPresenter" and the item's data template must name
                                    // "titleTextBox" and "titleBorder"; if a name is missing that
                                    // step is skipped.
                                    ContentPresenter test = treeViewItem.Template.FindName("contentPresenter", treeViewItem) as ContentPresenter;
                                    if (null != test)
                                    {
                                        TextBox titleTB = test.ContentTemplate.FindName("titleTextBox", test) as TextBox;
                                        if (null != titleTB)
                                        {
                                            titleTB.Focus();
                                        }

                                        UIElement treeItemTitleBorder = test.ContentTemplate.FindName("titleBorder", test) as UIElement;
                                        if (null != treeItemTitleBorder)
                                        {
                                            // The border stays collapsed during editing;
                                            // tree_SelectedItemChanged and
                                            // titleTextBox_IsVisibleChanged show it again later.
                                            treeItemTitleBorder.Visibility = System.Windows.Visibility.Collapsed;
                                        }
                                    }
                                }
                                e.Handled = true;
                            }

                            else
                            {
                                // Root nodes cannot be renamed, but the double-click is still
                                // consumed.
                                e.Handled = true;
                            }

                        }
                    }
                }
                else
                {
                    // Takes the data from the clicked element and falls back to the TreeViewItem's
                    // DataContext only when there is no original source.
                    UEDVDMenuTreeItemData treeItemData2 = null;
                    if (e.OriginalSource != null)
                    {
                        treeItemData2 = (e.OriginalSource as FrameworkElement).DataContext as UEDVDMenuTreeItemData;
                    }
                    else
                    {
                        treeItemData2 = (sender as TreeViewItem).DataContext as UEDVDMenuTreeItemData;
                    }

                    if (null != treeItemData2)
                    {
                        // Nodes without data and the root node stop here with the event handled,
                        // so DVDMenuTreeItemDoubleClicked is never raised for them.
                        if (!treeItemData2.HasBeenSetData)
                        {
                            e.Handled = true;
                            return;
                        }

                        if (treeItemData2.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode)
                        {
                            e.Handled = true;
                            return;
                        }

                        //reocord the status of this TreeNode.
                        if (treeItemData2.EditNodeTitleMode)
                        {
                            // Leaving rename mode here means a double-click outside the title ends
                            // an edit started earlier on the same node.
                            treeItemData2.EditNodeTitleMode = false;
                        }
                    }

                    // Copying the event to a local before the null check keeps a subscriber
                    // removed in between from causing a null invocation; the event is marked
                    // handled only when someone is subscribed.
                    EventHandler<UEDVDMenuTreeItemData> treeItemDoubleClick = DVDMenuTreeItemDoubleClicked;

                    if (null != treeItemDoubleClick)
                    {
                        e.Handled = true;
                        treeItemDoubleClick(this, treeItemData2);

                    }
                }
            }
        }

        /// <summary>
        /// Uses the same container lookup and name chain as the double-click handler and returns
        /// null when the container cannot be found or either named template part is missing.
        /// </summary>
        private UIElement FindChildElementInTreeViewItemControlFromItemData(UEDVDMenuTreeItemData itemData, string elementName)
        {
            UIElement uiElement = null;
            TreeViewItem treeItem = GetContainerFromItem(this.tree, itemData);
            if (null != treeItem)
            {
                ContentPresenter test = treeItem.Template.FindName("contentPresenter", treeItem) as ContentPresenter;
                if (null != test)
                {
                    uiElement = test.ContentTemplate.FindName(elementName, test) as UIElement;
                }
            }
            return uiElement;
        }
        #region event of UI
        //add to lable the treeViewItem's status to show the border or not.
        //cause we need the status of titleTextBox's isEdit, so we use this method.
        private void tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The item losing selection always leaves rename mode and has its title border
            // collapsed.
            if (e.OldValue != null)
            {
                UEDVDMenuTreeItemData oldTreeItemData = e.OldValue as UEDVDMenuTreeItemData;

                if (null != oldTreeItemData && oldTreeItemData.EditNodeTitleMode)
                {
                    oldTreeItemData.EditNodeTitleMode = false;
                }
                //cause when it has not been selected now,it must has not been edit mode
                //when use F2 must judge more , But the treeviewItem's mode must be changed.
                UIElement uiElement = FindChildElementInTreeViewItemControlFromItemData(oldTreeItemData, "titleBorder");

                if (null != uiElement)
                {
                    uiElement.Visibility = Visibility.Collapsed;
                }

            }
            
            if (e.NewValue != null)
            {
                UEDVDMenuTreeItemData slectedTreeItemData = e.NewValue as UEDVDMenuTreeItemData;

                // For the new item, the border is shown only when the node has data and is not the
                // root; for example, a data-less chapter node or the root gets Collapsed.
                UIElement uiElement = FindChildElementInTreeViewItemControlFromItemData(slectedTreeItemData, "titleBorder");

                if (null != uiElement)
                {
                    if (slectedTreeItemData.HasBeenSetData && (slectedTreeItemData.DSMenuNodeType != UEDVDMenuTreeNodeType.RootNode))
                    {
                        uiElement.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        uiElement.Visibility = Visibility.Collapsed;
                    }
                }
            }

            // Forwarded last, so listeners see borders and edit mode already updated.
            RoutedPropertyChangedEventHandler<object> selectedItemchanged = SelectedDVDMenuTreeItemChanged;
            if (null != selectedItemchanged)
            {
                selectedItemchanged(sender, e);
            }
        }

        //this is the reason to set the such as treeviewItem,
        //cause we have not found the reason lost the focus ,it may be the treat extend.
        private void titleTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting all text on focus lets typing replace the whole title at once; the event
            // is marked handled.
            TextBox textBox = sender as TextBox;

                if (null != textBox)
                {
                    textBox.SelectAll();
                    e.Handled = true;
                }
        }

        //CR-124 disable chapter toolbox button to open other node's ContextMenu
        private void Grid_ContextMenuOpening_1(object sender, ContextMenuEventArgs e)
        {
            // Decides whether to suppress the item's context menu, since a handled
            // ContextMenuOpening keeps the menu closed. If the sender has an element named
            // "operationBtn", its enabled state replaces the incoming Handled value: disabled
            // means no menu. Otherwise chapter navigation and chapter nodes are suppressed too;
            // for example, an enabled button on a ChapterNode still ends with Handled true. Any
            // node that reaches the data check leaves rename mode.
            bool handledOfContextMenu = e.Handled;

            FrameworkElement grid = sender as FrameworkElement;
            if (null != grid)
            {
                Button operationBtn = grid.FindName("operationBtn") as Button;

                if (null != operationBtn)
                {
                    // A disabled operation button suppresses the menu for every node type.
                    handledOfContextMenu = !operationBtn.IsEnabled;
                }
                if (!handledOfContextMenu)
                {
                    UEDVDMenuTreeItemData itemData = (sender as FrameworkElement).DataContext as UEDVDMenuTreeItemData;
                    if (null != itemData)
                    {
                        UEDVDMenuTreeNodeType nodeType = itemData.DSMenuNodeType;
                        //if click the chapterLabel's contextMenu, set Handled is true;
                        if (nodeType == UEDVDMenuTreeNodeType.ChapterNavigationNode
                            || nodeType == UEDVDMenuTreeNodeType.ChapterNode)
                        {
                            handledOfContextMenu = true;
                        }
                        //TFS4231 when the button of chapter is finished in edit, this button should be disenable
                        //and then it will be no response from keyboard's space
                        if (itemData.EditNodeTitleMode)
                        {
                            itemData.EditNodeTitleMode = false;
                        }

                    }
                }
            }
            e.Handled = handledOfContextMenu;
        }

        //disable shortcut key's bug, if this text is get focus, so we need to set it's dataBinding
        private void titleTextBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // When the title text box becomes visible it takes focus. The title border is then
            // Hidden while the box is visible and Visible once it hides, but forced to Hidden when
            // the item is not the tree's selected item or has no data. Example: after editing a
            // selected chapter that has data, the box hides, so its border becomes Visible. Hidden
            // keeps the border's layout space, unlike the Collapsed used elsewhere.
            TextBox textBox = sender as TextBox;
            if (null != textBox)
            {
                // if the value is false,no need to binding value.
                if ((bool)e.NewValue)
                {
                    //IAV1-1406
                    textBox.Focus();
                }
                UIElement uiElement = FindChildElementInTreeViewItemControlFromItemData(textBox.DataContext as UEDVDMenuTreeItemData, "titleBorder");
                if (null != uiElement)
                {
                    Visibility visorItem = (bool)e.NewValue ? Visibility.Hidden : Visibility.Visible;
                    if (tree.SelectedItem != textBox.DataContext)
                    {
                        visorItem = Visibility.Hidden;
                    }

                    if (visorItem == Visibility.Visible)
                    {
                        UEDVDMenuTreeItemData itemData = textBox.DataContext as UEDVDMenuTreeItemData;
                        if (!itemData.HasBeenSetData)
                        {
                            visorItem = Visibility.Hidden;
                        }
                        // The root node's border stays Visible but is drawn with zero stroke,
                        // which relies on the "titleBorder" element being a Rectangle.
                        if (itemData.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode)
                        {
                            (uiElement as Rectangle).StrokeThickness = 0;
                        }
                    }
                    uiElement.Visibility = visorItem;
                }

            }
        }

        private void previewPanel_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Walks up the visual tree from the pressed element until it finds a TreeViewItem, so
            // presses on blank tree space raise nothing. As a tunnelling preview handler it runs
            // before the item's own mouse-down handling and does not mark the event handled.
            Func<DependencyObject, TreeViewItem> VisualUpwardSearch = delegate (DependencyObject source)
            {
                if (null != source)
                {
                    do
                    {
                        if (source is TreeViewItem)
                            return source as TreeViewItem;

                        source = VisualTreeHelper.GetParent(source);
                    } while (source != null);
                }

                return null;
            };
            TreeViewItem treeViewItem = VisualUpwardSearch(e.OriginalSource as DependencyObject);
            if (null != treeViewItem)
            {
                // The data comes from the pressed element's inherited DataContext and may be null
                // if that element is not bound to a tree item.
                UEDVDMenuTreeItemData itemData = (e.OriginalSource as FrameworkElement).DataContext as UEDVDMenuTreeItemData;
                EventHandler<UEDVDMenuTreeItemData> treeItemClicked = DVDMenuTreeItemClicked;
                if (null != treeItemClicked)
                {
                    treeItemClicked(this, itemData);

                }
            }
        }
        /// <summary>
        /// Starts a move drag while the left button is held, but only when the item under the
        /// pointer is the tree's selected item and VerifyCanDragItemDelegate exists and approves
        /// it; with no delegate, nothing can be dragged. The payload is the node under the format
        /// name "UEDVDTreeViewItemData", and DoDragDrop blocks until the drop finishes or is
        /// cancelled.
        /// </summary>
        private void previewPanel_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            TreeView treeView = sender as TreeView;
            if (null != treeView)
            {
                if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                {
                    UEDVDMenuTreeItemData item = GetItemAtLocation(e.GetPosition(this.tree));
                    if ((item != null) && (item == treeView.SelectedItem))
                    {
                        object node = treeView.SelectedItem;
                        if (null != node)
                        {
                            bool validate = false;
                            if (null != this.VerifyCanDragItemDelegate)
                            {
                                validate = this.VerifyCanDragItemDelegate(node as UEDVDMenuTreeItemData);
                                
                            }
                            if (validate)
                            {
                                System.Windows.DataObject dataObj = new System.Windows.DataObject("UEDVDTreeViewItemData", node);
                                System.Windows.DragDrop.DoDragDrop(e.OriginalSource as DependencyObject, dataObj, System.Windows.DragDropEffects.Move);
                            }

                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Gate for starting a drag from a node; null means drags never start.
        /// </summary>
        public Func<UEDVDMenuTreeItemData, bool> VerifyCanDragItemDelegate;
        /// <summary>
        /// Decides whether the dragged data may land on the target node; it gets the DragEventArgs
        /// as its object argument and is used by drag-enter, drag-over and drop.
        /// </summary>
        public Func<UEDVDMenuTreeItemData, object, bool> VerifyDragItemDelegate;
        /// <summary>
        /// Carries out an accepted drop, getting the target node and the DragEventArgs.
        /// </summary>
        public Action<UEDVDMenuTreeItemData, object> ActionOnDragItemDelegate;

        /// <summary>
        /// After the base handling, hit-tests the drop point. Only a drop onto a tree node that
        /// VerifyDragItemDelegate accepts reaches ActionOnDragItemDelegate; drops on blank space,
        /// or with no validator, do nothing.
        /// </summary>
        protected override void OnDrop(DragEventArgs e)
        {

            base.OnDrop(e);
            UEDVDMenuTreeItemData itemData = GetItemAtLocation(e.GetPosition(this.tree));
            Func<UEDVDMenuTreeItemData, object, bool> validateDrag = this.VerifyDragItemDelegate;
            if (null != itemData && null != validateDrag)
            {
                if (validateDrag(itemData, e))
                {
                    Action<UEDVDMenuTreeItemData, object> actionDropItem = this.ActionOnDragItemDelegate;
                    if (null != actionDropItem)
                    {
                        actionDropItem(itemData, e);
                    }
                }
            }
        }


    #region  

        /// <summary>
        /// The point is relative to the tree, and HitTest gives the topmost visual there. Because
        /// DataContext is inherited through the item template, any FrameworkElement inside a node
        /// resolves to that node's data; a hit on a non-FrameworkElement or on blank space gives
        /// null.
        /// </summary>
        private UEDVDMenuTreeItemData GetItemAtLocation(Point location)
        {
            UEDVDMenuTreeItemData itemData = null;
            System.Windows.Media.HitTestResult hitResult = System.Windows.Media.VisualTreeHelper.HitTest(this.tree, location);
            if (hitResult != null && hitResult.VisualHit is FrameworkElement)
            {
                object o = ((FrameworkElement)hitResult.VisualHit).DataContext;
                if (o is UEDVDMenuTreeItemData)
                {
                    itemData = (UEDVDMenuTreeItemData)o;
                }
            }
            return itemData;
        }

        /// <summary>
        /// Sets the effect to None when the sender is not a TreeView, when there is no validator,
        /// or when the validator rejects the node under the pointer; over blank space inside the
        /// tree the effect is left unchanged.
        /// </summary>
        private void tree_DragOver_1(object sender, DragEventArgs e)
        {
            TreeView treeView = sender as TreeView;
            Func<UEDVDMenuTreeItemData, object, bool> validateDrag = this.VerifyDragItemDelegate;
            if (null != treeView && null != validateDrag)
            {
                UEDVDMenuTreeItemData itemData = GetItemAtLocation(e.GetPosition(this.tree));
                if (null != itemData)
                {
                    if (!validateDrag(itemData, e))

                        {
                            e.Effects = DragDropEffects.None;
                        }
                }
            }
            else e.Effects = DragDropEffects.None;
        }

        /// <summary>
        /// Same checks as drag-over, but a rejection also marks the event handled.
        /// </summary>
        private void tree_DragEnter_1(object sender, DragEventArgs e)
        {
            TreeView treeView = sender as TreeView;
            Func<UEDVDMenuTreeItemData, object, bool> validateDrag = this.VerifyDragItemDelegate;
            if (null != treeView && null != validateDrag)
            {
                UEDVDMenuTreeItemData itemData = GetItemAtLocation(e.GetPosition(this.tree));
                if (null != itemData)
                {
                    if (!validateDrag(itemData, e))
                    {
                        e.Effects = DragDropEffects.None;
                        e.Handled = true;
                    }
                }
            }
            else e.Effects = DragDropEffects.None;
        }
        #endregion

        #region Command 
        /// <summary>
        /// Delete removes the selected node only when VerifyDeleteItemDelegate exists and approves
        /// it, and then goes through the ICommand stored as resource "clearNodeCommand" with the
        /// selected item as parameter. In rename mode the key is consumed instead, so Delete typed
        /// in the title box does not remove the node.
        /// </summary>
        private void tree_KeyUp_1(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                TreeView treeView = sender as TreeView;
                if (null != treeView)
                {
                    if (null != treeView.SelectedItem)
                    {
                        UEDVDMenuTreeItemData itemData = treeView.SelectedItem as UEDVDMenuTreeItemData;

                        if (itemData.EditNodeTitleMode)
                        {
                            e.Handled = true;
                            return;
                        }

                        Func<UEDVDMenuTreeItemData, bool> validateAction = this.VerifyDeleteItemDelegate;

                        if (null != validateAction)
                        {
                            if (validateAction(itemData))
                            {
                                ICommand delegateCommand = this.FindResource("clearNodeCommand") as ICommand;
                                if (null != delegateCommand)
                                {
                                    delegateCommand.Execute(treeView.SelectedItem);
                                }
                            }
                        }
                    }
                }
            }
        }

        public Action<UEDVDMenuTreeItemData> ActionOnDeleteItemDelegate;
        /// <summary>
        /// Always enabled; Execute_clearNodeCommand decides whether anything happens.
        /// </summary>
        private void CanExecute_clearNodeCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Gate for the Delete key; null means the key never removes anything.
        /// </summary>
        public Func<UEDVDMenuTreeItemData, bool> VerifyDeleteItemDelegate;
        /// <summary>
        /// Passes the parameter to ActionOnRemoveNodeItemDelegate, as null when it is not a tree
        /// item.
        /// </summary>
        private void Execute_clearNodeCommand(object sender, ExecutedRoutedEventArgs e)
        {

            Action<UEDVDMenuTreeItemData> deleteItemAction = this.ActionOnRemoveNodeItemDelegate;
            if (null != deleteItemAction)
            {
                deleteItemAction(e.Parameter as UEDVDMenuTreeItemData);
            }
        }
        public Action<UEDVDMenuTreeItemData> ActionOnRemoveNodeItemDelegate;

        private void CanExecute_addTitleCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Shared by the add-title, add-sub-menu and add-chapter commands, which differ only in the
        /// node type passed: TitleNode, MenuNode and ChapterMenuNode.
        /// </summary>
        public Action<UEDVDMenuTreeItemData, UEDVDMenuTreeNodeType> ActionOnAddSubNodeItemDelegate;
        private void Execute_addTitleCommand(object sender, ExecutedRoutedEventArgs e)
        {

            Action<UEDVDMenuTreeItemData, UEDVDMenuTreeNodeType> addTitleAction = this.ActionOnAddSubNodeItemDelegate;
            if (null != addTitleAction)
            {
                addTitleAction(e.Parameter as UEDVDMenuTreeItemData, UEDVDMenuTreeNodeType.TitleNode);
            }
        }

        private void CanExecute_addSubMenuCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Execute_addSubMenuCommand(object sender, ExecutedRoutedEventArgs e)
        {

            Action<UEDVDMenuTreeItemData, UEDVDMenuTreeNodeType> addTitleAction = this.ActionOnAddSubNodeItemDelegate;
            if (null != addTitleAction)
            {
                addTitleAction(e.Parameter as UEDVDMenuTreeItemData, UEDVDMenuTreeNodeType.MenuNode);
            }
        }

        private void CanExecute_addChapterCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Execute_addChapterCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Action<UEDVDMenuTreeItemData, UEDVDMenuTreeNodeType> addTitleAction = this.ActionOnAddSubNodeItemDelegate;
            if (null != addTitleAction)
            {
                addTitleAction(e.Parameter as UEDVDMenuTreeItemData, UEDVDMenuTreeNodeType.ChapterMenuNode);
            }
        }

        public Action<UEDVDMenuTreeItemData> ActionOnRenameNodeItemDelegate;
        /// <summary>
        /// The rename command is enabled only while ActionOnRenameNodeItemDelegate is assigned, so
        /// menu items bound to it are disabled otherwise.
        /// </summary>
        private void CanExecute_renameNodeCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            if (ActionOnRenameNodeItemDelegate == null)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
        }
        /// <summary>
        /// Sets rename mode on the parameter node before calling the rename delegate. If the
        /// command's original source sits inside a TreeViewItem, it then focuses that item's title
        /// text box and collapses its border, as the double-click handler does; otherwise only the
        /// flag and the delegate take effect.
        /// </summary>
        private void Execute_renameNodeCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Action<UEDVDMenuTreeItemData> renameNodeAction = this.ActionOnRenameNodeItemDelegate;
            if (null != renameNodeAction)
            {
                UEDVDMenuTreeItemData itemData = e.Parameter as UEDVDMenuTreeItemData;
                if (null != itemData)
                {
                    itemData.EditNodeTitleMode = true;
                    renameNodeAction(e.Parameter as UEDVDMenuTreeItemData);
                    //when use right menu,we should begin to get focus of this.
                    //pay attention of this, why it can use TreeViewItem instead use the i-node's TreeViewItem?
                    if (null != itemData)
                    {
                        Func<DependencyObject, TreeViewItem> VisualUpwardSearch = delegate (DependencyObject source)
                        {
                            do
                            {
                                if (source is TreeViewItem)
                                    return source as TreeViewItem;

                                source = VisualTreeHelper.GetParent(source);
                            } while (source != null);

                            return null;
                        };
                        TreeViewItem treeViewItem = VisualUpwardSearch(e.OriginalSource as DependencyObject);

                        if (null != treeViewItem)
                        {
                            ContentPresenter test = treeViewItem.Template.FindName("contentPresenter", treeViewItem) as ContentPresenter;
                            if (null != test)
                            {
                                TextBox titleTB = test.ContentTemplate.FindName("titleTextBox", test) as TextBox;
                                if (null != titleTB)
                                {
                                    titleTB.Focus();
                                }

                                UIElement treeItemTitleBorder = test.ContentTemplate.FindName("titleBorder", test) as UIElement;
                                if (null != treeItemTitleBorder)
                                {
                                    treeItemTitleBorder.Visibility = System.Windows.Visibility.Collapsed;
                                }
                            }
                        }
                    }
                }
            }
        }

        #region - operationButonCommand -
        //IAV1-1079-执行操作按钮的命令
        private void CanExecute_operationButonCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Both branches enable the command, so it is enabled for any tree-item parameter and
            // disabled only when the parameter is not one.
            e.CanExecute = false;
            UEDVDMenuTreeItemData itemData = e.Parameter as UEDVDMenuTreeItemData;

            if (null != itemData)
            {
                if (itemData.DSMenuNodeType == UEDVDMenuTreeNodeType.IntroNode)
                {
                    e.CanExecute = true;                    
                }
                else
                {
                    e.CanExecute = true;
                }
            }
        }
        /// <summary>
        /// Acts only when invoked from a Button: the button's node leaves rename mode, and the
        /// ContextMenu resource "operationKey" opens placed against that button.
        /// </summary>
        private void Execute_operationButonCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.OriginalSource is System.Windows.Controls.Button)
            {
                UEDVDMenuTreeItemData itemData = (e.OriginalSource as System.Windows.Controls.Button).DataContext as UEDVDMenuTreeItemData;

                if (null != itemData && itemData.EditNodeTitleMode)
                {
                    itemData.EditNodeTitleMode = false;
                }

                ContextMenu menu = this.FindResource("operationKey") as ContextMenu;
                if (null != menu)
                {
                    menu.PlacementTarget = e.OriginalSource as System.Windows.Controls.Button;
                    menu.IsOpen = true;
                }
            }
        }
        #endregion

        #region - editChapterCommand -
        //Edit Chapter直接弹出Popup编辑界面
        private void CanExecute_editChapterCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Forwards to ActionOnEditNodeItemDelegate with ChapterMenuNode as the node type.
        /// </summary>
        private void Execute_editChapterCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Action<UEDVDMenuTreeItemData, UEDVDMenuTreeNodeType> editChapterAction = this.ActionOnEditNodeItemDelegate;
            if (null != editChapterAction)
            {
                editChapterAction(e.Parameter as UEDVDMenuTreeItemData, UEDVDMenuTreeNodeType.ChapterMenuNode);
            }            
        }

        public Action<UEDVDMenuTreeItemData, UEDVDMenuTreeNodeType> ActionOnEditNodeItemDelegate;
        #endregion

        //TFS518027
        //DE22920 Enter key is not stop the current TreeNode is in Edit mode, and other key doesn't work
        #region - enterKeyCommand -
        private void CanExecute_enterKeyCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Pushes the text box's current text into its bound source right away; with TextBox.Text's
        /// default LostFocus trigger the edit would otherwise reach the data only when focus
        /// leaves. It does not clear EditNodeTitleMode.
        /// </summary>
        private void Execute_enterKeyCommand(object sender, ExecutedRoutedEventArgs e)
        {
            TextBox textBox = e.OriginalSource as TextBox;

            if (null != textBox)
            {
                DependencyProperty dependencyProperty = System.Windows.Controls.TextBox.TextProperty;
                BindingExpression bindingExpression = BindingOperations.GetBindingExpression(textBox, dependencyProperty);

                if (bindingExpression != null)
                {
                    bindingExpression.UpdateSource();
                }

            }
        }

        #endregion

        #region - escKeyCommand -
        private void CanExecute_EscKeyCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Esc discards the typed title by reloading the text from the bound source, then leaves
        /// rename mode; the reload comes first, so the old title is back before the edit state
        /// ends.
        /// </summary>
        private void Execute_EscKeyCommand(object sender, ExecutedRoutedEventArgs e)
        {
            TextBox textBox = e.OriginalSource as TextBox;

            if (null != textBox)
            {
                DependencyProperty dependencyProperty = System.Windows.Controls.TextBox.TextProperty;
                BindingExpression bindingExpression = BindingOperations.GetBindingExpression(textBox, dependencyProperty);

                if (bindingExpression != null)
                {
                    UEDVDMenuTreeItemData itemData = textBox.DataContext as UEDVDMenuTreeItemData;

                    bindingExpression.UpdateTarget();

                    itemData.EditNodeTitleMode = false;

                }

            }
        }
        #endregion - escKeyCommand

        #region - F2Key - TFS COM518008
        private void CanExecute_F2KeyCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Acts only when the TreeView itself is the original source. It puts the selected node
        /// into rename mode unless the node is already editing or is the root or intro node.
        /// </summary>
        private void Execute_F2KeyCommand(object sender, ExecutedRoutedEventArgs e)
        {
            TreeView treeView = e.OriginalSource as TreeView;

            if (null != treeView)
            {
                if (null != treeView.SelectedItem)
                {
                    UEDVDMenuTreeItemData itemData = treeView.SelectedItem as UEDVDMenuTreeItemData;
                    if (null != itemData)
                    {
                        if (!itemData.EditNodeTitleMode)
                        {
                            if (itemData.DSMenuNodeType != UEDVDMenuTreeNodeType.RootNode
                                && itemData.DSMenuNodeType != UEDVDMenuTreeNodeType.IntroNode)
                            {
                                itemData.EditNodeTitleMode = true;
                            }
                        }
                    }
                }
            }
        }

        #endregion - F2Key

        #endregion
    }
}
