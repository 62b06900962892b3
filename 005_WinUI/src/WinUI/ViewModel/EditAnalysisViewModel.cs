/*
 * Drives the dialog that edits one existing analysis, working on the model owned by the
 * AnalysisViewModel passed in. The price-list choices are today's entries for the analysis's
 * patient that share its type, shown as Guid and name pairs. Each command receives the hosting
 * window. OK sends the model to the server, Remove asks for confirmation before deleting it on the
 * server and from the main window, and all three commands close the window once they act.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using WinUI.Analyses;
using WinUI.Communication;
using WinUI.Models.EntityData;
using WinUI.Utils;
using WinUI.ViewModel.Common;

namespace WinUI.ViewModel
{
    public sealed class EditAnalysisViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        private readonly AnalysisViewModel analysisModel;

        public RelayCommand<Window> CancelCommand { get; private set; }
        public AnalysisModel Model => analysisModel.Model;
        public RelayCommand<Window> OkCommand { get; private set; }
        public List<ComboBoxDataViewModel<Guid>> PriceList { get; set; }
        public RelayCommand<Window> RemoveCommand { get; private set; }

        public EditAnalysisViewModel(AnalysisViewModel model)
        {
            analysisModel = model;
            // Filtering by the analysis's own type lists only price entries of the same kind as
            // the analysis being edited.
            PriceList = ServerConnector.GetTodayPriceList(model.Model.Research.PatientId).Where(x => x.Type == model.Model.Type)
                                  .Select(x => new ComboBoxDataViewModel<Guid> {Id = x.Id, Name = x.Name}).ToList();
            InitCommands();
        }

        private static void CancelCommandExecute(Window window)
        {
            window.Close();
        }

        private void InitCommands()
        {
            OkCommand = new RelayCommand<Window>(OkCommandExecute);
            CancelCommand = new RelayCommand<Window>(CancelCommandExecute);
            RemoveCommand = new RelayCommand<Window>(RemoveCommandExecute);
        }

        private void OkCommandExecute(Window window)
        {
            ServerConnector.AddOrUpdateAnalysis(Model);
            window.Close();
        }

        private void RemoveCommandExecute(Window window)
        {
            // If the user declines, nothing is deleted and the window stays open.
            if (!PopupMessageManager.Question("Вы уверены, что хотите удалить анализ?"))
                return;

            // The analysis is deleted on the server first; only then is it taken off the main
            // window's list.
            ServerConnector.RemoveAnalysis(Model.Id);
            App.TheMainWindow.RemoveAnalysis(analysisModel);
            window.Close();
        }
    }
}
