using System.Windows.Controls;

namespace WinUI.Views.Additional
{
    public partial class GistoniView : UserControl
    {
        public GistoniView()
        {
            InitializeComponent();
        }
    }
}
