using System.Windows;
using cidianreader.Helpers;

namespace cidianreader.Views
{
    /// <summary>
    /// About dialog with the build string and the build date.
    /// </summary>
    public partial class AboutView : Window
    {
        public AboutView()
        {
            InitializeComponent();
            BuildDateText.Text = string.Format("Built {0:d}", AssemblyVersion.GetBuildDate());
        }
    }
}
