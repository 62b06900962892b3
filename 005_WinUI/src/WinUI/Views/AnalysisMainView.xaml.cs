/*
 * Shows a patient's analyses as tab items, sorted into one of three tab controls by analysis type
 * and headed by the research creation date. The constructor builds the type-to-tab map and loads
 * existing analyses, after which AddAnalysis can place new ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WinUI.Analyses;
using Dal.Enums;
using WinUI.ViewModel;

namespace WinUI.Views
{
    public partial class AnalysisMainView : UserControl, IAnalysesCategoryView
    {
        private readonly PatientViewModel patientModel;

        private Dictionary<AnalysisType, TabControl> analysisTypeTabMap;

        public AnalysisMainView(PatientViewModel patientModel)
        {
            InitializeComponent();

            this.patientModel = patientModel;

            InitializeView();
        }

        public void AddAnalysis(AnalysisViewModel analysisModel)
        {
            // An analysis type outside the three mapped ones throws KeyNotFoundException here,
            // whereas InitializeView skips such types.
            var targetTab = analysisTypeTabMap[analysisModel.Model.Type];
            // Inserting at index 0 and selecting it puts the newest analysis first and shows it.
            targetTab.Items.Insert(0, CreateTabItem(analysisModel));
            targetTab.SelectedIndex = 0;
        }

        private static TabItem CreateTabItem(AnalysisViewModel model)
        {
            return new TabItem
            {
                Header = model.Model.Research.CreationDate.ToShortDateString(),
                Content = new AnalysisViewBase(model)
            };
        }

        private void InitializeView()
        {
            // The tab controls are assigned by InitializeComponent, which the constructor calls
            // before this method.
            analysisTypeTabMap = new Dictionary<AnalysisType, TabControl>()
            {
                { AnalysisType.Mar, TabMar },
                { AnalysisType.Spermogramma, TabSpermogramma },
                { AnalysisType.Ros, TabRos },
            };

            if (!patientModel.Analyses.Any())
                return;

            // Existing analyses are appended in collection order.
            foreach (var item in patientModel.Analyses.Where(x => analysisTypeTabMap.ContainsKey(x.Model.Type)))
                analysisTypeTabMap[item.Model.Type].Items.Add(CreateTabItem(item));
        }
    }
}
