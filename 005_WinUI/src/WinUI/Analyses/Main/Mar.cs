/*
 * Holds the MAR IgA and IgG test results as text and turns them into diagnosis strings. AfterInit
 * must run first: it sets each disabled test to "-" and loads the reference thresholds for the
 * research's creation date. The default labels and GetDiagnos both read those thresholds.
 * SearchDiagnoses parses each value, grades it against the thresholds and returns either one
 * combined entry or one entry per enabled test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Reports;
using WinUI.Validation;
using WinUI.ViewModel.Common;

namespace WinUI.Analyses.Main
{
    [Serializable]
    public sealed class Mar : ValidatableViewModel
    {
        #region MEMBERS
        #region Properties

        [XmlIgnore] public const string Measure = "%";

        [XmlIgnore]
        public string MarIgATestDefault => $"Не более {references.IgAMiddle} %";

        [XmlIgnore]
        public static string MarIgATestName => "MAR IgA-тест";

        [XmlIgnore]
        public string MarIgGTestDefault => $"Не более {references.IgGMiddle} %";

        [XmlIgnore]
        public static string MarIgGTestName => "MAR IgG-тест";

        #endregion

        #region Fields
        public string MarIgATest { get; set; }

        public string MarIgGTest { get; set; }

        /// <summary>
        /// Thresholds chosen in AfterInit from the research date. The field is null until then, and
        /// GetDiagnos and both default labels dereference it.
        /// </summary>
        private MarReferences.IMarData references;

        /// <summary>
        /// This reduces to a substring check for "IgA", because the first conjunct adds nothing.
        /// ConcreteAnalysis "IgG" disables this test, and one containing both names enables both.
        /// </summary>
        [XmlIgnore] public bool MarIgATestIsEnabled => ConcreteAnalysis.Contains("IgG") && ConcreteAnalysis.Contains("IgA")
                                                       || ConcreteAnalysis.Contains("IgA");
        [XmlIgnore] public bool MarIgGTestIsEnabled => ConcreteAnalysis.Contains("IgG") && ConcreteAnalysis.Contains("IgA")
                                                       || ConcreteAnalysis.Contains("IgG");


        #endregion

        public MarReferences.IMarData GetReferences()
        {
            return references;
        }

        public override void AfterInit(AnalysisViewModel model)
        {
            base.AfterInit(model);
            if (!MarIgGTestIsEnabled)
                MarIgGTest = "-";
            if (!MarIgATestIsEnabled)
                MarIgATest = "-";
            // Loaded after the blanking above. SearchDiagnoses and the default labels depend on
            // this field, so they must not be used before AfterInit.
            references = MarReferences.Get(model.Model.Research.CreationDate);
        }

        #endregion MEMBERS
        #region METHODS

        #region Protected

        protected override ValidationStatus Validate(string propertyName)
        {
            return ValidationStatus.Ok;
        }

        protected override List<string> SearchDiagnoses()
        {
            var result = new List<string>();

            var IgA = new AnalysisValue<double>(MarIgATest);
            var IgG = new AnalysisValue<double>(MarIgGTest);

            var iggDiagnos = GetDiagnos(IgG, false);
            var igaDiagnos = GetDiagnos(IgA, true);
            if (AllHasTire(iggDiagnos, igaDiagnos))
                return result;

            // With both tests enabled, a single entry holds IgG and IgA on separate lines.
            // Otherwise there is one entry for each enabled test.
            if (MarIgATestIsEnabled && MarIgGTestIsEnabled)
                result.Add($"IgG: {GetDiagnos(IgG, false)}." + Environment.NewLine + $"IgA: {GetDiagnos(IgA, true)}");
            else
            {
                if (MarIgGTestIsEnabled)
                    result.Add($"{GetDiagnos(IgG, false)}");
                if (MarIgATestIsEnabled)
                    result.Add($"{GetDiagnos(IgA, true)}");
            }

            return result;
        }

        #endregion

        #endregion METHODS

        private string GetDiagnos(AnalysisValue<double> value, bool isIgA)
        {
            // Below Min is normal, Min up to the test's middle is moderate, and above middle up to
            // Max is high. Anything else gives "-". For example, with Min 10 and middle 50, a
            // value of 30 falls in the moderate band.
            if (value.Less(references.Min))
                return "Норма";

            var middle = isIgA ? references.IgAMiddle : references.IgGMiddle;
            if (value.GreaterOrEq(references.Min) && value.LessOrEq(middle))
                return "Аутоиммунные реакции против сперматозоидов выражены в умеренной степени";

            if (value.Greater(middle) && value.LessOrEq(references.Max))
                return "Аутоиммунные реакции против сперматозоидов выражены в высокой степени";

            return "-";
        }

        /// <summary>
        /// True when any of the given strings is exactly "-", the marker AfterInit writes into
        /// disabled tests.
        /// </summary>
        private static bool HasTire(params string[] properties) => properties.Any(property => property == "-");
    }
}
