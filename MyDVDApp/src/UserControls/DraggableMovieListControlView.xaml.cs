/*
 * Code-behind for a grid of movie slots. The grid fills the visible area with placeholder entries,
 * lets the user reorder titles by dragging, and accepts dropped media files to add or replace
 * titles. The drag handlers read the first data format of the payload: "TitleReorder" marks an
 * internal move of the selected slot, while "UEMediaFormat" or "FileDrop" carries file paths.
 * DragOver and DragLeave only change thumbnail and placeholder opacities as feedback, and Drop
 * performs the move, add or replace through the view model. Resizing recomputes slots per row and
 * in view, pads or trims trailing placeholders, spreads leftover width as margins and decides
 * scrollbar visibility, all through the _VM captured on DataContext change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cyrofen.MyDVDApp.Interfaces;
using Cyrofen.MyDVDApp.Properties;
using Cyrofen.MyDVDApp.ViewModels;

namespace Cyrofen.MyDVDApp.UserControls
{
    /// <summary>
    /// Interaction logic for DraggableMovieListControlView.xaml
    /// </summary>
    public partial class DraggableMovieListControlView
    {

        /// <summary>
        /// Opacity given to a slot hovered as a drop target. UpdateEachItemMargin also uses it as
        /// the factor that splits a gap between the left and right margins.
        /// </summary>
        private const double MOVIE_ITEM_AS_DROP_TARGET = 0.5;
        /// <summary>
        /// Set only when the DataContext is a DraggableMovieListControlViewModel. Every handler
        /// below dereferences it, so it must be set before any drag, resize or key event reaches
        /// them.
        /// </summary>
        private DraggableMovieListControlViewModel _VM;

        public DraggableMovieListControlView()
        {
            // Subscribed before InitializeComponent so that a DataContext assigned while the XAML
            // loads is also captured into _VM.
            this.DataContextChanged += OnDataContextChanged;

            InitializeComponent();
        }

        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is DraggableMovieListControlViewModel)
                _VM = (DraggableMovieListControlViewModel)DataContext;
        }

        /// <summary>
        /// Drop handler for an image element. It restores the image to full opacity, then adds the
        /// dropped paths as titles only when the payload is in UEMediaFormat.
        /// </summary>
        async void OnMovieDropped(object sender, DragEventArgs e)
        {
            var image = sender as Image;
            if (image != null)
                image.Opacity = 1;

            if (e.Data.GetDataPresent("UEMediaFormat", true))
            {
                // Get the filepath list from the data payload
                var files = e.Data.GetData("UEMediaFormat", true) as List<string>;

                await _VM.AddTitles(files);

            }
        }

        /// <summary>
        /// Hit-tests the MovieItems list at a point in its coordinates. Returns the
        /// MovieContainerViewModel bound to the visual that was hit, or null when nothing is hit or
        /// the hit element has another data context.
        /// </summary>
        private MovieContainerViewModel GetItemAtLocation(Point location)
        {

           
            MovieContainerViewModel _item = null;
            HitTestResult result = VisualTreeHelper.HitTest(MovieItems, location);
            if (result != null && result.VisualHit is FrameworkElement)
            {
                var dataContext = (result.VisualHit as FrameworkElement).DataContext;
                if (dataContext is MovieContainerViewModel)
                {
                    _item = dataContext as MovieContainerViewModel;
                }
            }
            return _item;
        }

        /// <summary>
        /// Starts a reorder drag while the left button is held over a slot that holds a title. The
        /// payload is the list's current selection, not necessarily the slot under the pointer,
        /// stored under the "TitleReorder" format that DragOver and Drop recognise.
        /// </summary>
        private void MovieItems_MouseMove_1(object sender, MouseEventArgs e)
        {
            var lv = sender as ListView;
            if (lv != null)
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    Point pos = e.GetPosition(lv);
                    var item = lv.GetObjectAtPoint<ListViewItem>(pos) as MovieContainerViewModel;
                    if (item != null && item.NotUsed == false)
                    {
                        e.Handled = true;

                        if (lv.SelectedItem != null)
                        {
                            IDataObject dragData = new DataObject();

                            dragData.SetData("TitleReorder", lv.SelectedItem);

                            // DoDragDrop runs until the drag ends, so the Drop handler has already
                            // run when it returns.
                            DragDrop.DoDragDrop(lv, dragData, DragDropEffects.Move);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Effects start as None and are only granted back under the conditions below, so dropping
        /// anywhere else is refused.
        /// </summary>
        private void MovieItems_DragOver_1(object sender, DragEventArgs e)
        {
            var curEffect = e.Effects;
            e.Effects = DragDropEffects.None;
            var lv = sender as ListView;
            if (lv != null)
            {
                // Only the first advertised format selects the reorder case. The file case also
                // accepts a payload that lists "FileDrop" at any position.
                string dataFormat = e.Data.GetFormats().FirstOrDefault();
                if (!string.IsNullOrEmpty(dataFormat))
                {
                    Point pos = e.GetPosition(lv);
                    var item = lv.GetObjectAtPoint<ListViewItem>(pos) as MovieContainerViewModel;

                    if (dataFormat == "TitleReorder")
                    {
                        // A reorder is accepted only onto another slot that holds a title.
                        // Hovering the dragged item itself or a placeholder keeps the effect None.
                        if (item!=null && item.NotUsed == false && item != lv.SelectedItem)
                        {
                            // Every thumbnail is reset first so that, as the pointer moves, only
                            // the slot currently under it stays dimmed.
                            foreach (var childObj in MovieItems.ItemContainerGenerator.Items)
                            {
                                var theViewModel = (MovieContainerViewModel)childObj;
                                theViewModel.MovieThumbOpacity = 1;
                            }

                            if (!item.NotUsed)
                                item.MovieThumbOpacity = MOVIE_ITEM_AS_DROP_TARGET;

                            e.Effects = curEffect;

                        }

                        e.Handled = true;
                    }

                    else if (dataFormat == "UEMediaFormat" || System.Linq.Enumerable.FirstOrDefault(e.Data.GetFormats(), str => str == "FileDrop") != null)
                    {
                        // For files, the hovered slot gets its placeholder highlighted when the
                        // view model asks for it. A slot that already holds a title is dimmed and
                        // given Move, since a drop there replaces its title.
                        if (item != null)
                        {
                            if (_VM.ShouldMovieContainerHighlighted(item))
                                item.PlaceHolderOpacity = MOVIE_ITEM_AS_DROP_TARGET;

                            foreach (var childObj in MovieItems.ItemContainerGenerator.Items)
                            {
                                var theViewModel = (MovieContainerViewModel)childObj;
                                theViewModel.MovieThumbOpacity = 1;
                            }

                            if (!item.NotUsed)
                            {
                                e.Effects = DragDropEffects.Move;
                                item.MovieThumbOpacity = MOVIE_ITEM_AS_DROP_TARGET;
                            }

                        }

                        // When no slot granted an effect, such as over a placeholder or empty
                        // space, the source's original effects are restored so files can still be
                        // dropped to add titles.
                        if (e.Effects == DragDropEffects.None)
                        {
                            e.Effects = curEffect;
                        }

                        e.Handled = false;

                    }
                }
            }
            Debug.WriteLine("MovieItems_DragOver_1" + DateTime.Now);
        }

        /// <summary>
        /// Undoes the highlight DragOver put on the slot under the pointer. For a reorder the
        /// thumbnail is restored. For files, a placeholder returns to opacity 1 and the event is
        /// handled, while a used slot has its placeholder hidden (0) and its thumbnail restored.
        /// </summary>
        private void MovieItems_DragLeave_1(object sender, DragEventArgs e)
        {
            var lv = sender as ListView;
            if (lv != null)
            {
                string dataFormat = e.Data.GetFormats().FirstOrDefault();
                if (!string.IsNullOrEmpty(dataFormat))
                {
                    Point pos = e.GetPosition(lv);

                    var item = lv.GetObjectAtPoint<ListViewItem>(pos) as MovieContainerViewModel;

                    if (dataFormat == "TitleReorder")
                    {
                        if (item != null)
                        {
                            if (!item.NotUsed)
                            {
                                item.MovieThumbOpacity = 1;

                            }
                        }
                    }
                    else if (dataFormat == "UEMediaFormat" || System.Linq.Enumerable.FirstOrDefault(e.Data.GetFormats(), str => str == "FileDrop")!=null)
                    {

                        if (item != null)
                        {
                            if (item.NotUsed == true)
                            {
                                item.PlaceHolderOpacity = 1;

                                e.Handled = true;

                            }
                            else
                            {
                                item.PlaceHolderOpacity = 0;
                                item.MovieThumbOpacity = 1;

                            }
                        }
                    }
                }
            }
            Debug.WriteLine("MovieItems_DragLeave_1" + DateTime.Now);
        }

        /// <summary>
        /// Handles the 'Drop' event on the listBox.  This will either remove an
        /// existing item from the list  and move it to a new position, or add a new item 
        /// to the list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void MovieItems_Drop_1(object sender, DragEventArgs e)
        {
            var lv = sender as ListView;
            if (lv != null)
            {
                string dataFormat = e.Data.GetFormats().FirstOrDefault();

                if (!string.IsNullOrEmpty(dataFormat))
                {
                    var item = lv.GetObjectAtPoint<ListViewItem>(e.GetPosition(lv)) as MovieContainerViewModel;

                    if (dataFormat == "TitleReorder")
                    {
                        // For a reorder, the dragged view model and the target slot are located by
                        // index in MovieContainerList, and the source is moved to the target's
                        // index, e.g. source 5 and target 1 call Move(5, 1). Nothing moves if
                        // either one is missing from the list.
                        var data = e.Data.GetData("TitleReorder") as MovieContainerViewModel;
                        if (data != null && item != null)
                        {
                            if (data != item)
                            {
                                var sourceIndex = _VM.MovieContainerList.IndexOf(data);
                                var targetIndex = _VM.MovieContainerList.IndexOf(item);
                                if (sourceIndex >= 0 && targetIndex >= 0)
                                {
                                    _VM.MovieContainerList.Move(sourceIndex, targetIndex);
                                    _VM.IsTitleListChanged = true;
                                    Models.DVDProject.DVDProjectManager.Inst.SetProjectChanged();



                                }

                                item.MovieThumbOpacity = 1;
                                Debug.WriteLine("from {0} to {1}", sourceIndex, targetIndex);
                            }
                        }
                    }
                    else if (dataFormat == "UEMediaFormat" || System.Linq.Enumerable.FirstOrDefault(e.Data.GetFormats(), str => str == "FileDrop")!=null)
                    {
                        // Get the filepath list from the data payload
                        var files = e.Data.GetData("UEMediaFormat") as IList<string>;
                        // Falls back to the standard file-drop list when the payload carries no
                        // UEMediaFormat paths.
                        if (files == null)
                        {
                            files = e.Data.GetData("FileDrop") as IList<string>;
                        }

                        var filelist = new List<string>(files);
                        if (filelist != null)
                        {
                            // Dropping on a placeholder, or outside any slot, appends all paths as
                            // new titles and then re-evaluates the scrollbar. Dropping on a used
                            // slot replaces its title with only the first path and clears its drag
                            // highlight.
                            if (item != null)
                            {
                                if (item.NotUsed == true)
                                {
                                    item.PlaceHolderOpacity = 1;

                                    // Marked before the await, because once the handler yields the
                                    // routed event has finished and a later change to Handled has
                                    // no effect.
                                    e.Handled = true;
                                    await _VM.AddTitles(filelist);

                                    if (EnableMovieItemsScrollbar()) ScrollViewer.SetVerticalScrollBarVisibility(MovieItems, ScrollBarVisibility.Visible); else ScrollViewer.SetVerticalScrollBarVisibility(MovieItems, ScrollBarVisibility.Hidden);
                                }
                                else
                                {
                                    await _VM.ReplaceTitleForItem(item, filelist.First());
                                    item.PlaceHolderOpacity = 0;
                                    item.MovieThumbOpacity = 1;

                                }
                            }
                            else
                            {

                                e.Handled = true;

                                await _VM.AddTitles(filelist);

                                if (EnableMovieItemsScrollbar()) ScrollViewer.SetVerticalScrollBarVisibility(MovieItems, ScrollBarVisibility.Visible); else ScrollViewer.SetVerticalScrollBarVisibility(MovieItems, ScrollBarVisibility.Hidden);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the slot layout whenever the list resizes. It measures from the first
        /// generated container, so it does nothing until one exists with a non-zero width.
        /// </summary>
        private void OnMovieItemsSizeChanged(object sender, SizeChangedEventArgs e)
        {
            var lvItem = MovieItems.ItemContainerGenerator.ContainerFromIndex(0) as ListViewItem;
            if (lvItem == null)
                return;
            if ((int)lvItem.ActualWidth == 0)
                return;

            // Slots per row and rows in view are computed in integer pixels, and a partly visible
            // row counts as a whole row. E.g. a 600-wide list with 100-wide slots gives 6 per row;
            // a height of 204 minus 4 is 200, and 90-high slots give 2 rows with 20 left over, so
            // 3 rows and 18 slots.
            int countInOneLine =  (int)MovieItems.ActualWidth / (int)lvItem.ActualWidth;
            _VM.MovieContainerCountInLine = (uint)countInOneLine;


            int theShowRow = (int)(MovieItems.ActualHeight - 4) / (int)lvItem.ActualHeight + (((int)(MovieItems.ActualHeight - 4) % (int)lvItem.ActualHeight) > 0 ? 1 : 0);  ;
             
            int theShowItemCount = countInOneLine * theShowRow;
           
            if (_VM.MovieContainerList.Count < theShowItemCount)
            {
                for (int i = _VM.MovieContainerList.Count; i < theShowItemCount; ++i)
                    _VM.MovieContainerList.Add(new MovieContainerViewModel(Application.Current as IApplicationController));
            }else
            if ( _VM.MovieContainerList.Count > theShowItemCount)
            {
                // Surplus slots are trimmed from the end, but only placeholders: the scan starts
                // past the last slot in view and skips used slots. If the first placeholder
                // directly follows a used slot, i jumps past the rest of that row to keep the row
                // whole. E.g. 24 slots, 18 shown, 6 per row, slots 0-19 used: the placeholder at
                // 20 gives 6 - 20 % 6 = 4, i goes from 2 to 6, and 6 - 6 removes nothing.
                int nToDelete = _VM.MovieContainerList.Count - theShowItemCount;
                bool foundFirst = false;
                for (int i = 0; i < nToDelete; ++i)
                {
                    if (!_VM.MovieContainerList[i + theShowItemCount].NotUsed)
                        continue;

                    foundFirst = i + theShowItemCount == 0 || _VM.MovieContainerList[i + theShowItemCount - 1].NotUsed;
                    if (!foundFirst && countInOneLine > 0)
                    {
                        var remainder = countInOneLine - (i + theShowItemCount) % countInOneLine;
                        i += remainder;
                        foundFirst = true;
                    }
                    for (int j = 0; j < nToDelete - i; ++j)
                        _VM.MovieContainerList.RemoveAt(_VM.MovieContainerList.Count - 1);
                    break;
                }
            }

            // Leftover width after fitting slots of width plus 2 is shared out as margin. E.g. 600
            // % 102 = 90, divided by 6 slots gives 15 each, split 7.5 left and 7.5 right.
            var gapWidth = (int)MovieItems.ActualWidth % ((int)lvItem.ActualWidth + 2);
            var width = (double)gapWidth / (double)countInOneLine;

            UpdateEachItemMargin(width);


            if (EnableMovieItemsScrollbar())  ScrollViewer.SetVerticalScrollBarVisibility(MovieItems, ScrollBarVisibility.Visible); else ScrollViewer.SetVerticalScrollBarVisibility(MovieItems, ScrollBarVisibility.Hidden);
            

        }

        /// <summary>
        /// A full row counts when its first slot is used, or when that slot is a placeholder right
        /// after a used slot, which keeps one empty row below the last title reachable. A counted
        /// row needs scrolling when slot height times (i + 1) exceeds the list height minus 4. When
        /// the bar is needed, the margins are narrowed to give back the scrollbar width.
        /// </summary>
        private bool EnableMovieItemsScrollbar() 
        {
            var lvItem = MovieItems.ItemContainerGenerator.ContainerFromIndex(0) as ListViewItem;
            
            var countInOneLine = (int)MovieItems.ActualWidth / (int)lvItem.ActualWidth;
            if (countInOneLine == 0)
                return false;
            // Integer division leaves a partial final row out of the check, e.g. 20 slots at 6 per
            // row gives 3 rows.
            int totalRows = _VM.MovieContainerList.Count / countInOneLine;
            bool scrollbarVisable = false;            

                for (int i = 0; i < totalRows; i++)
                {
                    if (!_VM.MovieContainerList[i * countInOneLine].NotUsed)
                    {
                        if ((MovieItems.ActualHeight - 4) < lvItem.ActualHeight * (i + 1))
                        {
                            scrollbarVisable = true;
                        }
                    }
                    else
                    {
                        if (i > 0 && !_VM.MovieContainerList[i * countInOneLine - 1].NotUsed)
                            if ((MovieItems.ActualHeight - 4) < lvItem.ActualHeight * (i + 1))
                                scrollbarVisable = true;
                    }
                }

            if (scrollbarVisable)
            {
                // Total horizontal margin across a row. The scrollbar width is subtracted only
                // when the margins can absorb it, and the rest is divided back per slot.
                double gapWidth = (lvItem.Margin.Left + lvItem.Margin.Right) * countInOneLine;
                if ( gapWidth >= SystemParameters.VerticalScrollBarWidth)
                    gapWidth -= SystemParameters.VerticalScrollBarWidth;
                UpdateEachItemMargin(gapWidth / countInOneLine);
            }

            return scrollbarVisable;
        }

        /// <summary>
        /// Applies the gap to every generated container, half left and half right since the factor
        /// is 0.5. Slots without a generated container are skipped.
        /// </summary>
        private void UpdateEachItemMargin(double gapWidth)
        {
            for (int i = 0; i < _VM.MovieContainerList.Count; ++i)
            {
                var lvItem = MovieItems.ItemContainerGenerator.ContainerFromIndex(i) as ListViewItem;
                if (lvItem != null)
                {
                    lvItem.Margin = new Thickness(gapWidth * MOVIE_ITEM_AS_DROP_TARGET, 0, gapWidth * MOVIE_ITEM_AS_DROP_TARGET, 0);
                }
            }
        }

        /// <summary>
        /// Depth-first search below referenceElement for the first descendant whose runtime type is
        /// exactly T. Derived types don't match, element names play no part, and null is returned
        /// when nothing is found.
        /// </summary>
        private static T GetFrameworkElementByName<T>(FrameworkElement referenceElement) where T : FrameworkElement
        {
            FrameworkElement child = null;
            for (Int32 i = 0; i < VisualTreeHelper.GetChildrenCount(referenceElement); i++)
            {
                child = VisualTreeHelper.GetChild(referenceElement, i) as FrameworkElement;
                System.Diagnostics.Debug.WriteLine(child);
                if (child != null && child.GetType() == typeof(T))
                {
                    break;
                }
                else if (child != null)
                {
                    child = (FrameworkElement)GetFrameworkElementByName<T>(child);
                    if (child != null && child.GetType() == typeof(T))
                    {
                        break;
                    }
                }
            }
            return child as T;
        }

        /// <summary>
        /// On Delete with an item selected, asks for confirmation in a Yes/No box owned by the main
        /// window, using strings from the App resources. The selected title is removed through the
        /// view model only on Yes.
        /// </summary>
        private async void MovieItems_KeyDown_1(object sender, KeyEventArgs e)
        {
            var lv = sender as ListView;
            if (lv != null)
            {
                if (lv.SelectedItem != null)
                {
                    if(e.Key == Key.Delete)
                    {
                        string Remove_Title_Confirm_Label = (System.Windows.Application.Current as App).GetStringResource("Remove_Title_Confirm_Label");
                        string AppTitle = (System.Windows.Application.Current as App).GetStringResource("AppTitle");
                        MessageBoxResult result = MessageBox.Show(System.Windows.Application.Current.MainWindow, Remove_Title_Confirm_Label, AppTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if(result == MessageBoxResult.Yes)
                        {
                            await _VM.DeleteTitleFromTitleList(lv.SelectedItem as  MovieContainerViewModel) ;
                        }
                    }
                }
            }
        }
    }

}
