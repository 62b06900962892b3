using System.Collections.Generic;
using WinUI.Communication;
using WinUI.Models.EntityData;

namespace WinUI.ViewModel.Administration
{
    public sealed class EditDoctorsViewModel : EditModelViewModelBase<DoctorModel>
    {
        protected override IEnumerable<DoctorModel> GetAllModels => ServerConnector.GetAllDoctors();

        protected override string RemoveEntityQuestionText =>
            "Вы уверены, что хотите удалить выбранного доктора?";

        protected override string SaveModelInfoText => "Информация о докторах успешно обновлена";

        protected override DoctorModel CreateNewDefaultModel() => new DoctorModel();

        protected override void RemoveModel(DoctorModel model)
        {
            ServerConnector.RemoveDoctor(model.Id);
        }

        protected override void UpdateModel(List<DoctorModel> models)
        {
            ServerConnector.UpdateDoctors(models);
        }
    }
}
