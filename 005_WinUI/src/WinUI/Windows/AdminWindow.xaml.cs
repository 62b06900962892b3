using System.Windows;
using WinUI.ViewModel.Administration;

namespace WinUI.Windows
{
    public partial class AdminWindow
    {
        #region Constructors and Destructors

        public AdminWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            TabDoctors.DataContext = new EditDoctorsViewModel();
            TabDiagnoses.DataContext = new EditDiagnosesViewModel();
            TabPriceList.DataContext = new EditPriceListViewModel();
            TabUsers.DataContext = new EditUsersViewModel();
        }

        #endregion
    }
}
