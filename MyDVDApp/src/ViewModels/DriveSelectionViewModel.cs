/*
 * Holds the drive list a view shows and the index of the chosen entry as plain auto-properties,
 * which raise no change notifications.
 */
using Cyrofen.MyDVDApp.Interfaces;
using System.Windows.Controls;
using System.Collections.ObjectModel;

namespace Cyrofen.MyDVDApp.ViewModels
{
   public  class DriveSelectionViewModel : ViewModelBase
    {
       public ObservableCollection<string> DriveStrings { get; set; }

       public int SelectedDriveIdx { get; set; }

       public DriveSelectionViewModel(IApplicationController appController)
           : base(appController)
       { 
       
       }
    }
}
