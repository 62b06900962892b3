/*
 * Holds the fields of one analysis, whose variant is chosen by the ConcreteAnalysis string. It
 * derives two values, MaxSvetimost and Naklon, from pairs of entered fields, checks chosen fields
 * against ranges, and turns thresholds into diagnosis texts. The setters of the four input fields
 * raise change notifications for the derived value built from them, so a bound view recomputes it.
 * A "-" marks a field the current variant does not use: AfterInit writes it, the derived getters
 * pass it on, and SearchDiagnoses returns no diagnosis when AllHasTire reports the seven checked
 * fields.
 */
using Core.Extensions;
using GalaSoft.MvvmLight;
using Nelibur.ObjectMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using WinUI.Validation;
using WinUI.ViewModel.Common;
using System.Globalization;
using System.Xml.Serialization;

namespace WinUI.Analyses.Main
{
    public sealed class Ros : ValidatableViewModel
    {
        /// <summary>
        /// Fixed label and default texts for the view; they are static, read-only and hold no
        /// per-analysis state.
        /// </summary>
        [XmlIgnore]
        public static string AfkControlSystemName => "Продукция АФК в контрольной системе";

        [XmlIgnore]
        public static string AfkNativeAyakulatDefault => "<3 СРМ х 10^5";

        [XmlIgnore]
        public static string AfkNativeAyakulatName => "Продукция АФК в нативном эякуляте";

        [XmlIgnore]
        public static string AfkOtmitieSpermoDefault => "<2 СРМ х 10^7 на 10 млн клеток";

        [XmlIgnore]
        public static string AfkOtmitieSpermoMeasuredName => "Измеряемая величина продукции АФК отмытыми сперматозоидами";

        [XmlIgnore]
        public static string AfkOtmitieSpermoName => "Продукция АФК отмытыми сперматозоидами";

        [XmlIgnore]
        public static string FormazanEstimationName => "Оценка количества формазанов в сперматозоидах";

        [XmlIgnore]
        public static string AfkSemennoyPlazmiName => "Продукция АФК в присутствии семенной плазмы";

        [XmlIgnore]
        public static string AntiokislActiveDefault => ">50%";

        [XmlIgnore]
        public static string FormazanEstimationDefault => "1 балл";

        [XmlIgnore]
        public static string AntiokislActiveName => "Антиокислительная активность семенной плазмы";

        [XmlIgnore]
        public static string SpermoConcentrationName => "Концентрация сперматозоидов";

        private string afkControlSystem;
        /// <summary>
        /// The setter notifies Naklon rather than this property, because Naklon's getter reads this
        /// value.
        /// </summary>
        public string AfkControlSystem
        {
            get => afkControlSystem;
            set
            {
                afkControlSystem = value;
                RaisePropertyChanged(() => Naklon);
            }
        }

        private string afkOtmitieSpermoMeasured;
        public string AfkOtmitieSpermoMeasured
        {
            get => afkOtmitieSpermoMeasured;
            set
            {
                afkOtmitieSpermoMeasured = value;
                RaisePropertyChanged(() => MaxSvetimost);
            }
        }

        private string afkSemennoyPlazmi;
        public string AfkSemennoyPlazmi
        {
            get => afkSemennoyPlazmi;
            set
            {
                afkSemennoyPlazmi = value;
                RaisePropertyChanged(() => Naklon);
            }
        }

        private string maxSvetimost;

        /// <summary>
        /// Computed on read: "-" if either input is "-"; if both parse, it is measured value × 10 ÷
        /// concentration, rounded to two places and formatted in the current culture. For example,
        /// 1.5 and 10 give 15 ÷ 10 = 1.5. Otherwise the stored field is returned.
        /// </summary>
        public string MaxSvetimost
        {
            get
            {
                if (HasTire(AfkOtmitieSpermoMeasured, SpermoConcentration))
                {
                    return "-";
                }

                var afk = WinUI.Validation.ValidationHelper.Double(AfkOtmitieSpermoMeasured);
                var sperm = WinUI.Validation.ValidationHelper.Double(SpermoConcentration);
                if (afk.HasValue && sperm.HasValue)
                {
                    return Math.Round((afk.Result * 10) / sperm.Result, 2).ToString(CultureInfo.CurrentCulture);
                }

                return maxSvetimost;
            }
            // Only stores the fallback; the getter uses it only while the inputs do not both parse
            // and neither is "-".
            set => maxSvetimost = value;
        }

        private string naklon;

        /// <summary>
        /// Computed on read like MaxSvetimost: 100 minus the percentage plasma value ÷ control
        /// value, rounded to two places. For example, 30 and 60 give 30 ÷ 60 × 100 = 50, then 100 −
        /// 50 = 50.
        /// </summary>
        public string Naklon
        {
            get
            {
                if (HasTire(AfkSemennoyPlazmi, AfkControlSystem))
                {
                    return "-";
                }

                var plazmi = WinUI.Validation.ValidationHelper.Double(AfkSemennoyPlazmi);
                var control = WinUI.Validation.ValidationHelper.Double(AfkControlSystem);
                if (plazmi.HasValue && control.HasValue)
                {
                    return (100 - Math.Round(((plazmi.Result / control.Result) * 100), 2)).ToString(CultureInfo.CurrentCulture);
                }

                return naklon;
            }
            set => naklon = value;
        }

        private string spermoConcentration;
        public string SpermoConcentration
        {
            get => spermoConcentration;
            set
            {
                spermoConcentration = value;
                RaisePropertyChanged(() => MaxSvetimost);
            }
        }
        /// <summary>
        /// Plain auto-properties with no change notification; no derived value reads them.
        /// </summary>
        public string Svetosumma { get; set; }
        public string FormazanEstimation { get; set; }

        /// <summary>
        /// Variant flags compare ConcreteAnalysis with fixed strings; only the antioxidant flag
        /// matches by prefix, so any name starting with that text selects it.
        /// </summary>
        [XmlIgnore]
        public bool IsRosNative => ConcreteAnalysis == "ROS";

        [XmlIgnore]
        public bool IsRosOtmitiy => ConcreteAnalysis == "ROS отмытый";

        [XmlIgnore]
        public bool IsRosAntiokisl => ConcreteAnalysis.StartsWith("Антиокислительная активность");

        [XmlIgnore]
        public bool IsRosOksisperm => ConcreteAnalysis == "Оксисперм";

        /// <summary>
        /// The base runs first; then the first matching variant fills "-" into every field it does
        /// not use and returns. The assignments go through the setters, so the derived values are
        /// notified. The washed variant also presets the concentration to "10".
        /// </summary>
        public override void AfterInit(AnalysisViewModel model)
        {
            base.AfterInit(model);

            // The native variant keeps only Svetosumma open.
            if (IsRosNative)
            {
                AfkOtmitieSpermoMeasured = "-";
                SpermoConcentration = "-";
                AfkSemennoyPlazmi = "-";
                AfkControlSystem = "-";
                FormazanEstimation = "-";

                return;
            }

            if (IsRosOtmitiy)
            {
                Svetosumma = "-";
                SpermoConcentration = "10";
                AfkSemennoyPlazmi = "-";
                AfkControlSystem = "-";
                FormazanEstimation = "-";

                return;
            }

            // The antioxidant variant keeps the plasma and control fields, which feed Naklon.
            if (IsRosAntiokisl)
            {
                Svetosumma = "-";
                AfkOtmitieSpermoMeasured = "-";
                SpermoConcentration = "-";
                FormazanEstimation = "-";

                return;
            }

            // The last branch keeps FormazanEstimation open and needs no return.
            if (IsRosOksisperm)
            {
                Svetosumma = "-";
                AfkOtmitieSpermoMeasured = "-";
                SpermoConcentration = "-";
                AfkSemennoyPlazmi = "-";
                AfkControlSystem = "-";
            }
        }

        /// <summary>
        /// Only the four named properties are checked; every other property name counts as Ok.
        /// Derived values are checked through their getters, so they are checked as computed, not
        /// as stored.
        /// </summary>
        protected override ValidationStatus Validate(string propertyName)
        {
            if (propertyName == NameOf<Ros>.Property(x => x.Svetosumma))
            {
                return ValidationHelper.Double(Svetosumma, 0, 3, false, true).Status;
            }
            if (propertyName == NameOf<Ros>.Property(x => x.MaxSvetimost))
            {
                return ValidationHelper.Double(MaxSvetimost, 0, 2, false, true).Status;
            }
            if (propertyName == NameOf<Ros>.Property(x => x.Naklon))
            {
                // Naklon is checked against 50 and 100 with the two flags reversed from the other
                // double checks.
                return ValidationHelper.Double(Naklon, 50, 100, true, false).Status;
            }
            if (propertyName == NameOf<Ros>.Property(x => x.FormazanEstimation))
            {
                return ValidationHelper.Int(FormazanEstimation, 1, 2).Status;
            }

            return ValidationStatus.Ok;
        }

        protected override List<string> SearchDiagnoses()
        {
            var diagnoses = new List<string>();

            // When AllHasTire reports the listed fields, the result stays empty, without even the
            // "Норма" fallback. SpermoConcentration is not in the list.
            if (AllHasTire(AfkControlSystem, Svetosumma, FormazanEstimation, Naklon, MaxSvetimost, AfkSemennoyPlazmi, AfkOtmitieSpermoMeasured))
            {
                return diagnoses;
            }

            // Each threshold is tested on its own, so several findings can be added; the limits
            // include their bounds, so a Naklon of exactly 50 counts as lowered.
            if (new AnalysisValue<double>(Svetosumma).GreaterOrEq(3))
            {
                diagnoses.Add("Избыточная продукция активных форм кислорода");
            }

            if (new AnalysisValue<double>(MaxSvetimost).GreaterOrEq(2))
            {
                diagnoses.Add("Избыточная продукция активных форм кислорода. Оксидативный стресс сперматозоидов");
            }

            if (new AnalysisValue<double>(Naklon).LessOrEq(50))
            {
                diagnoses.Add("Антоксидантная активность семенной плазмы снижена");
            }

            // Scores 1 to 4 map to one text each; score 1 adds "Норма" itself, and any other value
            // adds nothing here.
            switch (new AnalysisValue<int>(FormazanEstimation).Value)
            {
                case 1:
                    diagnoses.Add("Норма");
                    break;
                case 2:
                    diagnoses.Add("Окислительные повреждения сперматозоидов в слабой степени");
                    break;
                case 3:
                    diagnoses.Add("Окислительные повреждения сперматозоидов в умеренной степени");
                    break;
                case 4:
                    diagnoses.Add("Окислительные повреждения сперматозоидов в высокой степени");
                    break;
            }

            // The fallback applies only when no rule fired, so a score of 1 with another finding
            // gives both "Норма" and that finding.
            if (diagnoses.Count == 0)
            {
                diagnoses.Add("Норма");
            }

            return diagnoses;
        }

        /// <summary>
        /// True when any argument equals "-" exactly; null, empty or padded text does not count.
        /// </summary>
        private static bool HasTire(params string[] properties)
        {
            return properties.Any(property => property == "-");
        }
    }
}
