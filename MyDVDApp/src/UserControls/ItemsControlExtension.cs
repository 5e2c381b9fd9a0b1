/*
 * Extension methods that map a point on an ItemsControl to the item container under it and then to
 * its data item. GetContainerAtPoint hit-tests and walks up the visual tree, and GetObjectAtPoint
 * asks the ItemContainerGenerator for the item behind that container.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace Cyrofen.MyDVDApp.UserControls
{
    public static class itemsControlExtension
    {
        public static object GetObjectAtPoint<ItemContainer>(this ItemsControl control, Point p)
            where ItemContainer : DependencyObject
        {
            ItemContainer container = control.GetContainerAtPoint<ItemContainer>(p);
            if (container == null)
                return null;

            return control.ItemContainerGenerator.ItemFromContainer(container);
        }

        public static ItemContainer GetContainerAtPoint<ItemContainer>(this ItemsControl control, Point p)
            where ItemContainer : DependencyObject
        {
            // The point is taken relative to the control; a miss returns null.
            var result = VisualTreeHelper.HitTest(control, p);
            if (result == null)
                return null;

            DependencyObject obj = result.VisualHit;
            // The walk stops at the first match, which may be the hit element itself, or at the
            // visual root; if nothing matches, the as-cast below yields null.
            while (VisualTreeHelper.GetParent(obj) != null && !(obj is ItemContainer))
            {
                obj = VisualTreeHelper.GetParent(obj);
            }
            return obj as ItemContainer;
        }
    }
}
