using System.Windows.Controls;

namespace WinUI.Views.Additional
{
    public partial class BioView2 : UserControl
    {
        public BioView2()
        {
            InitializeComponent();
        }
    }
}
