using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using WinUI.Analyses;
using WinUI.Models.EntityData;
using WinUI.ViewModel.Common;

namespace Tests.Analyses
{
    /// <summary>
    /// A result screen's rules reached as the screen reaches them (GAPS.md, "Reaching the rules in tests"): the results get
    /// the analysis through AfterInit, every field is read through IDataErrorInfo, the conclusion lands in the analysis.
    /// Numbers are typed as at the lab (ru-RU); the thread's culture is put back on Dispose.
    /// </summary>
    internal sealed class Screen : IDisposable
    {
        private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        private readonly ValidatableViewModel results;

        /// <param name="saved">"Field=value" pairs the results hold when the screen opens</param>
        public Screen(ValidatableViewModel results, string item = "", DateTime? created = null, params string[] saved)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            this.results = results;
            Analysis = (AnalysisViewModel)FormatterServices.GetUninitializedObject(typeof(AnalysisViewModel));
            Analysis.Model = new AnalysisModel
            {
                Research = new ResearchModel { CreationDate = created ?? DateTime.Now },
                PriceListItem = new PriceListModel { Name = item }
            };
            Enter(saved);
            results.AfterInit(Analysis);
        }

        public AnalysisViewModel Analysis { get; }

        /// <summary>What the screen shows for a field: "Warning", "Show Some Blood!" (error) or null.</summary>
        public string this[string field] => ((IDataErrorInfo)results)[field];

        /// <summary>"[fields in warning] conclusion" once the screen has read every field.</summary>
        public string Shown =>
            $"[{string.Join(",", results.ForceValidate().OrderBy(x => x, StringComparer.Ordinal))}] {Analysis.Model.Conclusion}";

        /// <summary>Types "Field=value" pairs into the open screen.</summary>
        public Screen Enter(params string[] typed)
        {
            foreach (var pair in typed)
            {
                var i = pair.IndexOf('=');
                results.GetType().GetProperty(pair.Substring(0, i)).SetValue(results, pair.Substring(i + 1));
            }
            return this;
        }

        public void Dispose() => Thread.CurrentThread.CurrentCulture = culture;
    }
}
