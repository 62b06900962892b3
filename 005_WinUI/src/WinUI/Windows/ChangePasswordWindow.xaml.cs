using System.Windows;
using WinUI.Utils;

namespace WinUI.Windows
{
    public partial class ChangePasswordWindow
    {
        #region Constructors and Destructors

        public ChangePasswordWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public string Password { get; private set; }

        #endregion

        #region Methods

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(PasswordNew.Password))
            {
                PopupMessageManager.Warning("Пароль не может быть пустым");
                return;
            }
            if (PasswordNew.Password != PasswordRepeat.Password)
            {
                PopupMessageManager.Warning("Пароли не совпадают");
                return;
            }

            Password = PasswordNew.Password;
            DialogResult = true;
        }

        #endregion
    }
}
