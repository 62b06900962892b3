using System.Windows.Controls;

namespace WinUI.Views.Main
{
    public partial class SpermogrammaView2 : UserControl
    {
        public SpermogrammaView2()
        {
            InitializeComponent();
        }
    }
}
