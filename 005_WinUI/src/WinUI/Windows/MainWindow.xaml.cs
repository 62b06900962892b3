/*
 * Code-behind for the main window, where a user finds or creates a patient, adds analyses to that
 * patient, and prints or emails the analyses they choose. The window switches between a
 * patient-search group and an analyses group. UpdateDataContexts rebinds both groups to the
 * current patient, reloads that patient's analyses from the server and rebuilds the three category
 * tab views. Whenever patientViewModel is replaced, UpdateDataContexts or Window_Loaded must run
 * next. Print and email actions act on analyses flagged IsChosen, and SaveChosenAnalyses then
 * clears the flag and saves each model to the server.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Contracts.Responses;
using Core.Extensions;
using Dal.Enums;
using WinUI.Analyses;
using WinUI.Communication;
using WinUI.Models.EntityData;
using WinUI.Utils;
using WinUI.ViewModel;
using WinUI.Views;
using static Dal.Enums.AnalysisType;

namespace WinUI.Windows
{
    public partial class MainWindow
    {
        #region Fields

        /// <summary>
        /// Maps each analysis type to the tab whose content view lists it. BtnAddAnalyses_Click
        /// casts that tab's Content to IAnalysesCategoryView, so a type missing here throws
        /// KeyNotFoundException when it is added.
        /// </summary>
        private readonly Dictionary<AnalysisType, TabItem> analysesTabsMap;

        /// <summary>
        /// Backs the analysis-adding controls. It is rebuilt after each add and on each rebind, so
        /// earlier selections never carry over.
        /// </summary>
        private AnalysisAddingViewModel analysisAddingViewModel;

        /// <summary>
        /// The current patient. It is replaced rather than mutated when the form is cleared, a
        /// search result is opened or the admin dialog closes.
        /// </summary>
        private PatientViewModel patientViewModel;

        #endregion

        #region Constructors and Destructors

        public MainWindow()
        {
            InitializeComponent();
            patientViewModel = new PatientViewModel();
            // The tab items are created by InitializeComponent, so the map can only be built after
            // it.
            analysesTabsMap =
                new Dictionary<AnalysisType, TabItem>
                {
                    [Spermogramma] = AnalysesMain,
                    [Ros] = AnalysesMain,
                    [Mar] = AnalysesMain,
                    [Dnk] = AnalysesAdditional,
                    [Akro] = AnalysesAdditional,
                    [Gistoni] = AnalysesAdditional,
                    [Bio] = AnalysesAdditional,
                    [ProbnayaOtmivka] = AnalysesRare,
                    [Leiko] = AnalysesRare,
                    [Uretrit] = AnalysesRare,
                    [Secret] = AnalysesRare
                };
        }

        #endregion

        #region Methods

        /// <summary>
        /// Обработка результата исследования
        /// </summary>
        /// <param name="response">Результат исследований</param>
        public void ProcessResearch(AnalysisFinishedResponse response)
        {
            // An empty response means there is nothing to mark, send or print.
            if (response.IsEmpty) return;

            // Marks the analyses named in the response as chosen, so the steps below act on them
            // together with any the user had already chosen.
            foreach (AnalysisViewModel analysis in patientViewModel.Analyses.Where(x => response.AnalysisIds.Contains(x.Model.Id)))
            {
                analysis.IsChosen = true;
            }
            if (response.IsAutoEmail)
            {
                // Passing false leaves out analyses flagged IsFree from the automatic send.
                SendEmailExecute(false);
                PopupMessageManager.Info("Сработала автоматическая отправка результатов анализов");
            }
            if (response.IsAutoPrint) PrintExecute();

            // Runs last because it clears IsChosen and saves the models, including the IsPrinted
            // and LastTimeSent values set by the steps above.
            SaveChosenAnalyses();
        }

        /// <summary>
        /// Removal is reflected by running the search again with the current patient's fields,
        /// which reloads everything from the server.
        /// </summary>
        public void RemoveAnalysis(AnalysisViewModel model) => BtnSearch_Click(null, null);

        /// <summary>
        /// Analyses of any other type pass through unchanged.
        /// </summary>
        private static void ProcessSpermogramma(AnalysisViewModel model)
        {
            if (model.Model.Type == Spermogramma)
            {
                // Если спермограмма расчитана по Крюгеру
                if (model.ResultsViewModel.IsSpermogrammaByKruger)
                {
                    model.Note = "Морфология сперматозоидов просчитана по строгим критериям Крюгера.";
                    model.Model.Note = model.Note;
                    // The Kruger note is saved to the server before the blank is printed.
                    ServerConnector.AddOrUpdateAnalysis(model.Model);
                }

                // A spermogramma blank is printed as soon as it is added, whether or not the
                // Kruger criteria apply.
                model.CreateBlankAndPrint();
            }
        }

        private void BtnAddAnalyses_Click(object sender, RoutedEventArgs e)
        {
            var researchModel = analysisAddingViewModel.ToModel();
            researchModel.PatientId = patientViewModel.Id;
            // The research is saved before its analyses, because CreateAnalysisModel reads
            // researchModel.Id as their ResearchId.
            ServerConnector.AddOrUpdateResearch(researchModel);

            foreach (var analysis in analysisAddingViewModel.GetChosenAnalyses())
            {
                var analysisModel = CreateAnalysisModel(analysis, researchModel);
                ProcessSpermogramma(analysisModel);
                // Each new analysis is added to the patient's list and to its category view
                // directly, without a full reload.
                patientViewModel.Analyses.Add(analysisModel);

                ((IAnalysesCategoryView)analysesTabsMap[analysisModel.Model.Type].Content).AddAnalysis(analysisModel);
            }

            // A fresh adding model clears the checkboxes for the next batch.
            analysisAddingViewModel = new AnalysisAddingViewModel(patientViewModel);
            GroupAnalyses.DataContext = analysisAddingViewModel;
        }

        private void BtnAdmin_Click(object sender, RoutedEventArgs e)
        {
            new AdminWindow().ShowDialog();
            // After the admin dialog the patient is reset and Window_Loaded runs again, which
            // rebinds the views and reloads the executors and the role-based buttons.
            patientViewModel = new PatientViewModel();
            Window_Loaded(null, null);
        }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            GroupPatients.Visibility = Visibility.Visible;
            GroupAnalyses.Visibility = Visibility.Collapsed;
        }

        private void BtnClear_Click(object sender, RoutedEventArgs e)
        {
            patientViewModel = new PatientViewModel();
            UpdateDataContexts();
        }

        private void BtnCreate_Click(object sender, RoutedEventArgs e)
        {
            // A patient is created only after validation passes and the user confirms the data.
            if (!patientViewModel.Validate())
                return;
            if (!PopupMessageManager.Question("Вы уверены, что персональные данные введены верно?"))
                return;

            var newPatient = ServerConnector.AddOrUpdatePatient(patientViewModel.ToModel());
            // The Id comes from the server's result. A non-empty Id makes UpdateDataContexts load
            // the patient's analyses and enables saving.
            patientViewModel.Id = newPatient.Id;
            patientViewModel.Model = newPatient;

            UpdateDataContexts();
            PopupMessageManager.Info($"Новый пациент {patientViewModel} успешно создан!");
            GroupAnalyses.Visibility = Visibility.Visible;
            GroupPatients.Visibility = Visibility.Collapsed;
            BtnCreate.IsEnabled = false;
        }

        private void BtnExit_Click(object sender, RoutedEventArgs e)
        {
            new LoginWindow().Show();
            Close();
        }

        private void BtnPrintJournal_Click(object sender, RoutedEventArgs e)
        {
            // Answering yes prints the journal for the first shift, and answering no prints it for
            // the second.
            Printing.PrintTodayJournal(PopupMessageManager.Question("Распечатать журнал за 1-ю смену? Иначе будет распечатан за 2-ю"));
        }

        private void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            PrintExecute();
            SaveChosenAnalyses();
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            if (!patientViewModel.Validate())
                return;
            if (!PopupMessageManager.Question("Вы уверены, что персональные данные введены верно?"))
                return;

            // Only Model takes the server's result; the existing Id is kept.
            patientViewModel.Model = ServerConnector.AddOrUpdatePatient(patientViewModel.ToModel());
            UpdateDataContexts();
            PopupMessageManager.Info("Персональные данные пациента успешно сохранены");
        }

        private async void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            // Creating and the action buttons stay disabled until a search result is bound. If all
            // fields are empty, the method returns with them still disabled.
            BtnCreate.IsEnabled = false;
            GroupActions.IsEnabled = false;

            if (patientViewModel.IsEmpty)
            {
                PopupMessageManager.Info("Все поля пусты");
                return;
            }

            SearchBar.Visibility = Visibility.Visible;

            // The search runs on the thread pool so the UI stays responsive while SearchBar is
            // shown.
            var foundPatients = await Task.Run(() => ServerConnector.SearchPatients(patientViewModel));

            SearchBar.Visibility = Visibility.Hidden;
            if (foundPatients.Any())
            {
                // Если только один пациент, то выводим его сразу
                if (foundPatients.Count == 1)
                {
                    GroupAnalyses.Visibility = Visibility.Visible;
                    GroupPatients.Visibility = Visibility.Collapsed;
                    // A single match opens directly in the analyses group.
                    patientViewModel = PatientViewModel.FromListItemModel(foundPatients[0]);
                    UpdateDataContexts();
                }
                else
                {
                    GroupAnalyses.Visibility = Visibility.Collapsed;
                    GroupPatients.Visibility = Visibility.Visible;
                    // With several matches the grid lists them, and GoToPatient_OnClick opens the
                    // one the user picks.
                    GridPatients.ItemsSource = foundPatients;
                }
            }
            else
            {
                GroupPatients.Visibility = Visibility.Visible;
                GroupAnalyses.Visibility = Visibility.Collapsed;
                PopupMessageManager.Info(
                    "Не найдено ни одного пациента, удовлетворяющего запросу");
                // Creating a patient is offered only when nothing is found and the user is not an
                // Executor.
                if (App.CurrentUser.Role != Role.Executor)
                    BtnCreate.IsEnabled = true;
            }
        }

        private void BtnSendEmail_Click(object sender, RoutedEventArgs e)
        {
            SendEmailExecute(true);
            SaveChosenAnalyses();
        }

        private void BtnSuperAdmin_Click(object sender, RoutedEventArgs e)
        {
            new SuperAdminWindow().ShowDialog();
        }

        private AnalysisViewModel CreateAnalysisModel(AnalysisModel analysis, ResearchModel researchModel)
        {
            // The analysis is linked to its research by id before it is saved, and the research
            // object is attached only on the local copy.
            analysis.ResearchId = researchModel.Id;
            ServerConnector.AddOrUpdateAnalysis(analysis);
            analysis.Research = researchModel;
            return AnalysisViewModel.FromModel(analysis);
        }

        private List<AnalysisViewModel> GetChosenAnalyses() =>
            patientViewModel.Analyses.Where(x => x.IsChosen).ToList();

        private void GoToPatient_OnClick(object sender, RoutedEventArgs e)
        {
            var selectedPatient = (PatientListItemViewModel)GridPatients.SelectedValue;
            patientViewModel = PatientViewModel.FromListItemModel(selectedPatient);
            UpdateDataContexts();
            GroupAnalyses.Visibility = Visibility.Visible;
            GroupPatients.Visibility = Visibility.Collapsed;
        }

        private void PrintExecute()
        {
            // Each chosen analysis prints a report and is flagged printed on both its model and
            // its view model. Nothing is saved here, so callers follow with SaveChosenAnalyses.
            var analysesToPrint = GetChosenAnalyses(); 
            analysesToPrint.Where(x => x.IsChosen).ToList().ForEach((x => { x.CreateReportAndPrint(); }));
            foreach (var analysis in analysesToPrint.Where(x => x.IsChosen))
            {
                analysis.Model.IsPrinted = true;
                analysis.IsPrinted = true;
            }
        }

        private void PrintUnprinted_OnClick(object sender, RoutedEventArgs e)
        {
            var selectedPatient = (PatientListItemViewModel)GridPatients.SelectedValue;
            // Works on the patient selected in the grid, not on patientViewModel. It fetches that
            // patient's analyses from the server and keeps only finished ones not yet printed.
            var unprintedAnalyses = ServerConnector.GetAnalysesByPatientId(selectedPatient.Patient.Id)
                .Select(AnalysisViewModel.FromModel)
                .Where(x => x.IsFinished && !x.IsPrinted)
                .ToList();
            unprintedAnalyses.ForEach((x => { x.CreateReportAndPrint(); }));
            foreach (var analysis in unprintedAnalyses)
            {
                analysis.Model.IsPrinted = true;
                analysis.IsPrinted = true;
                // These analyses are not in patientViewModel.Analyses, so each one is saved here.
                ServerConnector.AddOrUpdateAnalysis(analysis.Model);
            }

            // The grid row's unprinted count is set to its undone count.
            selectedPatient.UnprintAnalysisCount = selectedPatient.UndoneAnalysisCount;
        }

        private void SaveChosenAnalyses()
        {
            // Clears each choice and saves the model; this is where the print and email flags set
            // by the actions reach the server.
            foreach (AnalysisViewModel analysis in GetChosenAnalyses())
            {
                analysis.IsChosen = false;
                ServerConnector.AddOrUpdateAnalysis(analysis.Model);
            }
        }

        private void SendEmailExecute(bool manual)
        {
            // A manual send includes every chosen analysis, while an automatic one skips IsFree
            // analyses. With chosen A (free) and B, a manual send covers A and B, and an automatic
            // one covers only B.
            var analysesToSend = GetChosenAnalyses()
                .Where(x => manual || !x.Model.IsFree).ToArray();
            Emailing.SendEmail(analysesToSend, patientViewModel.Model);
            foreach (var analysis in analysesToSend.Where(x => x.IsChosen))
            {
                // The timestamp is set on both the model and the view model and is saved later by
                // SaveChosenAnalyses.
                analysis.Model.LastTimeSent = DateTime.Now;
                analysis.LastTimeSent = DateTime.Now;
            }
        }

        private void SendUnemailed_Click(object sender, RoutedEventArgs e)
        {
            var selectedPatient = (PatientListItemViewModel)GridPatients.SelectedValue;
            var unemailedAnalyses = ServerConnector.GetAnalysesByPatientId(selectedPatient.Patient.Id)
                .Select(AnalysisViewModel.FromModel)
                .Where(x => x.IsFinished && x.LastTimeSent == null)
                .ToArray();
            Emailing.SendEmail(unemailedAnalyses, selectedPatient.Patient);
            foreach (var analysis in unemailedAnalyses)
            {
                analysis.Model.LastTimeSent = DateTime.Now;
                analysis.LastTimeSent = DateTime.Now;
                ServerConnector.AddOrUpdateAnalysis(analysis.Model);
            }

            // The grid row's unemailed count is set to its undone count.
            selectedPatient.UnemailAnalysisCount = selectedPatient.UndoneAnalysisCount;
        }

        private void UpdateDataContexts()
        {
            GroupPersonalData.DataContext = patientViewModel;
            // An empty Id means no saved patient, so the search group is shown, the grid is
            // cleared and no analyses are loaded.
            if (patientViewModel.Id == Guid.Empty)
            {
                GroupPatients.Visibility = Visibility.Visible;
                GroupAnalyses.Visibility = Visibility.Collapsed;
                GridPatients.ItemsSource = null;
            }
            else
            {
                // Loads the analyses newest research first. Analyses without a research sort last,
                // because they fall back to DateTime.MinValue.
                patientViewModel.Analyses = new ObservableCollection<AnalysisViewModel>(ServerConnector
                    .GetAnalysesByPatientId(patientViewModel.Id)
                    .Select(AnalysisViewModel.FromModel)
                    .OrderByDescending(x => x.Model.Research?.CreationDate ?? DateTime.MinValue)
                    .ToList());
            }
            // Saving needs both the right to save patients and a patient that already exists.
            BtnSave.IsEnabled = UserRights.CanSavePatients && patientViewModel.Id != Guid.Empty;

            // The tab views are recreated each time so they bind to the current patientViewModel
            // instance.
            AnalysesMain.Content = new AnalysisMainView(patientViewModel);
            AnalysesAdditional.Content = new AnalysisAdditionalView(patientViewModel);
            AnalysesRare.Content = new AnalysisRareView(patientViewModel);

            analysisAddingViewModel = new AnalysisAddingViewModel(patientViewModel);
            GroupAnalyses.DataContext = analysisAddingViewModel;

            // Re-enables the actions that BtnSearch_Click disabled.
            GroupActions.IsEnabled = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Registers this instance as App.TheMainWindow.
            App.TheMainWindow = this;

            UpdateDataContexts();
            Title = $"{App.CurrentUser.Role.GetDescription()}: {App.CurrentUser}";

            // The executor list is reloaded into App.Executors on every load.
            App.Executors = ServerConnector.GetAllExecutors();
            if (UserRights.IsAdmin)
                BtnAdmin.Visibility = Visibility.Visible;
            // A super-admin sees both the admin and the super-admin buttons.
            if (UserRights.IsSuperAdmin)
            {
                BtnAdmin.Visibility = Visibility.Visible;
                BtnSuperAdmin.Visibility = Visibility.Visible;
            }
        }

        #endregion
    }
}
