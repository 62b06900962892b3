using System.Windows.Controls;

namespace WinUI.Views.Additional
{
    public partial class AkroView : UserControl
    {
        public AkroView()
        {
            InitializeComponent();
        }
    }
}
