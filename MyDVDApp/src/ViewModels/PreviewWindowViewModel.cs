using System.Windows;
using System.Windows.Controls;
using Cyrofen.MyDVDApp.Commands;
using Cyrofen.MyDVDApp.Interfaces;

namespace Cyrofen.MyDVDApp.ViewModels
{
    /// <summary>
    /// A ViewModel class to bind the view data within PreviewWindow.
    /// </summary>
    public class PreviewWindowViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// The media file which is to be played.
        /// </summary>
        private string _MediaFile;

        #endregion

        #region Constructors

        /// <summary>
        /// The default constructor.
        /// </summary>
        public PreviewWindowViewModel(IApplicationController appController) : base(appController)
        {          
        }

        #endregion

        #region Properties
        
        /// <summary>
        /// Get or set the media file which is to be played.
        /// </summary>
        public string MediaFile
        {
            get
            {
                return _MediaFile;
            }
            set
            {
                _MediaFile = value;
                base.OnPropertyChanged("MediaFile");
            }
        }

        #endregion
    }
}
