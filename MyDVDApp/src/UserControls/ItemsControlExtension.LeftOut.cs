/*
 * Extension methods that find what lies under a point in an ItemsControl. They hit-test the point,
 * walk up the visual tree to the nearest element of the requested container type, and map that
 * container back to its data item.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace Cyrofen.MyDVDApp.UserControls
{
    public static class itemsControlExtension
    {
        public static object GetObjectAtPoint<ItemContainer>(
            this ItemsControl control, Point p) where ItemContainer : DependencyObject
        {
            var container = GetContainerAtPoint<ItemContainer>(control, p);
            if (container == null) return null;
            return control.ItemContainerGenerator.ItemFromContainer(container);
        }

        public static ItemContainer GetContainerAtPoint<ItemContainer>(
            this ItemsControl control, Point p) where ItemContainer : DependencyObject
        {
            var hitTestResults = VisualTreeHelper.HitTest(control, p);
            // A point that hits nothing returns null.
            if (hitTestResults == null) return default(ItemContainer);

            var obj = hitTestResults.VisualHit;
            // When no ancestor matches, the loop stops at the tree root, and the as cast then
            // returns null.
            while (VisualTreeHelper.GetParent(obj) != null && !(obj is ItemContainer))
            {
                obj = VisualTreeHelper.GetParent(obj);
            }
            return obj as ItemContainer;
        }
    }
}
