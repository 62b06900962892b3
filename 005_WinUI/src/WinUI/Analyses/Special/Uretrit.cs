/*
 * Stores a urethral smear panel of nine free-text findings, each matched by name stem to a static
 * caption and a default. Unlike the secretion panel, the defaults here are typical normal results
 * such as "НЕ ОБНАРУЖЕНО" or "0-5" rather than "-". Two extra findings cover Neisseria gonorrhoeae
 * and pathological fungal elements. Validation accepts every value.
 */
using System;
using System.Windows.Controls;
using System.Xml.Serialization;
using WinUI.Validation;
using WinUI.ViewModel.Common;

namespace WinUI.Analyses.Special
{
    [Serializable]
    public sealed class Uretrit : ValidatableViewModel
    {
        #region METHODS

        #region Protected

        /// <summary>
        /// Always returns Ok, so no field ever shows a validation error whatever its content.
        /// </summary>
        protected override ValidationStatus Validate(string propertyName)
        {
            return ValidationStatus.Ok;
        }
        #endregion

        #endregion METHODS

        #region MEMBERS

        #region Properties

        [XmlIgnore]
        public static string EpitaliKletkiDefault => "УМЕРЕННО";

        [XmlIgnore]
        public static string EpitaliKletkiName => "Эпителий";

        [XmlIgnore]
        public static string EritrocytiDefault => "НЕ ОБНАРУЖЕНО";

        [XmlIgnore]
        public static string EritrocytiName => "Эритроциты";

        /// <summary>
        /// The leukocyte default is a range kept as text, not a number. Nothing in this class
        /// parses or checks it.
        /// </summary>
        [XmlIgnore]
        public static string LeikocytiDefault => "0-5";

        [XmlIgnore]
        public static string LeikocytiName => "Лейкоциты";

        [XmlIgnore]
        public static string MakrofagiDefault => "-";

        [XmlIgnore]
        public static string MakrofagiName => "Макрофаги";

        [XmlIgnore]
        public static string MikrofloraDefault => "НЕБОЛЬШОЕ КОЛИЧЕСТВО";

        [XmlIgnore]
        public static string MikrofloraName => "Флора";

        [XmlIgnore]
        public static string SlizDefault => "УМЕРЕННО";

        [XmlIgnore]
        public static string SlizName => "Слизь";

        [XmlIgnore]
        public static string TrihomonadiDefault => "НЕ ОБНАРУЖЕНО";

        /// <summary>
        /// Captions for the pathogen rows use Latin species names instead of Russian ones.
        /// </summary>
        [XmlIgnore]
        public static string TrihomonadiName => "Trichomonas vaginalis";

        /// <summary>
        /// These two pairs follow the same stem convention: NeisseriaName and NeisseriaDefault go
        /// with the Neisseria property, and MushroomName and MushroomDefault go with Mushroom.
        /// </summary>
        [XmlIgnore] public static string NeisseriaDefault => "НЕ ОБНАРУЖЕНО";
        [XmlIgnore] public static string NeisseriaName => "Neisseria gonorrhoeae";
        [XmlIgnore] public static string MushroomDefault => "НЕ ОБНАРУЖЕНО";
        [XmlIgnore] public static string MushroomName => "Элементы патологического гриба";

        #endregion

        #region Fields

        /// <summary>
        /// Each property holds the text for the row whose caption shares its stem. No value is
        /// checked or converted.
        /// </summary>
        public string EpitaliKletki { get; set; }

        public string Leikocyti { get; set; }

        public string Eritrocyti { get; set; }

        public string Sliz { get; set; }

        public string Mikroflora { get; set; }

        public string Trihomonadi { get; set; }

        public string Makrofagi { get; set; }

        public string Neisseria { get; set; }

        public string Mushroom { get; set; }

        #endregion

        #endregion MEMBERS
    }
}
