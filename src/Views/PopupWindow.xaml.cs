using System.Windows;
using System.Windows.Input;
using cidianreader.ViewModels;

namespace cidianreader.Views
{
    /// <summary>
    /// The popup shown at the cursor with the segments of the text under it.
    /// </summary>
    public partial class PopupWindow : Window
    {
        public PopupWindow()
        {
            InitializeComponent();
        }

        private void Window_MouseEnter(object sender, MouseEventArgs e)
        {
            ((PopupWindowVM)this.DataContext).MouseOverWindow();
        }
    }
}
