using System.Windows.Controls;

namespace Cyrofen.MyDVDApp.UserControls
{
    /// <summary>
    /// The media browser's list of files; a ListViewDragSourceManager lets its items be dragged.
    /// </summary>
    public class ListViewCtrl : ListView
    {
    }
}
