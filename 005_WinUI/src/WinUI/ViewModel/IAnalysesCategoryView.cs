/*
 * Lets a view receive AnalysisViewModel instances through a single method call.
 */
using WinUI.Analyses;

namespace WinUI.ViewModel
{
    public interface IAnalysesCategoryView
    {
        void AddAnalysis(AnalysisViewModel analysisModel);
    }
}
