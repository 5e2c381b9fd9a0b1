/*
 * Shows a list of DVD themes in the ListView themeList and lets the user pick a theme's main-menu
 * or chapter part. It highlights that part, shows its thumbnail, and can play a looping motion
 * preview. Selection arrives three ways: callers use UESetSelectedThemeItem, the UEDefaultTheme
 * dependency property can change, or mouse clicks in the item template reach DockPanel_MouseDown.
 * A click records the chosen kind on the item, refreshes the preview through SetThemeItemInfo and
 * raises UEDVDThemeChanged. Routed commands play or pause the preview from a path that
 * GetMotionPath derives from the item's SelectedChapterOrMenu, and raise ApplyThemeToMenu.
 * Highlighting finds the named borders menuPart, menu_tb and chpt_bt inside each ListViewItem's
 * template, so it only reaches items whose containers have been generated.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Collections;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Cyrofen.MyDVDApp.Utility.General;

namespace Cyrofen.MyDVDApp.UserControls
{
    /// <summary>
    /// Interaction logic for UEMyDVDThemeCtrl.xaml
    /// </summary>
    public partial class UEMyDVDThemeCtrl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Last item passed to SetThemeItemInfo.
        /// </summary>
        private UEDVDThemeItem _CurrentTheme = null;
        private bool _bShouldStopMotion = false;
        /// <summary>
        /// True while the preview counts as playing. Each Play command after the media is loaded
        /// flips it, so calls alternate between pause and resume.
        /// </summary>
        private bool _bPlayingPauseToggle = true;

        /// <summary>
        /// Initialize an UEMyDVDThemeCtrl.
        /// </summary>
        public UEMyDVDThemeCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Selects an item from code. A null item, or the one already selected, is ignored. The
        /// previous item is marked unselected and its borders are cleared before the new selection
        /// is set.
        /// </summary>
        public void UESetSelectedThemeItem(UEDVDThemeItem item)
        {
            if (item != null && this.themeList.SelectedItem != item)
            {
                UEDVDThemeItem oldItem = this.themeList.SelectedItem as UEDVDThemeItem;
                if (oldItem != null)
                {
                    oldItem.IsSelected = false;
                    UnHightItem(oldItem);
                }
                this.themeList.SelectedItem = item;

                if (item != null)
                {
                    // Highlights only the menu_tb border, and only if the item's container already
                    // exists. It does not change the item's SelectedChapterOrMenu, so a later Play
                    // command uses whatever kind the item already holds.
                    HightItem(item);
                    Action<UEDVDThemeItem, ListView> act = (im, ctrl) =>
                    {
                        if (im != null && ctrl != null)
                        {
                            ctrl.ScrollIntoView(im);
                        }
                    };
                    // The scroll is posted to the dispatcher instead of run inline, so it happens
                    // after this call and the selection change it triggers have finished.
                    this.themeList.Dispatcher.BeginInvoke(act, System.Windows.Threading.DispatcherPriority.Normal, new object[] { item, this.themeList }
                        );
                }
            }
        }

        /// <summary>
        /// Marking the request handled stops it bubbling to the enclosing scroll viewer, which
        /// would otherwise scroll to whatever element asked to be brought into view.
        /// </summary>
        private void TreeViewItem_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }

        private void cnt_Main_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        #region ApplyThemeMenuEvent
        /// <summary>
        /// Raised by the two apply commands with applySingle or applyAll and the current selection,
        /// which is null if the selection is not a UEDVDThemeItem.
        /// </summary>
        public event EventHandler<UEDVDThemeApplyThemeArge> ApplyThemeToMenu;
        #endregion

        /// <summary>
        ///theme item changed
        /// </summary>
        public event EventHandler<UEDVDThemeItemSelectionChangedArge> UEDVDThemeChanged;

        #region DependencyProperty
        public UEDVDThemeItem UEDefaultTheme
        {
            get { return (UEDVDThemeItem)GetValue(UEDefaultThemeProperty); }
            set { SetValue(UEDefaultThemeProperty, value); }
        }

        /// <summary>
        /// Defaults to null; every change runs OnUEDefaultThemeChanged.
        /// </summary>
        private static DependencyProperty UEDefaultThemeProperty = DependencyProperty.Register(
            "UEDefaultTheme", typeof(UEDVDThemeItem), typeof(UEMyDVDThemeCtrl), new PropertyMetadata(null, OnUEDefaultThemeChanged));

        /// <summary>
        /// Set default theme
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private static void OnUEDefaultThemeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Takes effect only when the DataContext is an ICollectionView that contains the new
            // value. Otherwise, or when the new value is null, the current selection stays. Unlike
            // UESetSelectedThemeItem it calls neither HightItem nor UnHightItem; the old item's
            // borders are cleared only by themeListView_SelectionChanged.
            UEMyDVDThemeCtrl uec = obj as UEMyDVDThemeCtrl;
            if (uec != null)
            {
                var collectiveView = uec.DataContext as ICollectionView;
                if (collectiveView != null && e.NewValue != null)
                {
                    if (collectiveView.Contains(e.NewValue))
                    {
                        uec.themeList.SelectedItem = e.NewValue;

                        Action<UEDVDThemeItem, ListView> act = (item, ctrl) =>
                        {
                            if (item != null && ctrl != null)
                            {
                                ctrl.ScrollIntoView(item);
                            }
                        };
                        uec.themeList.Dispatcher.BeginInvoke(act, System.Windows.Threading.DispatcherPriority.Normal, new object[] { e.NewValue, uec.themeList }
                        );
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Handle mouse down on chapter background and menu background
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DockPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //get border
            Func<DependencyObject, Border> getBorderFunc = dp =>
            {
                // Walks up the visual tree from the click source to the nearest Border. It gives
                // up with null on reaching the ListViewItem, so only borders inside the item's own
                // template count. The source itself is returned if it is a Border.
                do
                {
                    if (dp is Border)
                    {
                        return (Border)dp;
                    }
                    dp = VisualTreeHelper.GetParent(dp);
                    if (dp is ListViewItem)
                    {
                        dp = null;
                    }
                } while (dp != null);
                return null;
            };

            // Example: a click on text inside the menu_tb border finds menu_tb; a click on an area
            // with no border between it and the ListViewItem finds nothing and the click is
            // ignored.
            Border bd = getBorderFunc(e.Source as UIElement);
            if (bd != null)
            {
                // The sender's TemplatedParent is the ListViewItem only when the sender sits
                // directly in that item's control template. If it does not, repainting is skipped,
                // but the selection logic below still runs.
                ListViewItem lvi = (sender as FrameworkElement).TemplatedParent as ListViewItem;
                if (lvi != null)
                {
                    Border menubd = lvi.Template.FindName("menuPart", lvi) as Border;
                    Border tbbd = lvi.Template.FindName("menu_tb", lvi) as Border;
                    Border chptbd = lvi.Template.FindName("chpt_bt", lvi) as Border;
                    // Clears whichever of the three named borders was not clicked; the clicked
                    // border, named or not, then gets the lightThemeBorderColor brush.
                    if (menubd != null && bd != menubd)
                    {
                        menubd.Background = new SolidColorBrush(Colors.Transparent);
                    }
                    if (tbbd != null && bd != tbbd)
                    {
                        tbbd.Background = new SolidColorBrush(Colors.Transparent);
                    }
                    if (chptbd != null && bd != chptbd)
                    {
                        chptbd.Background = new SolidColorBrush(Colors.Transparent);
                    }
                    if (bd != null)
                    {
                        bd.Background = this.FindResource("lightThemeBorderColor") as SolidColorBrush;
                    }
                }

                if (bd != null)
                {
                    // Only named borders change the selection, so clicks on unnamed borders only
                    // repaint.
                    if (!string.IsNullOrEmpty(bd.Name))
                    {
                        UEDVDThemeItemKind dvdkind = UEDVDThemeItemKind.nonekind;
                        // Maps border names to kinds: themePart to themekind, menu_tb to menukind,
                        // chpt_bt to chapterkind, and any other name, including menuPart, to
                        // nonekind.
                        if (bd.Name == "themePart")
                        {
                            dvdkind = UEDVDThemeItemKind.themekind;
                        }
                        else if (bd.Name == "menu_tb")
                        {
                            dvdkind = UEDVDThemeItemKind.menukind;
                        }
                        else if (bd.Name == "chpt_bt")
                        {
                            dvdkind = UEDVDThemeItemKind.chapterkind;
                        }
                        else
                        {
                            dvdkind = UEDVDThemeItemKind.nonekind;
                        }
                        // The border inherits the theme item bound to the list entry as its
                        // DataContext.
                        UEDVDThemeItem dti = bd.DataContext as UEDVDThemeItem;
                        ArrayList themes = new ArrayList();
                        themes.Add(dti);

                        // The old item is unmarked and unhighlighted only when it differs from the
                        // clicked one, so clicking another part of the same item keeps it
                        // selected.
                        if (themeList.SelectedItem != null)
                        {
                            UEDVDThemeItem oldItem = themeList.SelectedItem as UEDVDThemeItem;
                            if (oldItem != dti)
                            {
                                oldItem.IsSelected = false;
                                UnHightItem(oldItem);
                            }
                        }

                        this.themeList.SelectedItem = dti;
                        // The kind must be stored on the item before the preview refresh and the
                        // event, because GetMotionPath reads it when the Play command is checked
                        // and run.
                        dti.SelectedChapterOrMenu = dvdkind;

                        SetThemeItemInfo(dti, dvdkind);
                        UEDVDThemeChanged?.Invoke(this, new UEDVDThemeItemSelectionChangedArge() { ThemeItem = dti, SelectedThemeItemKind = dvdkind });
                    }
                }
            }
        }

        /// <summary>
        /// Clears all three named borders for each deselected item whose container exists. This
        /// keeps old highlights from lingering whichever path changed the selection.
        /// </summary>
        private void themeListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0)
            {
                foreach (object obj in e.RemovedItems)
                {
                    UEDVDThemeItem item = obj as UEDVDThemeItem;
                    if (item != null)
                    {
                        ListView lvw = sender as ListView;
                        ListViewItem lvwItem = lvw.ItemContainerGenerator.ContainerFromItem(item) as ListViewItem;
                        if (lvwItem != null)
                        {
                            Border menubd = lvwItem.Template.FindName("menuPart", lvwItem) as Border;
                            Border tbbd = lvwItem.Template.FindName("menu_tb", lvwItem) as Border;
                            Border chptbd = lvwItem.Template.FindName("chpt_bt", lvwItem) as Border;
                            if (menubd != null)
                            {
                                menubd.Background = new SolidColorBrush(Colors.Transparent);
                            }
                            if (tbbd != null)
                            {
                                tbbd.Background = new SolidColorBrush(Colors.Transparent);
                            }
                            if (chptbd != null)
                            {
                                chptbd.Background = new SolidColorBrush(Colors.Transparent);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the three named borders of one item; nothing happens if its container has not
        /// been generated.
        /// </summary>
        private void UnHightItem(UEDVDThemeItem item)
        {
            ListView lvw = this.themeList;
            ListViewItem lvwItem = lvw.ItemContainerGenerator.ContainerFromItem(item) as ListViewItem;
            if (lvwItem != null)
            {
                Border menubd = lvwItem.Template.FindName("menuPart", lvwItem) as Border;
                Border tbbd = lvwItem.Template.FindName("menu_tb", lvwItem) as Border;
                Border chptbd = lvwItem.Template.FindName("chpt_bt", lvwItem) as Border;
                if (menubd != null)
                {
                    menubd.Background = new SolidColorBrush(Colors.Transparent);
                }
                if (tbbd != null)
                {
                    tbbd.Background = new SolidColorBrush(Colors.Transparent);
                }
                if (chptbd != null)
                {
                    chptbd.Background = new SolidColorBrush(Colors.Transparent);
                }
            }
        }

        /// <summary>
        /// Resets the three named borders, then paints only menu_tb, so a selection made from code
        /// always shows the main-menu part highlighted.
        /// </summary>
        private void HightItem(UEDVDThemeItem item)
        {
            ListView lvw = this.themeList;
            ListViewItem lvwItem = lvw.ItemContainerGenerator.ContainerFromItem(item) as ListViewItem;
            if (lvwItem != null)
            {
                Border menubd = lvwItem.Template.FindName("menuPart", lvwItem) as Border;
                Border tbbd = lvwItem.Template.FindName("menu_tb", lvwItem) as Border;
                Border chptbd = lvwItem.Template.FindName("chpt_bt", lvwItem) as Border;
                if (menubd != null)
                {
                    menubd.Background = new SolidColorBrush(Colors.Transparent);
                }
                if (tbbd != null)
                {
                    tbbd.Background = new SolidColorBrush(Colors.Transparent);
                }
                if (chptbd != null)
                {
                    chptbd.Background = new SolidColorBrush(Colors.Transparent);
                }
                var rett = tbbd;
                if (rett != null)
                {
                    rett.Background = this.FindResource("lightThemeBorderColor") as SolidColorBrush;
                }
            }
        }
        #region BufferCacerImage

        /// <summary>
        /// Each tooltip setter copies the text onto its button. The getter returns only the last
        /// value set through the property, not a tooltip set elsewhere.
        /// </summary>
        private string _Tooltip_Of_Apply_Theme;
        public string Tooltip_Of_Apply_Theme
        {
            get { return _Tooltip_Of_Apply_Theme; }
            set
            {
                _Tooltip_Of_Apply_Theme = value;
                btApply.ToolTip = value;
            }
        }

        private string _Tooltip_Of_Apply_ThemeToAll;
        public string Tooltip_Of_Apply_ThemeToAll
        {
            get { return _Tooltip_Of_Apply_ThemeToAll; }
            set
            {
                _Tooltip_Of_Apply_ThemeToAll = value;
                btApplyAll.ToolTip = value;
            }
        }

        private string _Tooltip_Of_Dynamic_Theme;
        public string Tooltip_Of_Dynamic_Theme
        {
            get { return _Tooltip_Of_Dynamic_Theme; }
            set
            {
                _Tooltip_Of_Dynamic_Theme = value;
                btDynamic.ToolTip = value;
            }
        }

        /// <summary>
        /// The setter pushes the image into ctlThemeThumbail; no PropertyChanged is raised.
        /// </summary>
        private ImageSource _ThemeThumbNail;
        public ImageSource ThemeThumbNail
        {
            get { return _ThemeThumbNail; }
            set
            {
                _ThemeThumbNail = value;
                this.ctlThemeThumbail.Source = value;
            }
        }
        #endregion
        /// <summary>
        /// Picks the thumbnail by kind: menukind gives MainMenuThumbnail, chapterkind gives
        /// ChapterThumbnail, and themekind or nonekind clear it.
        /// </summary>
        private void SetThemeItemInfo(UEDVDThemeItem item, UEDVDThemeItemKind kind)
        {
            _CurrentTheme = item;
            switch (kind)
            {
                case UEDVDThemeItemKind.menukind: //Main menu
                    ThemeThumbNail = item.MainMenuThumbnail;
                    break;
                case UEDVDThemeItemKind.chapterkind: //chapter menu
                    ThemeThumbNail = item.ChapterThumbnail;
                    break;
                default:
                    ThemeThumbNail = null;
                    break;
            }
            // If a preview is loaded, the thumbnail border fades back in and the media is stopped
            // and unloaded. The next Play command then starts fresh with the new item's path
            // instead of toggling pause. Errors are only written to debug output.
            if (this.ctlThemeMotion.Source != null)
            {
                try
                {
                    this.bdThemeThumb.BeginAnimation(OpacityProperty, CreateOpacityAnimation(0, 1));
                    this.ctlThemeMotion.Stop();
                    this.ctlThemeMotion.Source = null;
                }
                catch (Exception ex)
                {
                    Debug.WriteLine("Media: " + ex.Message);
                }
            }
        }

        #region Playvideo

        /// <summary>
        /// Returns the chapter or menu motion path according to the item's SelectedChapterOrMenu,
        /// and an empty string for a non-item, null, themekind or nonekind.
        /// </summary>
        private string GetMotionPath(object themeItem)
        {
            string motionpath = string.Empty;
            var item = themeItem as UEDVDThemeItem;
            if (item != null)
            {
                if (item.SelectedChapterOrMenu == UEDVDThemeItemKind.chapterkind)
                {
                    motionpath = item.ChapterMotionPath;
                }
                else if (item.SelectedChapterOrMenu == UEDVDThemeItemKind.menukind)
                {
                    motionpath = item.MenuMotionPath;
                }
            }
            return motionpath;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // Copying the handler to a local keeps the null check and the call on the same
            // delegate if the last subscriber detaches in between.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Enabled only when the selected item yields a non-empty motion path. With nothing
        /// selected, CanExecute keeps its default of false.
        /// </summary>
        private void CanExecute_PlayVideoCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            if (themeList.SelectedItem != null)
            {
                e.CanExecute = !string.IsNullOrEmpty(GetMotionPath(themeList.SelectedItem));
            }
        }



        /// <summary>
        /// With no media loaded, loads the path, plays and fades the thumbnail border out.
        /// Afterwards each call toggles. Example: first call plays with the flag true, second sets
        /// it false and pauses if CanPause allows, third sets it true and resumes.
        /// </summary>
        private void Execute_PlayVideoCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (ctlThemeMotion.Source == null)
            {
                {
                    ctlThemeMotion.Source = new Uri(GetMotionPath(themeList.SelectedItem));
                    ctlThemeMotion.Play();
                    _bPlayingPauseToggle = true;
                    this.bdThemeThumb.BeginAnimation(OpacityProperty, CreateOpacityAnimation(1, 0));
                }
            }
            else
            {
                _bPlayingPauseToggle = !_bPlayingPauseToggle;
                if (_bPlayingPauseToggle)
                {
                    ctlThemeMotion.Play();
                }
                else
                {
                    if (ctlThemeMotion.CanPause)
                    {
                        ctlThemeMotion.Pause();
                    }
                }
            }
        }

        /// <summary>
        /// Enabled whenever anything is selected, whether or not it has a motion path.
        /// </summary>
        private void CanExecute_ApplyThemeCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = themeList.SelectedItem != null;
        }



        /// <summary>
        /// Does nothing if no handler is attached.
        /// </summary>
        private void Execute_ApplyThemeCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.ApplyThemeToMenu != null)
            {
                this.ApplyThemeToMenu(this, new UEDVDThemeApplyThemeArge()
                {
                    ApplyKind = UEDVDThemeApplyThemeKind.applySingle,
                    ThemeItem = themeList.SelectedItem as UEDVDThemeItem
                });
            }
        }

        /// <summary>
        /// Same rule as the single-apply command.
        /// </summary>
        private void CanExecute_ApplyThemeToAllCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = themeList.SelectedItem != null;
        }

        /// <summary>
        /// Differs from the single-apply command only in passing applyAll.
        /// </summary>
        private void Execute_ApplyThemeToAllCommand(object sender, ExecutedRoutedEventArgs e)
        {

            if (this.ApplyThemeToMenu != null)
            {
                this.ApplyThemeToMenu(this, new UEDVDThemeApplyThemeArge()
                {
                    ApplyKind = UEDVDThemeApplyThemeKind.applyAll,
                    ThemeItem = themeList.SelectedItem as UEDVDThemeItem
                });
            }
        }

        private void Element_MediaOpened(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stop resets the position to the start, so Play loops the preview from the beginning.
        /// </summary>
        private void Element_MediaEnded(object sender, EventArgs e)
        {
            ctlThemeMotion.Stop();
            ctlThemeMotion.Play();

        }

        /// <summary>
        /// No Duration is set, so the animation runs for the DoubleAnimation default of one second.
        /// </summary>
        private DoubleAnimationBase CreateOpacityAnimation(double from, double to)
        {
            return new DoubleAnimation()
            {
                From = from,
                To = to,
            };
        }
        #endregion
    }
}
