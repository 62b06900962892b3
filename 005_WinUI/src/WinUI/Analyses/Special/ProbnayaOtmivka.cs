/*
 * Stores a trial wash result as three strings, with static default and caption texts beside them.
 * Validation accepts every property, and only Concentration is used to find the diagnosis.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using WinUI.Validation;
using WinUI.ViewModel.Common;

namespace WinUI.Analyses.Special
{
    [Serializable]
    public sealed class ProbnayaOtmivka : ValidatableViewModel
    {
        #region MEMBERS

        #region Properties

        [XmlIgnore] public const string Measure = "%";

        [XmlIgnore]
        public static string ConcentrationDefault => "> 1 млн/мл";

        [XmlIgnore]
        public static string ConcentrationName => "Концентрация";

        [XmlIgnore]
        public static string MarIgATestDefault => "Не более 50 %";

        [XmlIgnore]
        public static string MarIgATestName => "MAR IgG-тест";

        [XmlIgnore]
        public static string MarIgGTestDefault => "Не более 50 %";

        [XmlIgnore]
        public static string MarIgGTestName => "MAR IgA-тест";

        #endregion

        #region Fields

        public string Concentration { get; set; }

        public string MarIgATest { get; set; }

        public string MarIgGTest { get; set; }

        #endregion

        #endregion MEMBERS

        #region METHODS

        #region Protected

        /// <summary>
        /// Every property passes, so nothing entered here is flagged as an error.
        /// </summary>
        protected override ValidationStatus Validate(string propertyName)
        {
            return ValidationStatus.Ok;
        }

        protected override List<string> SearchDiagnoses()
        {
            var result = new List<string>();
            // As with the leukocyte result, "-" returns an empty list. A concentration below 1,
            // for example 0.5, adds the message that progressively motile sperm are too few for
            // ИОСС. A value of 1 or more gives Норма.
            if (Concentration == "-")
                return result;

            if (new AnalysisValue<double>(Concentration).Less(1))
                result.Add("Количество прогрессивно подвижных сперматозоидов недостаточно для проведения ИОСС");

            if (result.Count == 0)
                result.Add("Норма");
            return result;
        }
        #endregion

        #endregion METHODS
    }
}
