using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Enums;
using Nelibur.ObjectMapper;
using WinUI.Communication;
using Core.Extensions;
using GalaSoft.MvvmLight;
using WinUI.ViewModel.Common;
using WinUI.Utils;
using WinUI.Windows;
using WinUI.Models.EntityData;

namespace WinUI.ViewModel.Administration
{
    public sealed class EditUsersViewModel : EditModelViewModelBase<UserViewModel>
    {
        public IEnumerable<ComboBoxDataViewModel<Role>> Roles { get; set; }

        public EditUsersViewModel()
        {
            Roles = Enum.GetValues(typeof(Role))
                .Cast<Role>()
                .Where(CheckRights)
                .Select(x => new ComboBoxDataViewModel<Role>
                {
                    Id = x,
                    Name = x.GetDescription()
                })
                .ToArray();
        }

        protected override IEnumerable<UserViewModel> GetAllModels =>
            ServerConnector.GetAllUsers()
                .Where(x => UserRights.IsSuperAdmin || x.Role != Role.SuperAdmin)
                .Select(TinyMapper.Map<UserViewModel>);

        protected override string RemoveEntityQuestionText =>
            "Вы уверены, что хотите удалить выбранного пользователя?";

        protected override string SaveModelInfoText => "Данные о пользователях успешно сохранены";

        protected override bool CanSaveExecute() =>
            Items.Select(x => x.Login).Distinct().Count() == Items.Count && base.CanSaveExecute();

        protected override UserViewModel CreateNewDefaultModel() => new UserViewModel
        {
            AffiliateId = App.CurrentAffiliateId,
            Role = Role.Executor
        };

        protected override void RemoveModel(UserViewModel model)
        {
            ServerConnector.RemoveUser(model.Id);
        }

        protected override void UpdateModel(List<UserViewModel> models)
        {
            var updated = ServerConnector.UpdateUsers(models.ConvertAll(TinyMapper.Map<UserModel>));

            foreach (var update in updated)
            {
                var model = models.First(x => x.Login == update.Login);
                model.Id = update.Id;
            }
        }

        private static bool CheckRights(Role role)
        {
            if (UserRights.IsSuperAdmin)
            {
                return true;
            }

            return role != Role.SuperAdmin;
        }
    }
}
