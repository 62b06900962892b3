using System.Windows.Controls;

namespace WinUI.Views.Main
{
    public partial class MarTestView : UserControl
    {
        public MarTestView()
        {
            InitializeComponent();
        }
    }
}
