using System;
using System.Windows.Input;
using Dal.Entities.Interfaces;
using Dal.Enums;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Core.Helpers;
using WinUI.Windows;
using WinUI.Models.EntityData;

namespace WinUI.ViewModel.Administration
{
    public sealed class UserViewModel : ViewModelBase, IValidatable, IModelBase
    {
        public UserViewModel()
        {
            ChangePasswordCommand = new RelayCommand(ChangePasswordExecute);
        }

        public Guid AffiliateId { get; set; }

        public ICommand ChangePasswordCommand { get; set; }

        public string FirstName { get; set; }

        public Guid Id { get; set; }

        public string LastName { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        public string Patronymic { get; set; }

        public Role Role { get; set; }

        public bool IsValid() => !string.IsNullOrWhiteSpace(FirstName) &&
                                 !string.IsNullOrWhiteSpace(LastName) &&
                                 !string.IsNullOrWhiteSpace(Patronymic) &&
                                 !string.IsNullOrWhiteSpace(Login) && Login.Length >= 3 &&
                                 !string.IsNullOrWhiteSpace(Password) && Password.Length >= 8;

        private void ChangePasswordExecute()
        {
            var window = new ChangePasswordWindow();
            window.ShowDialog();

            if (!string.IsNullOrWhiteSpace(window.Password))
            {
                Password = EncryptionHelper.EncryptSha512(window.Password);
            }
        }
    }
}
