/*
 * Akro is a view model that takes three text inputs (Dkp, Pk and AllSpermCount) and derives two
 * read-only results from them, Aktivnost and Index. Each input setter raises change notifications
 * for the derived values that read it, so bound views recompute them. A result is "-" when any of
 * its inputs is "-", and empty when an input does not parse or AllSpermCount is zero. Validate
 * range-checks the results and AllSpermCount. SearchDiagnoses flags an Index outside 10–50.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Core.Extensions;
using WinUI.Validation;
using WinUI.ViewModel.Common;

namespace WinUI.Analyses.Additional
{
    [Serializable]
    public sealed class Akro : ValidatableViewModel
    {
        private string allSpermCount;
        private string dkp;
        private string pk;

        [XmlIgnore]
        public static string ActivnostDefault => "";

        [XmlIgnore]
        public static string ActivnostName => "Активность акрозина на 1 млн сперматозоидов, мМЕ/млн";

        [XmlIgnore]
        public static string AllSpermCountDefault => ">15*10^6";

        [XmlIgnore]
        public static string AllSpermCountName => "Общее количество сперматозоидов, млн/мл";

        [XmlIgnore]
        public static string IndexDefault => "10-50";

        [XmlIgnore]
        public static string IndexName => "Индекс активности акрозина";

        /// <summary>
        /// Worked example: Dkp=2 and AllSpermCount=50 take factor 10. That gives 2·10^6·10/50/278 ≈
        /// 1438.85. The result is formatted in the current culture.
        /// </summary>
        public string Aktivnost
        {
            get
            {
                if (HasTire(Dkp, AllSpermCount))
                {
                    return "-";
                }

                var dkpResult = ValidationHelper.Double(Dkp);
                var allSpermCountResult = ValidationHelper.Double(AllSpermCount);

                // The factor getter reads AllSpermCount's parsed result without its own check.
                // This guard ensures the factor is computed only from a successfully parsed,
                // non-zero count, which also keeps the division finite.
                if (!dkpResult.HasValue || !allSpermCountResult.HasValue || allSpermCountResult.Result == 0)
                {
                    return "";
                }

                return Math
                          .Round(dkpResult.Result * Math.Pow(10, 6) * AktivnostFactor / allSpermCountResult.Result /
                                 278, 2)
                          .ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        public string AllSpermCount
        {
            get => allSpermCount;
            // Aktivnost and Index are computed rather than stored, so the setter notifies them
            // explicitly. Without that, bound displays would keep stale results.
            set
            {
                allSpermCount = value;
                RaisePropertyChanged(() => AllSpermCount);
                RaisePropertyChanged(() => Index);
                RaisePropertyChanged(() => Aktivnost);
            }
        }

        public string Dkp
        {
            get => dkp;
            set
            {
                dkp = value;
                RaisePropertyChanged(() => Dkp);
                RaisePropertyChanged(() => Index);
                RaisePropertyChanged(() => Aktivnost);
            }
        }

        /// <summary>
        /// Worked example: Dkp=2, Pk=5 and AllSpermCount=50 take factor 0.2. That gives
        /// 2·10^4·0.2/5/50 = 16, which falls inside the 10–50 range checked by Validate.
        /// </summary>
        public string Index
        {
            get
            {
                if (HasTire(Dkp, Pk, AllSpermCount))
                {
                    return "-";
                }

                var dkpResult = ValidationHelper.Double(Dkp);
                var pkResult = ValidationHelper.Double(Pk);
                var allSpermCountResult = ValidationHelper.Double(AllSpermCount);

                if (!dkpResult.HasValue || !allSpermCountResult.HasValue || !pkResult.HasValue || allSpermCountResult.Result == 0)
                {
                    return "";
                }

                return Math
                          .Round(dkpResult.Result * Math.Pow(10, 4) * IndexFactor / pkResult.Result /
                                 allSpermCountResult.Result,
                              2).ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        public string Pk
        {
            get => pk;
            // Only Index reads Pk, so Aktivnost is not re-notified here.
            set
            {
                pk = value;
                RaisePropertyChanged(() => Pk);
                RaisePropertyChanged(() => Index);
            }
        }

        /// <summary>
        /// The tiers match AktivnostFactor divided by 50 (0.1, 0.2, 0.4, 0.8, 1.6), except in the
        /// zero case, where both return 1. Bounds are inclusive, so 30 gives 0.1 and 30.5 gives
        /// 0.2. Counts above 240 fall through to 1.6.
        /// </summary>
        private double IndexFactor
        {
            get
            {
                double value = ValidationHelper.Double(AllSpermCount).Result;
                double factor = 1.6;
                // The cast truncates, so any parsed value strictly between -1 and 1 takes this
                // branch.
                if ((int) value == 0)
                {
                    factor = 1;
                }
                else if ((value) <= 30)
                {
                    factor = 0.1;
                }
                else if ((value) <= 60)
                {
                    factor = 0.2;
                }
                else if (value <= 120)
                {
                    factor = 0.4;
                }
                else if (value <= 240)
                {
                    factor = 0.8;
                }

                return factor;
            }
        }

        private double AktivnostFactor
        {
            get
            {
                double value = ValidationHelper.Double(AllSpermCount).Result;
                // This default of 80 applies to counts above 240. For example, 300 keeps 80.
                double factor = 80;
                if ((int) value == 0)
                {
                    factor = 1;
                }
                else if ((value) <= 30)
                {
                    factor = 5;
                }
                else if ((value) <= 60)
                {
                    factor = 10;
                }
                else if (value <= 120)
                {
                    factor = 20;
                }
                else if (value <= 240)
                {
                    factor = 40;
                }

                return factor;
            }
        }

        /// <summary>
        /// Each check passes inclusive bounds. Aktivnost needs at least 0 with no upper limit,
        /// Index needs 10 to 50, and AllSpermCount needs at least 15. Any other property name is
        /// reported as Ok.
        /// </summary>
        protected override ValidationStatus Validate(string propertyName)
        {
            if (propertyName == NameOf<Akro>.Property(x => x.Aktivnost))
            {
                return ValidationHelper.Double(Aktivnost, 0, null,
                    excludeMin: false, excludeMax: false).Status;
            }

            if (propertyName == NameOf<Akro>.Property(x => x.Index))
            {
                return ValidationHelper.Double(Index, 10, 50,
                    excludeMin: false, excludeMax: false).Status;
            }

            if (propertyName == NameOf<Akro>.Property(x => x.AllSpermCount))
            {
                return ValidationHelper.Double(AllSpermCount, 15, null,
                    excludeMin: false, excludeMax: false).Status;
            }

            return ValidationStatus.Ok;
        }

        protected override List<string> SearchDiagnoses()
        {
            var diagnoses = new List<string>();

            // When AllHasTire holds for all five values, no diagnosis is produced, not even
            // "Норма".
            if (AllHasTire(Aktivnost, AllSpermCount, Dkp, Index, Pk))
            {
                return diagnoses;
            }

            if (new AnalysisValue<double>(Index).Less(10) || new AnalysisValue<double>(Index).Greater(50))
            {
                diagnoses.Add("Нарушена акросомальная реакция сперматозоидов");
            }

            // "Норма" is added only when no other diagnosis was found, so it never appears
            // together with the acrosome finding.
            if (diagnoses.Count == 0)
            {
                diagnoses.Add("Норма");
            }

            return diagnoses;
        }

        /// <summary>
        /// Only an exact "-" counts; strings with surrounding spaces do not match.
        /// </summary>
        private static bool HasTire(params string[] properties)
        {
            return properties.Any(property => property == "-");
        }
    }
}
