using System.Windows.Controls;

namespace WinUI.Views.Main
{
    public partial class SpermogrammaView : UserControl
    {
        public SpermogrammaView()
        {
            InitializeComponent();
        }
    }
}
