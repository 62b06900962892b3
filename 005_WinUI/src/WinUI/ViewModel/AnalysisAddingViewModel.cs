/*
 * Backs the dialog for ordering analyses for one patient, listing today's price-list entries for
 * that patient as choosable items that each hold this instance as parent. ItemSelected and
 * ItemSetFree are the hooks for item changes: they re-raise change notices for the cost text and
 * the CanAdd flag. Once the user confirms, GetChosenAnalyses and ToModel turn the selection and
 * the dialog options into analysis and research models.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using GalaSoft.MvvmLight;
using WinUI.Communication;
using WinUI.Models.EntityData;
using WinUI.Validation;

namespace WinUI.ViewModel
{
    public sealed class AnalysisAddingViewModel : ViewModelBase
    {
        private string sexualAbstinence;
        public ObservableCollection<AnalysisTypeChoosingViewModel> Items { get; set; }
        public bool IsNewCard { get; set; }
        public bool IsAutoPrint { get; set; }
        public bool IsAutoEmail { get; set; }

        public bool CanAdd
        {
            get
            {
                // CanAdd needs at least one selected item and an abstinence text that
                // ValidationHelper.Int reports as Ok.
                var result = ValidationHelper.Int(SexualAbstinence, 0);

                return Items.Any(x => x.Selected) && result.Status == ValidationStatus.Ok;
            }
        }

        public string ChoosingResultText
        {
            get
            {
                // Free items are left out of the sum: selected prices 500 and 300, with the 300
                // one marked free, give "Стоимость: 500". Invariant culture keeps the number
                // format independent of the user's locale.
                var sum = Items.Where(x => x.Selected && !x.IsFree).Sum(x => x.Price);
                return Items.Any(x => x.Selected) ? $"Стоимость: {sum.ToString(CultureInfo.InvariantCulture)}" : "Выберите анализы";
            }
        }

        public string SexualAbstinence
        {
            get => sexualAbstinence;
            set
            {
                sexualAbstinence = value;
                // CanAdd depends on this text, so the setter raises its change notice; no notice
                // is raised for SexualAbstinence itself.
                RaisePropertyChanged(() => CanAdd);
            }
        }

        public AnalysisAddingViewModel(PatientViewModel patient)
        {
            var prices = ServerConnector.GetTodayPriceList(patient.Id);
            Items = new ObservableCollection<AnalysisTypeChoosingViewModel>(prices.Select(AnalysisTypeChoosingViewModel.FromPriceListItemObject).Select(x => x.WithParent(this)));
        }

        public List<AnalysisModel> GetChosenAnalyses()
        {
            return Items.Where(x => x.Selected).Select(x => x.ToAnalysisModel()).ToList();
        }

        public void ItemSelected(AnalysisTypeChoosingViewModel item)
        {
            // Selecting an item disables every other unselected item of the same type, and
            // deselecting re-enables them, so only one entry per type can be picked in the UI.
            foreach (var f in Items.Where(x => x.Type == item.Type && !x.Selected))
            {
                f.Enabled = !item.Selected;
            }
            RaisePropertyChanged(() => ChoosingResultText);
            RaisePropertyChanged(() => CanAdd);
        }

        public void ItemSetFree()
        {
            RaisePropertyChanged(() => ChoosingResultText);
        }

        public ResearchModel ToModel()
        {
            // CreationDate is the local time at the moment of conversion; the journal printout
            // later uses its hour to assign the research to a shift.
            return new ResearchModel
            {
                CreationDate = System.DateTime.Now,
                IsAutoEmail = IsAutoEmail,
                IsAutoPrint = IsAutoPrint,
                IsNewPatientCard = IsNewCard,
                SexualAbstinence = SexualAbstinence,
                UserId = App.CurrentUser.Id,
                AffiliateId = App.CurrentAffiliateId
            };
        }
    }
}
