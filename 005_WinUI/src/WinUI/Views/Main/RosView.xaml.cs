using System.Windows.Controls;

namespace WinUI.Views.Main
{
    public partial class RosView : UserControl
    {
        public RosView()
        {
            InitializeComponent();
        }
    }
}
