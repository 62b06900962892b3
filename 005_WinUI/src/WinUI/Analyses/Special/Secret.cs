/*
 * Stores a secretion microscopy panel of eight free-text findings, each paired by name stem with a
 * static caption and a default of "-". The eight instance string properties are the data. The
 * static captions and defaults carry XmlIgnore, and validation accepts every value.
 */
using System;
using System.Windows.Controls;
using System.Xml.Serialization;
using WinUI.ViewModel.Common;

namespace WinUI.Analyses.Special
{
    [Serializable]
    public sealed class Secret : ValidatableViewModel
    {
        #region METHODS

        #region Protected
        /// <summary>
        /// No checks are made: any text passes, so none of these fields ever reports a validation
        /// error.
        /// </summary>
        protected override Validation.ValidationStatus Validate(string propertyName)
        {
            return Validation.ValidationStatus.Ok;
        }

        #endregion

        #endregion METHODS

        #region MEMBERS

        #region Properties

        /// <summary>
        /// Every default in this panel is the same "-" placeholder. Each paired Name property
        /// supplies the Russian row caption for the property with the same stem.
        /// </summary>
        [XmlIgnore]
        public static string EpitaliKletkiDefault => "-";

        [XmlIgnore]
        public static string EpitaliKletkiName => "Эпителиальные клетки";

        [XmlIgnore]
        public static string EritrocytiDefault => "-";

        [XmlIgnore]
        public static string EritrocytiName => "Эритроциты";

        [XmlIgnore]
        public static string LecytinZernaDefault => "-";

        [XmlIgnore]
        public static string LecytinZernaName => "Лецитиновые зерна";

        [XmlIgnore]
        public static string LeikocytiDefault => "-";

        [XmlIgnore]
        public static string LeikocytiName => "Лейкоциты";

        [XmlIgnore]
        public static string MakrofagiDefault => "-";

        [XmlIgnore]
        public static string MakrofagiName => "Макрофаги";

        [XmlIgnore]
        public static string MikrofloraDefault => "-";

        [XmlIgnore]
        public static string MikrofloraName => "Микрофлора";

        [XmlIgnore]
        public static string SlizDefault => "-";

        [XmlIgnore]
        public static string SlizName => "Слизь";

        [XmlIgnore]
        public static string TrihomonadiDefault => "-";

        [XmlIgnore]
        public static string TrihomonadiName => "Трихомонады";
        #endregion

        #region Fields
        /// <summary>
        /// Findings are kept as raw strings with no parsing or range checks. Counts, ranges or
        /// words are all stored exactly as assigned.
        /// </summary>
        public string EpitaliKletki { get; set; }

        public string Eritrocyti { get; set; }

        public string LecytinZerna { get; set; }

        public string Leikocyti { get; set; }

        public string Makrofagi { get; set; }

        public string Mikroflora { get; set; }

        public string Sliz { get; set; }

        public string Trihomonadi { get; set; }

        #endregion

        #endregion MEMBERS
    }
}
