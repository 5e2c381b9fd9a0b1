/*
 * Code-behind for a media picker that creates its own MediaSelectionControlViewModel as
 * DataContext and relays media browser events to it. A single newly selected file becomes the view
 * model's selected path, which the preview command checks before it can run, and double-clicking a
 * video previews it directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyrofen.MyDVDApp.Properties;
using Cyrofen.MyDVDApp.Utility;
using Cyrofen.MyDVDApp.ViewModels;
using Cyrofen.MyDVDApp.Interfaces;

namespace Cyrofen.MyDVDApp.UserControls
{
    public partial class MediaSelectionControlView
    {
        private MediaSelectionControlViewModel _VM;

        public MediaSelectionControlView()
        {
            // The view model is created before InitializeComponent so that XAML bindings resolve
            // against it.
            DataContext = _VM = new MediaSelectionControlViewModel(Application.Current as IApplicationController);

            InitializeComponent();

            MediaBrowser.SelectedMediaFileChanged += OnSelectedMediaChanged;
            
            MediaBrowser.UEMediaFileItemDoubleClicked += MediaBrowser_UEMediaFileItemDoubleClicked;
        }

        private void MediaBrowser_UEMediaFileItemDoubleClicked(UEMediaExp.UEFileItem obj)
        {
            if(obj !=null)
            {
                if(obj.fileItemType == UEMediaExp.UEShowMediaFileType.Video)
                {
                    _VM.PreviewMedia(obj.fullFileName);
                }
            }
        }

        private void OnSelectedMediaChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection that adds several files at once leaves the stored path unchanged.
            if (e.AddedItems != null && e.AddedItems.Count == 1)
            {
                UEMediaExp.UEFileItem addedFile = (UEMediaExp.UEFileItem)e.AddedItems[0];
                _VM.SelectedMediaFile = addedFile.fullFileName;
                var selectedFiles = MediaBrowser.UEGetSelectedMediaFiles();
            }
        }

        void CanExecute_PreviewVideoCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;

            // Enabled only for a non-empty path that UtilityFunction.isVideoFile accepts.
            if (!string.IsNullOrEmpty(_VM.SelectedMediaFile) && UtilityFunction.isVideoFile(_VM.SelectedMediaFile))
            {
                e.CanExecute = true;
            }
        }

        void Execute_PreviewVideoCommand(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.PreviewMediaCommand.Execute(null);
        }
    }
}
