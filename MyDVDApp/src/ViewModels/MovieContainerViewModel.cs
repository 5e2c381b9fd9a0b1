/*
 * Holds the display state of one title slot: its ID, label, thumbnail and whether the placeholder
 * shows. Assigning TitleObject fills the slot and Reset empties it, with NotUsed driving the
 * placeholder's opacity.
 */
using Cyrofen.MyDVDApp.Models;
using Cyrofen.MyDVDApp.Models.DVDProject;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cyrofen.MyDVDApp.ViewModels
{
    public class MovieContainerViewModel : ViewModelBase
    {
        bool _NotUsed = true;
        ImageSource _MovieThumbnail;
        double _MovieThumbOpacity = 1;
        double _PlaceHolderOpacity;
        string _TitleDisplayName;

        public MovieContainerViewModel(Interfaces.IApplicationController appController)
            : base(appController)
        {
            // Starts fully visible to match NotUsed starting as true.
            this._PlaceHolderOpacity = 1;
        }

        public IUEDVDTitle TitleObject
        {
            set
            {
                // This property is write-only. A null title clears only the thumbnail and leaves
                // the previous ID and label in place.
                if (value != null)
                {
                    this.TitleID = value.ID;
                    this.TitleDisplayName = value.Label;
                }
                this.MovieThumbnail = value != null ? DVDProjectManager.Inst.GetImageSourceByPath(value.Source) : null; 
            }
        }



        public ImageSource MovieThumbnail
        {
            get
            {
                // With no thumbnail set, each read builds a new placeholder bitmap from the
                // application's assets.
                if (this._MovieThumbnail == null)
                    return new BitmapImage(new Uri("/MyDVDApp;Component/Assets/ThemePlaceHolder.png", UriKind.Relative));
                return _MovieThumbnail;
            }
            set
            {
                _MovieThumbnail = value;
                OnPropertyChanged("MovieThumbnail");
            }
        }

        public bool NotUsed
        {
            get
            {
                return _NotUsed;
            }
            set
            {
                _NotUsed = value;
                OnPropertyChanged("NotUsed");
                // Shows the placeholder fully while the slot is unused and hides it once the slot
                // holds a title.
                this.PlaceHolderOpacity = value ? 1 : 0;
            }
        }

        public double PlaceHolderOpacity
        {
            get
            {
                return _PlaceHolderOpacity;
            }
            set
            {
                _PlaceHolderOpacity = value;
                OnPropertyChanged("PlaceHolderOpacity");
            }
        }

        public double MovieThumbOpacity
        {
            get
            {
                return _MovieThumbOpacity;
            }
            set
            {
                _MovieThumbOpacity = value;
                OnPropertyChanged("MovieThumbOpacity");
            }
        }

        /// <summary>
        /// A plain property with no change notification, unlike the others in this class.
        /// </summary>
        public int TitleID { get; set; }

        public String TitleDisplayName
        {
            get
            {
                return _TitleDisplayName;
            }
            set
            {
                SetProperty(ref _TitleDisplayName, value, "TitleDisplayName");
            }
        }

        /// <summary>
        /// Returns the slot to its empty state; clearing the thumbnail makes its getter fall back
        /// to the placeholder image.
        /// </summary>
        public void Reset()
        { 
            this.TitleDisplayName = String.Empty;
            this.TitleID = 0;
            this.NotUsed = true;
            this.MovieThumbnail = null;
        }
    }
}
