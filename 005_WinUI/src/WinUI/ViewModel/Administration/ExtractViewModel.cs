using Contracts.Requests;
using Contracts.Responses;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using WinUI.Communication;
using Contracts.DataContracts;
using Contracts.DataContracts.EntityData;

namespace WinUI.ViewModel.Administration
{
    public sealed class ExtractItemViewModel
    {
        public string AnalysisName { get; set; }
        public string Cost { get; set; }
        public string Count { get; set; }
        public string FreeCount { get; set; }
        public static ExtractItemViewModel FromExtractItem(ExtractItem item) =>
            new ExtractItemViewModel
            {
                AnalysisName = item.AnalysisName,
                Cost = item.Cost.ToString(),
                Count = item.Count.ToString(),
                FreeCount = item.FreeCount.ToString()
            };
    }

    public sealed class ExtractViewModel : ViewModelBase
    {
    public ExtractViewModel()
    {
        From = DateTime.Now;
        To = DateTime.Now;
        MakeExtractCommand = new RelayCommand(MakeExtractExecute, CanExtractExecute);
        Items = new ObservableCollection<ExtractItemViewModel>();
        Books = ServerConnector.GetExtractBooks();
        AddFirstEmptyItemToBooks();
    }

    public Guid AffiliateId { get; set; }
    public GetExtractBooksResponse Books { get; private set; }
    public Guid DoctorId { get; set; }

    public Guid ExecutorId { get; set; }
    public DateTime From { get; set; }
    public ObservableCollection<ExtractItemViewModel> Items { get; set; }
    public ICommand MakeExtractCommand { get; set; }
    public Guid PriceListItemId { get; set; }
    public DateTime To { get; set; }

    private void AddFirstEmptyItemToBooks()
    {
        Books.Affiliates.Insert(0, BookItemDto.Empty);
        Books.Doctors.Insert(0, BookItemDto.Empty);
        Books.Executors.Insert(0, BookItemDto.Empty);
        Books.PriceListItems.Insert(0, BookItemDto.Empty);
    }

    private bool CanExtractExecute() => From <= To;

    private void MakeExtractExecute()
    {
        Items.Clear();

        var request = new GetExtractRequest
        {
            From = From,
            To = To,
            AffiliateId = AffiliateId,
            ExecutorId = ExecutorId,
            DoctorId = DoctorId,
            PriceListItemId = PriceListItemId
        };

        var model = ServerConnector.GetExtract(request);
        foreach (var vm in model.Items.Select(ExtractItemViewModel.FromExtractItem))
        {
            Items.Add(vm);
        }

        Items.Add(new ExtractItemViewModel
        {
            AnalysisName = "Итого:",
            Count = model.Items.Sum(x => x.Count).ToString(),
            Cost = model.Items.Sum(x => x.Cost).ToString(),
            FreeCount = model.Items.Sum(x => x.FreeCount).ToString()
        });

        Items.Add(new ExtractItemViewModel
        {
            AnalysisName = "Новых карт за период:",
            Count = model.NewCardCount.ToString(),
            Cost =  "",
            FreeCount = ""
        });
    }
    }
}
