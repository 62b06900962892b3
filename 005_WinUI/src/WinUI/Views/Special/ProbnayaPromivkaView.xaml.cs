using System.Windows.Controls;

namespace WinUI.Views.Special
{
    public partial class ProbnayaPromivkaView : UserControl
    {
        public ProbnayaPromivkaView()
        {
            InitializeComponent();
        }
    }
}
