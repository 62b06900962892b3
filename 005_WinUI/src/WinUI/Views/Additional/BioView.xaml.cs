using System.Windows.Controls;

namespace WinUI.Views.Additional
{
    public partial class BioView : UserControl
    {
        public BioView()
        {
            InitializeComponent();
        }
    }
}
