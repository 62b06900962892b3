using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Extensions;
using GalaSoft.MvvmLight;
using Dal.Enums;
using WinUI.Communication;
using WinUI.Utils;
using WinUI.ViewModel.Common;
using WinUI.Models.EntityData;

namespace WinUI.ViewModel.Administration
{
    public sealed class EditPriceListViewModel : EditModelViewModelBase<PriceListModel>
    {
        private Guid affiliateId;
        public EditPriceListViewModel()
        {
            AnalysisTypes = Enum.GetValues(typeof(AnalysisType)).Cast<AnalysisType>()
                .Select(x => new ComboBoxDataViewModel<AnalysisType> { Id = x, Name = x.GetDescription() })
                .ToArray();
            Affiliates = ServerConnector.GetAllAffiliates()
                .Select(x => new ComboBoxDataViewModel<Guid> { Id = x.Id, Name = x.Name })
                .ToArray();
            AffiliateId = App.CurrentAffiliateId;
        }

        public IEnumerable<ComboBoxDataViewModel<AnalysisType>> AnalysisTypes { get; set; }

        public IEnumerable<ComboBoxDataViewModel<Guid>> Affiliates { get; set; }

        public Guid AffiliateId
        {
            get => affiliateId;
            set
            {
                affiliateId = value;
                Items = new ObservableCollection<PriceListModel>(GetAllModels);
                RaisePropertyChanged(() => Items);
            }
        }

        protected override IEnumerable<PriceListModel> GetAllModels => ServerConnector
            .GetPriceList().Where(x => x.AffiliateId == AffiliateId);

        protected override string RemoveEntityQuestionText =>
            "Вы уверены, что хотите удалить выбранную позицию прайс-листа?";

        protected override string SaveModelInfoText => "Информация о прайс-листе успешно обновлена";

        protected override PriceListModel CreateNewDefaultModel() =>
            new PriceListModel { AnalysisType = AnalysisType.Spermogramma, Name = "Новая позиция", AffiliateId = AffiliateId };

        protected override void RemoveModel(PriceListModel model)
        {
            ServerConnector.RemovePriceListItem(model.Id);
        }

        protected override void UpdateModel(List<PriceListModel> models)
        {
            ServerConnector.UpdatePriceList(models);
        }

        protected override bool CanAddExecute() => UserRights.IsSuperAdmin  && base.CanAddExecute();

        protected override bool CanRemoveExecute() => UserRights.IsSuperAdmin && base.CanRemoveExecute();
    }
}
