/*
 * Lets the user start a new project (type, name and folder) or open an existing one. A new
 * project's name and folder are held by SubWndVM, which the window makes when none is given; an
 * opened project's file is left in OpenProjectFromProjectFileName. Both close with DialogResult
 * true. While HideCloseButton is set the window closes only that way. Blu-ray is offered only when
 * the configuration file allows it and its licence gate passes; a created project's folder is kept
 * as the default folder of the next new project.
 */
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Cyrofen.MyDVDApp.Interfaces;
using Cyrofen.MyDVDApp.Models.DVDProject;
using Cyrofen.MyDVDApp.Utility;
using Cyrofen.MyDVDApp.ViewModels;

namespace Cyrofen.MyDVDApp.Views
{
    /// <summary>
    /// Interaction logic for StartUpWindow.xaml
    /// </summary>
    public partial class StartUpWindow : Window
    {
        private readonly StartUpWindowViewModel _VM;

        public StartUpWindow(StartUpWindowViewModel vm)
        {
            if (vm.SubWndVM == null)
            {
                vm.SubWndVM = new ProjectNameWindowViewModel(Application.Current as IApplicationController);
            }
            vm.BDProjectEnabled = vm.BDProjectEnabled && UtilityFunction.BDProjectEnabled();
            if (!vm.BDProjectEnabled && vm.MyDVDProjectType == MyDVDProjectType.BlurayProject)
                vm.MyDVDProjectType = MyDVDProjectType.DVDProject;
            DataContext = _VM = vm;
            InitializeComponent();

            foreach (RadioButton typeButton in new RadioButton[] { dvdType, avchdType, bdType })
            {
                typeButton.IsChecked = (MyDVDProjectType)typeButton.Tag == vm.MyDVDProjectType;
            }
        }

        private void OnProjectTypeChecked(object sender, RoutedEventArgs e)
        {
            _VM.MyDVDProjectType = (MyDVDProjectType)((FrameworkElement)sender).Tag;
        }

        private void OnBrowse(object sender, RoutedEventArgs e)
        {
            _VM.SubWndVM.SelectProjectSaveToFolder(this);
        }

        private void OnCreate(object sender, RoutedEventArgs e)
        {
            ProjectNameWindowViewModel nameVM = _VM.SubWndVM;
            string message = null;
            if (string.IsNullOrWhiteSpace(nameVM.NewProjectFileOfName) || string.IsNullOrWhiteSpace(nameVM.NewProjectFileOfPath))
                message = "Starup_FileOrPath_Empty";
            else if (nameVM.NewProjectFileOfName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                message = "Startup_Invalid_FileName";
            else if (nameVM.IsNewProjectFileExisted())
                message = "Startup_NewProjectFile_Existed_Message";

            if (message != null)
            {
                MessageBox.Show(this, _VM.GetStringResourceFromApplicationController(message), _VM.GetStringResourceFromApplicationController("AppTitle"));
                return;
            }
            (Application.Current as IApplicationController).PutSetting("DefaultSavedProjectFolder4NewProject", nameVM.NewProjectFileOfPath);
            _VM.OpenProjectFromProjectFileName = string.Empty;
            DialogResult = true;
        }

        private void OnOpenRecent(object sender, RoutedEventArgs e)
        {
            _VM.OpenLastProject();
            DialogResult = true;
        }

        private void OnOpenExisting(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = _VM.GetProjectFileNameFromOpenfileDialog();
            if (dlg.ShowDialog(this) == true)
            {
                _VM.OpenProjectFromProjectFileName = dlg.FileName;
                DialogResult = true;
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (_VM.HideCloseButton && DialogResult != true)
                e.Cancel = true;
        }
    }
}
