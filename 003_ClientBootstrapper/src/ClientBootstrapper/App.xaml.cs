/*
 * Starts the updater by handing the command-line arguments to a MainViewModel and showing a main
 * window bound to it.
 */
using System.Windows;

namespace ClientBootstrapper
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            ViewModel.MainViewModel vm = new(e.Args);
            MainWindow window = new()
            {
                DataContext = vm
            };

            window.Show();
        }
    }
}
