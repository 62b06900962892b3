using System.Windows.Controls;

namespace WinUI.Views.Special
{
    public partial class LeikoView : UserControl
    {
        public LeikoView()
        {
            InitializeComponent();
        }
    }
}
