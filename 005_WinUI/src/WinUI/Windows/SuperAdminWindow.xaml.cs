/*
 * Super-admin dialog that, once loaded, binds its extracts table to a new ExtractViewModel.
 */
using System.Windows;
using WinUI.ViewModel.Administration;

namespace WinUI.Windows
{
    public partial class SuperAdminWindow
    {
        public SuperAdminWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            TableExtracts.DataContext = new ExtractViewModel();
        }
    }
}
