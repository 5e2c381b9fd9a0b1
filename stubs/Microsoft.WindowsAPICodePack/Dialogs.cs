/*
 * Stand-in for the Windows API Code Pack dialogs (Microsoft.WindowsAPICodePack.Dialogs), which its
 * maker never published as a package: the common open dialog, shown through WPF's own folder and
 * file dialogs. Only the members that the program calls are here.
 */
using System.Windows;
using Microsoft.Win32;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None,
        Ok,
        Cancel
    }

    public class CommonOpenFileDialog
    {
        public bool IsFolderPicker { get; set; }
        public bool Multiselect { get; set; }
        public string InitialDirectory { get; set; }
        public string Title { get; set; }

        /// <summary>
        /// The folder or file chosen.
        /// </summary>
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog(Window ownerWindow)
        {
            bool? result;
            if (IsFolderPicker)
            {
                OpenFolderDialog dlg = new OpenFolderDialog { Multiselect = Multiselect, InitialDirectory = InitialDirectory, Title = Title };
                result = dlg.ShowDialog(ownerWindow);
                FileName = dlg.FolderName;
            }
            else
            {
                OpenFileDialog dlg = new OpenFileDialog { Multiselect = Multiselect, InitialDirectory = InitialDirectory, Title = Title };
                result = dlg.ShowDialog(ownerWindow);
                FileName = dlg.FileName;
            }
            return result == true ? CommonFileDialogResult.Ok : CommonFileDialogResult.Cancel;
        }
    }
}
