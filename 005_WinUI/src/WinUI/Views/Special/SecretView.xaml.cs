using System.Windows.Controls;

namespace WinUI.Views.Special
{
    public partial class SecretView : UserControl
    {
        public SecretView()
        {
            InitializeComponent();
        }
    }
}
