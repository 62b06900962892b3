using System.Windows.Controls;

namespace WinUI.Views.Special
{
    public partial class UretritView : UserControl
    {
        public UretritView()
        {
            InitializeComponent();
        }
    }
}
