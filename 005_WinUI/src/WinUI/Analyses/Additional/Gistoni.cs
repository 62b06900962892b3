/*
 * Two view models for lab analyses that turn entered percentages into derived values, range checks
 * and diagnosis texts. Gistoni covers chromatin condensation and Dnk covers DNA fragmentation.
 * Entered values are stored as strings in backing fields. Derived values are computed afresh in
 * getters on each read, and each setter raises change notifications for every derived property
 * that reads it. The string "-" entered in an input makes each derived value that depends on it
 * return "-". When an input has no parsed value, the dependent derived value returns an empty
 * string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using Core.Extensions;
using WinUI.Validation;
using WinUI.ViewModel.Common;

namespace WinUI.Analyses.Additional
{
    /// <summary>
    /// G0 (ZrelieSpermatozoidi) and G1 (Dekondensa) are entered; G2 (NezreliyHromatin) is taken as
    /// the remainder of 100%, and the condensation score is built from G1 and G2.
    /// </summary>
    [Serializable]
    public sealed class Gistoni : ValidatableViewModel
    {
        private string dekondensa;

        private string zrelieSpermatozoidi;

        [XmlIgnore]
        public static string DekondensaDefault => "";

        [XmlIgnore]
        public static string DekondensaName => "Частично повышенная деконденсация хроматина сперматозоидов (G1), %";

        [XmlIgnore]
        public static string NezreliyHromatinDefault => "";

        [XmlIgnore]
        public static string NezreliyHromatinName => "Полностью незрелый хроматин сперматозоидов (G2), %";

        [XmlIgnore]
        public static string StepOfCondAndStabDefault => "не более 40";

        [XmlIgnore]
        public static string StepOfCondAndStabName => "Степень конденсации и стабильности ядерного хроматина сперматозоидов, балл (G0×0)+(G1×1)+(G2×2)";

        [XmlIgnore]
        public static string ZrelieSpermatozoidiDefault => "не менее 70%";

        [XmlIgnore]
        public static string ZrelieSpermatozoidiName => "Зрелые сперматозоиды с конденсированным хроматином (G0), %";

        public string Dekondensa
        {
            get => dekondensa;
            set
            {
                // Both derived properties read Dekondensa, directly or through NezreliyHromatin,
                // so both are notified.
                dekondensa = value;
                RaisePropertyChanged(() => StepOfCondAndStab);
                RaisePropertyChanged(() => NezreliyHromatin);
            }
        }

        /// <summary>
        /// G2 = 100 - G1 - G0; for example G0 = 70 and G1 = 20 give 10. The result is formatted
        /// with the current culture.
        /// </summary>
        public string NezreliyHromatin
        {
            get
            {
                if (HasTire(ZrelieSpermatozoidi, Dekondensa))
                    return "-";
                var z = ValidationHelper.Double(ZrelieSpermatozoidi);
                var d = ValidationHelper.Double(Dekondensa);
                if (d.HasValue && z.HasValue)
                {
                    return (100.0 - d.Result - z.Result).ToString(CultureInfo.CurrentCulture);
                }
                return "";
            }
        }

        /// <summary>
        /// Score = G1×1 + G2×2, since G0 weighs zero. For example G1 = 20 and G2 = 10 give 40, the
        /// upper bound checked in Validate. A "-" in G0 reaches this getter through
        /// NezreliyHromatin.
        /// </summary>
        public string StepOfCondAndStab
        {
            get
            {
                if (HasTire(Dekondensa, NezreliyHromatin))
                    return "-";
                var g1 = ValidationHelper.Double(Dekondensa);
                var g2 = ValidationHelper.Double(NezreliyHromatin);
                if (g1.HasValue && g2.HasValue)
                {
                    return (g1.Result + 2.0 * g2.Result).ToString(CultureInfo.CurrentCulture);
                }
                return "";
            }
        }

        public string ZrelieSpermatozoidi
        {
            get => zrelieSpermatozoidi;
            set
            {
                // Changing G0 alters G2 and, through it, the score, so both are notified.
                zrelieSpermatozoidi = value;
                RaisePropertyChanged(() => StepOfCondAndStab);
                RaisePropertyChanged(() => NezreliyHromatin);
            }
        }

        /// <summary>
        /// Ranges checked with ValidationHelper.Int: G0 from 70 to 100, G1 and G2 from 0 to 100,
        /// score from 0 to 40. Any other property name is reported Ok.
        /// </summary>
        protected override ValidationStatus Validate(string propertyName)
        {
            if (propertyName == NameOf<Gistoni>.Property(x => x.ZrelieSpermatozoidi))
                return ValidationHelper.Int(ZrelieSpermatozoidi, 70, 100).Status;
            if (propertyName == NameOf<Gistoni>.Property(x => x.NezreliyHromatin))
                return ValidationHelper.Int(NezreliyHromatin, 0, 100).Status;
            if (propertyName == NameOf<Gistoni>.Property(x => x.Dekondensa))
                return ValidationHelper.Int(Dekondensa, 0, 100).Status;
            if (propertyName == NameOf<Gistoni>.Property(x => x.StepOfCondAndStab))
                return ValidationHelper.Int(StepOfCondAndStab, 0, 40).Status;

            return ValidationStatus.Ok;
        }


        protected override List<string> SearchDiagnoses()
        {
            var res = new List<string>();
            // If AllHasTire returns true for these four values, the list comes back empty, without
            // the "Норма" fallback.
            if (AllHasTire(Dekondensa, NezreliyHromatin, StepOfCondAndStab, ZrelieSpermatozoidi))
                return res;
            // A single diagnosis is added when G0 is below 70 or the score is above 40. For
            // example G0 = 60 triggers it even when the score is within range.
            if (new AnalysisValue<int>(ZrelieSpermatozoidi).Less(70) || new AnalysisValue<int>(StepOfCondAndStab).Greater(40))
                res.Add("Нарушена конденсация (упаковка) хроматина сперматозоидов");


            if (res.Count == 0)
                res.Add("Норма");
            return res;
        }

        /// <summary>
        /// True when at least one argument is exactly "-"; null or empty arguments do not match.
        /// </summary>
        private static bool HasTire(params string[] properties)
        {
            return properties.Any(property => property == "-");
        }
    }

    /// <summary>
    /// Five halo categories are entered as percentages. WithoutFragment is BigHalo + MediumHalo,
    /// WithFragment is 100 minus that, and AverageScore weights the categories 1 to 5.
    /// </summary>
    [Serializable]
    public sealed class Dnk : ValidatableViewModel
    {
        private string bigHalo;

        private string degraded;

        private string mediumHalo;

        private string smallHalo;

        private string withoutHalo;

        [XmlIgnore]
        public static string AverageScoreDefault => "≤1.5";

        [XmlIgnore]
        public static string AverageScoreName => "Средний балл фрагментации";

        [XmlIgnore]
        public static string WithFragmentDefault => "<15%";

        [XmlIgnore]
        public static string WithFragmentName => "Сперматозоид с фрагментированной ДНК";

        [XmlIgnore]
        public static string WithoutFragmentDefault => "≥85%";

        [XmlIgnore]
        public static string WithoutFragmentName => "Сперматозоид без ДНК фрагментации";

        /// <summary>
        /// Weighted sum divided by 100, rounded to two decimals. For example 50/30/10/5/5 gives (50
        /// + 60 + 30 + 20 + 25) / 100 = 1.85, above the 1.5 bound.
        /// </summary>
        public string AverageScore
        {
            get
            {
                if (HasTire(BigHalo, MediumHalo, SmallHalo, WithoutHalo, Degraded))
                    return "-";
                var big = ValidationHelper.Double(BigHalo);
                var medium = ValidationHelper.Double(MediumHalo);
                var small = ValidationHelper.Double(SmallHalo);
                var withoutHalo = ValidationHelper.Double(WithoutHalo);
                var degraded = ValidationHelper.Double(Degraded);

                if (big.HasValue && medium.HasValue && small.HasValue && withoutHalo.HasValue && degraded.HasValue)
                    return (Math.Round((big.Result + medium.Result * 2.0 + small.Result * 3.0 + withoutHalo.Result * 4.0 + degraded.Result * 5.0) / 100.0,
                        2).ToString(CultureInfo.CurrentCulture));

                return "";
            }
        }

        public string BigHalo
        {
            get => bigHalo;
            set
            {
                // BigHalo and MediumHalo feed all three derived values, so all three are notified;
                // the other inputs notify only AverageScore.
                bigHalo = value;
                RaisePropertyChanged(() => WithoutFragment);
                RaisePropertyChanged(() => WithFragment);
                RaisePropertyChanged(() => AverageScore);
            }
        }

        public string Degraded
        {
            get => degraded;
            set
            {
                degraded = value;
                RaisePropertyChanged(() => AverageScore);
            }
        }

        public string MediumHalo
        {
            get => mediumHalo;
            set
            {
                mediumHalo = value;
                RaisePropertyChanged(() => WithoutFragment);
                RaisePropertyChanged(() => WithFragment);
                RaisePropertyChanged(() => AverageScore);
            }
        }

        public string SmallHalo
        {
            get => smallHalo;
            set
            {
                smallHalo = value;
                RaisePropertyChanged(() => AverageScore);
            }
        }

        /// <summary>
        /// For example WithoutFragment = 80 gives 20. A "-" in BigHalo or MediumHalo arrives here
        /// as "-" through WithoutFragment. The result is formatted with the invariant culture.
        /// </summary>
        public string WithFragment
        {
            get
            {
                if (HasTire(WithoutFragment))
                    return "-";
                var without = ValidationHelper.Double(WithoutFragment);
                if (!without.HasValue)
                    return "";

                return (100.0 - without.Result).ToString(CultureInfo.InvariantCulture);
            }
        }



        /// <summary>
        /// The share of sperm without fragmentation is the sum of the big-halo and medium-halo
        /// categories.
        /// </summary>
        public string WithoutFragment
        {
            get
            {
                if (HasTire(BigHalo, MediumHalo))
                    return "-";

                var big = ValidationHelper.Double(BigHalo);
                var medium = ValidationHelper.Double(MediumHalo);

                if (big.HasValue && medium.HasValue)
                    return (big.Result + medium.Result).ToString(CultureInfo.InvariantCulture);

                return "";
            }
        }

        public string WithoutHalo
        {
            get => withoutHalo;
            set
            {
                withoutHalo = value;
                RaisePropertyChanged(() => AverageScore);
            }
        }

        /// <summary>
        /// Any "-" among the five inputs skips the sum check and allows saving. When all five parse
        /// as integers, their sum must be exactly 100; for example 50 + 30 + 10 + 5 + 4 = 99 shows
        /// the warning and returns false. If any input fails to parse, the method returns true.
        /// </summary>
        public override bool ValidateBeforeSave()
        {
            var big = ValidationHelper.Int(BigHalo);
            var medium = ValidationHelper.Int(MediumHalo);
            var small = ValidationHelper.Int(SmallHalo);
            var withoutHalo = ValidationHelper.Int(WithoutHalo);
            var degraded = ValidationHelper.Int(Degraded);
            if (new[] { BigHalo, MediumHalo, SmallHalo, Degraded, WithoutHalo }.Contains("-"))
                return true;
            if (big.HasValue && medium.HasValue && small.HasValue && withoutHalo.HasValue && degraded.HasValue)
                if (big.Result + medium.Result + small.Result + withoutHalo.Result + degraded.Result != 100)
                {
                    Utils.PopupMessageManager.Warning("Сумма всех вводимых показателей должна быть равна 100%");
                    return false;
                }

            return true;
        }

        /// <summary>
        /// WithoutFragment is checked against 85 to 100, WithFragment against 0 to 15 with the two
        /// extra flags, and AverageScore as a double against 0 to 1.5.
        /// </summary>
        protected override ValidationStatus Validate(string propertyName)
        {
            if (propertyName == NameOf<Dnk>.Property(x => x.WithoutFragment))
                return ValidationHelper.Int(WithoutFragment, 85, 100).Status;
            if (propertyName == NameOf<Dnk>.Property(x => x.WithFragment))
                return ValidationHelper.Int(WithFragment, 0, 15, false, true).Status;
            if (propertyName == NameOf<Dnk>.Property(x => x.AverageScore))
                return ValidationHelper.Double(AverageScore, 0, 1.5).Status;

            return ValidationStatus.Ok;
        }

        protected override List<string> SearchDiagnoses()
        {
            var res = new List<string>();
            // If AllHasTire returns true for all eight values, no diagnosis is produced, not even
            // "Норма".
            if (AllHasTire(AverageScore, BigHalo, Degraded, MediumHalo, SmallHalo, WithFragment,
                WithoutFragment, WithoutHalo))
                return res;
            var frag = new AnalysisValue<int>(WithFragment);
            var score = new AnalysisValue<double>(AverageScore);
            // At 15% or more fragmented sperm, the wording depends on whether the score also
            // exceeds 1.5. Below 15%, a score above 1.5 alone gives a third wording. For example
            // 20% with a score of 1.2 gives "Повышен процент…".
            if (frag.GreaterOrEq(15))
                res.Add(score.Greater(1.5)
                    ? "Повышена фрагментация ДНК сперматозоидов"
                    : "Повышен процент сперматозоидов с фрагментацией ДНК");
            else
            {
                if (score.Greater(1.5))
                    res.Add("Повышена степень фрагментации ДНК сперматозоидов");
            }

            if (res.Count == 0)
                res.Add("Норма");
            return res;
        }


        /// <summary>
        /// Same check as in Gistoni: true when any argument is exactly "-".
        /// </summary>
        private static bool HasTire(params string[] properties)
        {
            return properties.Any(property => property == "-");
        }
    }
}
