/*
 * A text box that takes typed digits only (the chapter interval's minutes and seconds).
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyrofen.MyDVDApp.UserControls
{
    public class NumberTextBox : TextBox
    {
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = !e.Text.All(char.IsDigit);
            base.OnPreviewTextInput(e);
        }
    }
}
