using System;
using System.Windows;

namespace cidianreader
{
    /// <summary>
    /// Starts to the tray: the popup is created as the MainWindow and stays hidden until a look-up
    /// shows it. Only the tray menu's Exit ends the program.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            this.MainWindow = new Views.PopupWindow();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // Removes the tray icon
            var vm = this.MainWindow.DataContext as IDisposable;
            if (vm != null)
                vm.Dispose();
            base.OnExit(e);
        }
    }
}
