using System;
using System.Linq;
using System.Windows;
using Nelibur.ObjectMapper;
using WinUI.Communication;
using WinUI.Models.EntityData;
using WinUI.Properties;
using WinUI.Utils;

namespace WinUI.Windows
{
    public partial class LoginWindow
    {
        #region Constructors and Destructors

        public LoginWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        private void BtnConnect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LoadAffiliates();
            }
            catch (Exception exception)
            {
                PopupMessageManager.Warning($"Не удалось подключиться к серверу: {exception.Message}");
            }
        }

        private void BtnLogin_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!(ComboAffiliates.SelectedItem is AffiliateModel affiliate))
                {
                    LoadAffiliates();
                    PopupMessageManager.Warning("Выберите филиал");
                    return;
                }

                ConnectToServer();
                var result = ServerConnector.LoginUser(TextLogin.Text, PasswordUser.Password);
                if (!result.IsAuthenticated)
                {
                    PopupMessageManager.Warning("Неверный логин или пароль");
                    return;
                }

                App.CurrentUser = TinyMapper.Map<UserModel>(result.User);
                App.CurrentAffiliateId = affiliate.Id;

                Settings.Default.LastServerAddress = TextServerAddress.Text.Trim();
                Settings.Default.LastAffiliateId = affiliate.Id;
                Settings.Default.LastAffiliateName = affiliate.Name;
                Settings.Default.Save();

                new MainWindow().Show();
                Close();
            }
            catch (Exception exception)
            {
                PopupMessageManager.Warning($"Не удалось подключиться к серверу: {exception.Message}");
            }
        }

        private void ConnectToServer()
        {
            App.ServerUrl = ConnectionPresets.NormalizeServerAddress(TextServerAddress.Text);
            ServerConnector.ResetClient();
        }

        private void LoadAffiliates()
        {
            ConnectToServer();
            var chosenId = (ComboAffiliates.SelectedItem as AffiliateModel)?.Id;
            var affiliates = ServerConnector.GetAllAffiliates();
            ComboAffiliates.ItemsSource = affiliates;
            ComboAffiliates.SelectedItem = affiliates.FirstOrDefault(x => x.Id == chosenId);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            TextServerAddress.Text = Settings.Default.LastServerAddress;

            var preset = ConnectionPresets.IsFenvaNorDomain()
                ? new AffiliateModel { Id = ConnectionPresets.FenvaNorAffiliateId, Name = ConnectionPresets.FenvaNorAffiliateName }
                : new AffiliateModel { Id = Settings.Default.LastAffiliateId, Name = Settings.Default.LastAffiliateName };
            if (preset.Id != Guid.Empty)
            {
                ComboAffiliates.ItemsSource = new[] { preset };
                ComboAffiliates.SelectedItem = preset;
            }

            TextLogin.Focus();
        }

        #endregion
    }
}
