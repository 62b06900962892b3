using System.Windows.Controls;

namespace WinUI.Views.Additional
{
    public partial class DnkView : UserControl
    {
        public DnkView()
        {
            InitializeComponent();
        }
    }
}
