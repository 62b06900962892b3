using WinUI.Communication;
using WinUI.Models.EntityData;
using System.Collections.Generic;

namespace WinUI.ViewModel.Administration
{
    public sealed class EditDiagnosesViewModel : EditModelViewModelBase<DiagnosisModel>
    {
        protected override IEnumerable<DiagnosisModel> GetAllModels => ServerConnector.GetAllDiagnoses();

        protected override string RemoveEntityQuestionText =>
            "Вы уверены, что хотите удалить выбранный диагноз?";

        protected override string SaveModelInfoText => "Информация о диагнозах успешно обновлена";

        protected override DiagnosisModel CreateNewDefaultModel() => new DiagnosisModel();

        protected override void RemoveModel(DiagnosisModel model)
        {
            ServerConnector.RemoveDiagnosis(model.Id);
        }

        protected override void UpdateModel(List<DiagnosisModel> models)
        {
            ServerConnector.UpdateDiagnoses(models);
        }
    }
}
