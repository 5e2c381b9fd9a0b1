/*
 * Backs the media selection panel: it exposes the selected-file count text and the panel
 * background visibility, both set through SetProperty with their names, and a preview command that
 * opens the selected file in a preview dialog.
 */
using System.Windows;
using Cyrofen.MyDVDApp.Commands;
using Cyrofen.MyDVDApp.Interfaces;
using System.Windows.Input;
using System;
using Cyrofen.MyDVDApp.Utility;

namespace Cyrofen.MyDVDApp.ViewModels
{
    public class MediaSelectionControlViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until set; the panel background starts visible from the constructor.
        /// </summary>
        private string _SelectedFileCountString = null;
        private Visibility _ShowInformationPanelBackGround;
        public MediaSelectionControlViewModel(IApplicationController appController)
            : base(appController)
        {
            _ShowInformationPanelBackGround = Visibility.Visible;
        }

        #region iProperties
        /// <summary>
        /// A plain auto-property with no change notification; the preview command reads it when it
        /// runs.
        /// </summary>
        public String SelectedMediaFile { set; get; }
        public string SelectedFileCountString
        {
            get { return _SelectedFileCountString; }
            set { SetProperty<string>(ref this._SelectedFileCountString, value, "SelectedFileCountString"); }
        }
        public Visibility ShowInformationPanelBackGround
        {
            get { return _ShowInformationPanelBackGround; }
            set { SetProperty<Visibility>(ref this._ShowInformationPanelBackGround, value, "ShowInformationPanelBackGround"); }
        }
        #endregion iProperties

        #region Command
        /// <summary>
        /// Created on first read and cached, so every binding gets the same command instance.
        /// </summary>
        private DelegateCommand _PreviewMediaCommand = null;
        public ICommand PreviewMediaCommand
        {
            get
            {
                if (this._PreviewMediaCommand == null)
                {
                    this._PreviewMediaCommand = new DelegateCommand(this.PreviewMedia);
                }
                return this._PreviewMediaCommand;
            }
        }
        #endregion Command

        #region Command Action
        private void PreviewMedia()
        {
            // The command passes no argument, so it previews SelectedMediaFile.
            this.PreviewMedia(this.SelectedMediaFile);
        }
        public void PreviewMedia(string previewFile)
        {
            // Returns silently for a null, empty or missing path; otherwise each call builds a
            // fresh PreviewWindowViewModel and asks the window service for the "PreviewMedia"
            // dialog with it.
            if (string.IsNullOrEmpty(previewFile))
            {
                return;
            }
            if (!System.IO.File.Exists(previewFile))
            {
                return;
            }
            PreviewWindowViewModel previewWndVM = new PreviewWindowViewModel(this._AppController);
            previewWndVM.MediaFile = previewFile;

            this._AppController.WindowService.ShowDialog("PreviewMedia", previewWndVM);
        }

        #endregion Command Action
    }
}
