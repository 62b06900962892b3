/*
 * Unchecks Btn when it loses focus, unless the pointer is over Btn or over the popup at that
 * moment. The four mouse handlers keep two flags current, and the lost-focus handler reads them,
 * so a click inside the popup does not uncheck the button.
 */
using System.Windows.Controls;

namespace WinUI.Controls
{
    /// <summary>
    /// Interaction logic for CustomDropDown.xaml
    /// </summary>
    public partial class CustomDropDown
    {
        /// <summary>
        /// Set on mouse enter and cleared on mouse leave. Both start false, so Btn is unchecked on
        /// focus loss until the pointer has entered either element.
        /// </summary>
        private bool mouseIsOnPopup;
        private bool mouseIsOnButton;

        public CustomDropDown()
        {
            InitializeComponent();
        }

        private void Btn_OnLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!mouseIsOnPopup && !mouseIsOnButton)
            {
                this.Btn.IsChecked = false;
            }
        }

        private void Popup_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            mouseIsOnPopup = true;
        }

        private void Popup_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            mouseIsOnPopup = false;
        }

        private void Btn_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            mouseIsOnButton = true;
        }

        private void Btn_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            mouseIsOnButton = false;
        }
    }
}
