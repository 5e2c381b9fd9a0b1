using System;
using System.Linq;
using System.IO;
using Cyrofen.MyDVDApp.Utility;
using Cyrofen.MyDVDApp.Interfaces;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Windows;

namespace Cyrofen.MyDVDApp.ViewModels
{
    /// <summary>
    /// A ViewModel class to bind the view data within ProjectNameWindow. 
    /// </summary>
    public class ProjectNameWindowViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// The default saving path of the project file. eg. My Document folder.
        /// </summary>
        private string _NewProjectFileOfPath;

        /// <summary>
        /// Default file name of project file for a new project wizard.
        /// </summary>
        private string _NewProjectFileOfName;
        #endregion

        #region Constructors

        /// <summary>
        /// The default constructor.
        /// </summary>
        public ProjectNameWindowViewModel(IApplicationController appController)
            : base(appController)
        {
            string savedFolder = _AppController.GetSetting("DefaultSavedProjectFolder4NewProject") as string;
            this.NewProjectFileOfPath = !Directory.Exists(savedFolder) ?
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) :
                savedFolder;

            string today = System.DateTime.Now.ToShortDateString().Replace(
                System.Globalization.DateTimeFormatInfo.CurrentInfo.DateSeparator, "_");
            string[] files = Directory.GetFiles(this.NewProjectFileOfPath, today + "*.MyDVD");
            string defaultNewProjFileName = string.Empty;
            int projIndex = files.Length;
            while (true)
            {
                projIndex++;
                string projIndexStr = today + "_" + projIndex.ToString();
                if (string.IsNullOrEmpty(files.FirstOrDefault(str => { return str.IndexOf(projIndexStr) >= 0; })))
                {
                    defaultNewProjFileName = projIndexStr;
                    break;
                }
            }
            this.NewProjectFileOfName = defaultNewProjFileName;
        }
        #endregion

        #region Properties


        /// <summary>
        /// Get or set the default saving path of the project file.
        /// </summary>
        public string NewProjectFileOfPath 
        { 
            get
            {
                return _NewProjectFileOfPath;
            } 
            set
            {
                SetProperty<string>(ref _NewProjectFileOfPath, value, "NewProjectFileOfPath");
            }
        }

        /// <summary>
        /// Get or set the default file name of project file for a new project wizard.
        /// </summary>
        public string NewProjectFileOfName 
        {
            get
            {
                return _NewProjectFileOfName;
            }
            set
            {
                SetProperty<string>(ref _NewProjectFileOfName, value, "NewProjectFileOfName");
            }
        }

        /// <summary>
        /// Get new project file full name of path and name.
        /// Such as C:\Users\...\Documents\Projects\2014_8_28_1.mydvd
        /// </summary>
        public string NewProjectFileFullName
        {
            get
            {
                string fileTypevalue = this.NewProjectFileOfName.EndsWith(".MyDVD", StringComparison.OrdinalIgnoreCase) ?
                    this.NewProjectFileOfName : this.NewProjectFileOfName + ".MyDVD";
                return Path.Combine(this.NewProjectFileOfPath, fileTypevalue);
            }
        }
        
        #endregion

        #region Public Methods
        /// <summary>
        /// Select project save to folder and also update the NewProjectFileOfPath property.
        /// </summary>
        public string SelectProjectSaveToFolder(Window ownerWnd)
        {
            string fullFileName = this.NewProjectFileOfPath;
            CommonOpenFileDialog dlg = new CommonOpenFileDialog();
            dlg.IsFolderPicker = true;
            dlg.Multiselect = false;
            dlg.InitialDirectory = this.NewProjectFileOfPath;
            dlg.Title = _AppController.GetStringResource("AppTitle");

            if (dlg.ShowDialog(ownerWnd) == CommonFileDialogResult.Ok)
            {
                this.NewProjectFileOfPath = dlg.FileName;
                fullFileName = this.NewProjectFileOfPath;
            }
            return fullFileName;
        }

        /// <summary>
        /// Check new file existed or not.
        /// </summary>
        public bool IsNewProjectFileExisted()
        {
            return File.Exists(this.NewProjectFileFullName);
        }

        #endregion
    }
}
