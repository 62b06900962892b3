/*
 * Edits one analysis and saves it to the server. For a finished analysis, users without edit
 * rights get the save button, results and lower-left panel disabled: the constructor does this for
 * analyses loaded as finished, and the save handler after the first finished save. Saving writes
 * the results view model as XML into the model, sends the model through ServerConnector and hands
 * the response to the main window.
 */
using System.Windows;
using System.Windows.Controls;
using WinUI.Analyses;
using Core.Converters;
using WinUI.Utils;
using WinUI.Communication;
using Contracts.Responses;
using WinUI.Windows;
using WinUI.ViewModel;

namespace WinUI.Views
{
    public partial class AnalysisViewBase : UserControl
    {
        private readonly AnalysisViewModel analysisModel;
        /// <summary>
        /// Whether the analysis was finished when loaded or last saved, so the confirmation is
        /// asked only once.
        /// </summary>
        private bool _savedAsFinished;

        public AnalysisViewBase(AnalysisViewModel analysisModel)
        {
            InitializeComponent();

            if (analysisModel.IsFinished)
            {
                if (!UserRights.CanEditAnalyses)
                {
                    BtnSave.IsEnabled = false;
                    ResultsControl.IsEnabled = false;
                    LeftBottomPanel.IsEnabled = false;
                    BtnEditAnalysis.Visibility = Visibility.Collapsed;
                }
                CheckChoose.IsEnabled = true;
            }

            this.analysisModel = analysisModel;
            _savedAsFinished = analysisModel.IsFinished;
        }

        private void BtnEditAnalysis_Click(object sender, RoutedEventArgs e)
        {
            EditAnalysisWindow window = new EditAnalysisWindow();
            window.DataContext = new EditAnalysisViewModel(analysisModel);
            window.ShowDialog();
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            // Asks only on the change from unfinished to finished; declining cancels the save with
            // nothing changed.
            if (!_savedAsFinished && analysisModel.IsFinished)
            {
                if (!PopupMessageManager.Question("Вы уверены, что данные введены корректно? После сохранения данные будут недоступны для редактирования"))
                    return;
            }

            if (analysisModel.IsFinished)
            {
                // On a missing indicator or failed validation the save stops before
                // _savedAsFinished is set, so the confirmation is asked again next time.
                if (analysisModel.ResultsViewModel.HasNulls)
                {
                    PopupMessageManager.Warning("Не все показатели в анализе заполнены");
                    return;
                }

                if (!analysisModel.ResultsViewModel.ValidateBeforeSave())
                    return;

                analysisModel.Model.UserId = App.CurrentUser.Id;
                analysisModel.Model.IsFinished = analysisModel.IsFinished;

                if (!UserRights.CanEditAnalyses)
                {
                    BtnSave.IsEnabled = false;
                    ResultsControl.IsEnabled = false;
                    LeftBottomPanel.IsEnabled = false;
                }

                CheckChoose.IsEnabled = true;
                _savedAsFinished = true;
            }

            // Unfinished analyses skip the checks above and are saved with whatever results are
            // entered.
            analysisModel.Model.Results = XmlConverter<object>.ConvertToXml(
                analysisModel.ResultsViewModel,
                analysisModel.ResultsViewModel.GetType());

            var response = ServerConnector.AddOrUpdateAnalysis(analysisModel.Model);

            App.TheMainWindow.ProcessResearch(response);

            PopupMessageManager.Info("Данные успешно сохранены");
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Clearing to null first makes the bindings refresh, since assigning the same object
            // again would not.
            this.DataContext = null;
            this.DataContext = analysisModel;
        }
    }
}
