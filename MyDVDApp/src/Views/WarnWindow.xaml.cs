/*
 * Shows a modal warning with a message and OK/Cancel buttons, and reports the choice through
 * DialogResult. The buttons fire the Open and Close application commands, whose bindings set
 * DialogResult to true or false and then close. Callers set the text with UESetMessageText before
 * calling ShowDialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyrofen.MyDVDApp.Views
{
    /// <summary>
    /// Interaction logic for WarnWindow.xaml
    /// </summary>
    public partial class WarnWindow : Window
    {
        // Render WindowIconImage for this class
        public WarnWindow()
        {
            InitializeComponent();

            // The brand icon replaces the default window icon only when one is supplied.
            if (UECustBrandResource.Instance.WindowIconImageSource != null)
            {
                this.Icon = UECustBrandResource.Instance.WindowIconImageSource;
            }
        }

        private void CanExecute_cancelCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Execute_cancelCommand(object sender, ExecutedRoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void CanExecute_proceedCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Execute_proceedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        public void UESetMessageText(string strText)
        {
            txtMessage.Text = strText;
        }

    }
}
