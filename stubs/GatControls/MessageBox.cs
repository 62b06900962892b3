// Stand-in for Gat.Controls' message box (Gat.Controls is not served by NuGet here): MessageBoxView holds its
// view-model under the resource "ViewModel", and MessageBoxViewModel.Show shows a real WPF message box.
using System.Windows.Controls;
using WpfButton = System.Windows.MessageBoxButton;
using WpfImage = System.Windows.MessageBoxImage;
using WpfResult = System.Windows.MessageBoxResult;

namespace Gat.Controls
{
    public enum MessageBoxButton
    {
        Ok,
        YesNo
    }

    public enum MessageBoxImage
    {
        Information,
        Question,
        Warning
    }

    public enum MessageBoxResult
    {
        None,
        Ok,
        Yes,
        No
    }

    public class MessageBoxView : UserControl
    {
        public MessageBoxView()
        {
            Resources["ViewModel"] = new MessageBoxViewModel();
        }
    }

    public class MessageBoxViewModel
    {
        public MessageBoxResult Show(string text, string title, MessageBoxButton button, MessageBoxImage image)
        {
            var result = System.Windows.MessageBox.Show(
                text,
                title,
                button == MessageBoxButton.YesNo ? WpfButton.YesNo : WpfButton.OK,
                image == MessageBoxImage.Question ? WpfImage.Question : image == MessageBoxImage.Warning ? WpfImage.Warning : WpfImage.Information);

            return result == WpfResult.Yes ? MessageBoxResult.Yes : result == WpfResult.No ? MessageBoxResult.No : MessageBoxResult.Ok;
        }
    }
}
