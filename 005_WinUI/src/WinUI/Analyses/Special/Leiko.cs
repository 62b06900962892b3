/*
 * Holds the leukocyte result of a semen analysis as a string, checks it with the shared double
 * validator and turns it into diagnoses.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml.Serialization;
using Core.Extensions;
using WinUI.Validation;

namespace WinUI.Analyses.Special
{
    [Serializable]
    public sealed class Leiko: ViewModel.Common.ValidatableViewModel
    {
        [XmlIgnore] public static string LeikocytiDefault => "<1 млн./мл";
        [XmlIgnore] public static string LeikocytiName => "Лейкоциты";

        public string Leikocyti { get; set; }

        #region Protected

        protected override ValidationStatus Validate(string propertyName)
        {
            if (propertyName == NameOf<Leiko>.Property(x => x.Leikocyti))
                return ValidationHelper.Double(Leikocyti, 0, 1, false, true).Status;
            return ValidationStatus.Ok;
        }

        protected override List<string> SearchDiagnoses()
        {
            var result = new List<string>();
            // A "-" entry gives an empty list, not even Норма. Otherwise a value of 1 or more adds
            // Пиоспермия, because the comparison is inclusive. Any lower value leaves Норма as the
            // only entry.
            if (Leikocyti == "-")
                return result;

            if (new AnalysisValue<double>(Leikocyti).GreaterOrEq(1))
                result.Add("Пиоспермия");

            if(result.Count == 0)
                result.Add("Норма");
            return result;
        }
        #endregion
    }
}
