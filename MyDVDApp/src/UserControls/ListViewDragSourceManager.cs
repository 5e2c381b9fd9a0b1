using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyrofen.MyDVDApp.UserControls
{
    /// <summary>
    /// Gives the files that the selected items stand for, to be dragged.
    /// </summary>
    public delegate string[] PrePerformDragOperationHandler(IList selectedItems);

    /// <summary>
    /// Starts dragging the selected items of a list view when the mouse moves off an item with the left button down.
    /// </summary>
    public class ListViewDragSourceManager
    {
        private const string DRAG_DATA_FORMAT = "UEMediaFormat";

        private readonly ListView _listView;
        private Point? _dragStartPoint;

        public event PrePerformDragOperationHandler PrePerformDragOperation;

        /// <summary>
        /// The element that the items are dragged to.
        /// </summary>
        public UIElement DragDropTarget { get; set; }

        public ListViewDragSourceManager(ListView listView)
        {
            _listView = listView;
            _listView.PreviewMouseLeftButtonDown += ListView_PreviewMouseLeftButtonDown;
            _listView.PreviewMouseLeftButtonUp += (sender, e) => _dragStartPoint = null;
            _listView.PreviewMouseMove += ListView_PreviewMouseMove;
        }

        private void ListView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            bool onItem = ItemsControl.ContainerFromElement(_listView, (DependencyObject)e.OriginalSource) is ListViewItem;
            _dragStartPoint = onItem ? e.GetPosition(_listView) : (Point?)null;
        }

        private void ListView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_dragStartPoint == null || e.LeftButton != MouseButtonState.Pressed)
                return;

            Vector moved = e.GetPosition(_listView) - _dragStartPoint.Value;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;
            _dragStartPoint = null;

            PrePerformDragOperationHandler handler = PrePerformDragOperation;
            string[] files = handler != null ? handler(_listView.SelectedItems) : null;
            if (files != null && files.Length > 0)
            {
                DragDrop.DoDragDrop(_listView, new DataObject(DRAG_DATA_FORMAT, new List<string>(files)), DragDropEffects.Copy | DragDropEffects.Move);
            }
        }
    }
}
