/*
 * Holds one semen analysis form as a bindable view model: string inputs typed in the UI, totals
 * derived from them, per-field range checks, cross-field checks before saving, and a list of
 * diagnosis labels chosen by thresholds. Setters of the input fields call the private Calc methods
 * and raise change notifications for the derived fields. AfterInit fills derived fields that are
 * still blank after loading. A literal "-" in an input carries through as "-" into the derived
 * values and turns the related checks off, and ValidateBeforeSave recomputes each derived value
 * and compares it as text with what is stored.
 */
namespace WinUI.Analyses.Main
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Core.Extensions;

    using GalaSoft.MvvmLight;

    using WinUI.Utils;
    using WinUI.Validation;
    using WinUI.ViewModel.Common;

    /// <summary>
    /// Every value is kept as a string, so a field can hold empty text or "-" as well as a number;
    /// numbers are parsed only when needed, through ValidationHelper and AnalysisValue.
    /// </summary>
    [Serializable]
    public sealed class Spermogramma : ValidatableViewModel, ISpermogramma
    {
        /// <summary>
        /// Backing fields exist only for the inputs whose setters recompute totals; the derived
        /// properties are plain auto-properties and can also be set directly from the UI.
        /// </summary>
        private string fastForwardMove;

        private string golovkaDefects;

        private string hvostDefects;

        private string middlePartDefects;

        private string mixedPatology;

        private string notForwardMove;

        private string obiem;

        private string slowForwardMove;

        private string spermCountInOne;

        /// <summary>
        /// Preset text for the descriptive fields, so a new form starts filled in and VneshniyVid
        /// is non-null when SearchDiagnoses lowercases it.
        /// </summary>
        public Spermogramma()
        {
            this.VneshniyVid = "сер.-мол., гом.";
            this.Eritro = "отсутствует";
            this.Epiteali = "единичные";
            this.Lipoidi = "много";
            this.Agglutina = "отсутствует";
            this.Agrega = "отсутствует";
        }

        public string Agglutina { get; set; }

        public string Agrega { get; set; }

        public string Consistence { get; set; }

        public string Epiteali { get; set; }

        public string Eritro { get; set; }

        /// <summary>
        /// Fast movement feeds both ProgressMovement (fast + slow) and NotSpermoMove (100 minus
        /// fast, slow and not-forward), so both are recomputed and announced on each set.
        /// </summary>
        public string FastForwardMove
        {
            get => this.fastForwardMove;
            set
            {
                this.fastForwardMove = value;
                this.ProgressMovement = this.CalcProgressMovement();
                this.NotSpermoMove = this.CalcNotSpermoMove();
                this.RaisePropertyChanged(() => this.ProgressMovement);
                this.RaisePropertyChanged(() => this.NotSpermoMove);
            }
        }

        /// <summary>
        /// PatologyForms must be recomputed before NormalForms, because CalcNormalForms reads the
        /// PatologyForms property; in the other order NormalForms would be built from the previous
        /// sum. The other three defect setters keep the same order.
        /// </summary>
        public string GolovkaDefects
        {
            get => this.golovkaDefects;
            set
            {
                this.golovkaDefects = value;
                this.PatologyForms = this.CalcPatologyForms();
                this.NormalForms = this.CalcNormalForms();
                this.RaisePropertyChanged(() => this.PatologyForms);
                this.RaisePropertyChanged(() => this.NormalForms);
            }
        }

        public string HvostDefects
        {
            get => this.hvostDefects;
            set
            {
                this.hvostDefects = value;
                this.PatologyForms = this.CalcPatologyForms();
                this.NormalForms = this.CalcNormalForms();
                this.RaisePropertyChanged(() => this.PatologyForms);
                this.RaisePropertyChanged(() => this.NormalForms);
            }
        }

        public string Jiznesposob { get; set; }

        public string Leiko { get; set; }

        public string Lipoidi { get; set; }

        public string MiddlePartDefects
        {
            get => this.middlePartDefects;
            set
            {
                this.middlePartDefects = value;
                this.PatologyForms = this.CalcPatologyForms();
                this.NormalForms = this.CalcNormalForms();
                this.RaisePropertyChanged(() => this.PatologyForms);
                this.RaisePropertyChanged(() => this.NormalForms);
            }
        }

        public string MixedPatology
        {
            get => this.mixedPatology;
            set
            {
                this.mixedPatology = value;
                this.PatologyForms = this.CalcPatologyForms();
                this.NormalForms = this.CalcNormalForms();
                this.RaisePropertyChanged(() => this.PatologyForms);
                this.RaisePropertyChanged(() => this.NormalForms);
            }
        }

        public string NezrelieKletki { get; set; }

        public string NormalForms { get; set; }

        /// <summary>
        /// Only NotSpermoMove depends on this value; ProgressMovement counts fast and slow movement
        /// alone.
        /// </summary>
        public string NotForwardMove
        {
            get => this.notForwardMove;
            set
            {
                this.notForwardMove = value;
                this.NotSpermoMove = this.CalcNotSpermoMove();
                this.RaisePropertyChanged(() => this.NotSpermoMove);
            }
        }

        /// <summary>
        /// Derived, but ValidateBeforeSave does not compare it with CalcNotSpermoMove; it is
        /// checked only through CalcMoveSumIsOk, so any value that makes the four movement kinds
        /// total 100 passes.
        /// </summary>
        public string NotSpermoMove { get; set; }

        /// <summary>
        /// SpermCountAll is the product of Obiem and SpermCountInOne, so a change to either one
        /// recomputes it.
        /// </summary>
        public string Obiem
        {
            get => this.obiem;
            set
            {
                this.obiem = value;
                this.SpermCountAll = this.CalcSpermCountAll();
                this.RaisePropertyChanged(() => this.SpermCountAll);
            }
        }

        public string PatologyForms { get; set; }

        public string Ph { get; set; }

        public string ProgressMovement { get; set; }

        public string Razjijenie { get; set; }

        public string SlowForwardMove
        {
            get => this.slowForwardMove;
            set
            {
                this.slowForwardMove = value;
                this.ProgressMovement = this.CalcProgressMovement();
                this.NotSpermoMove = this.CalcNotSpermoMove();
                this.RaisePropertyChanged(() => this.ProgressMovement);
                this.RaisePropertyChanged(() => this.NotSpermoMove);
            }
        }

        public string SpermCountAll { get; set; }

        public string SpermCountInOne
        {
            get => this.spermCountInOne;
            set
            {
                this.spermCountInOne = value;
                this.SpermCountAll = this.CalcSpermCountAll();
                this.RaisePropertyChanged(() => this.SpermCountAll);
            }
        }

        public string VneshniyVid { get; set; }

        /// <summary>
        /// Derived fields are computed only when blank, so non-empty values loaded with the form
        /// are kept even if they disagree with the inputs; ValidateBeforeSave catches such
        /// mismatches later. PatologyForms is filled before NormalForms because the second is
        /// derived from the first.
        /// </summary>
        public override void AfterInit(AnalysisViewModel model)
        {
            if (string.IsNullOrWhiteSpace(this.NotSpermoMove))
            {
                this.NotSpermoMove = this.CalcNotSpermoMove();
            }

            if (string.IsNullOrWhiteSpace(this.PatologyForms))
            {
                this.PatologyForms = this.CalcPatologyForms();
            }

            if (string.IsNullOrWhiteSpace(this.NormalForms))
            {
                this.NormalForms = this.CalcNormalForms();
            }

            if (string.IsNullOrWhiteSpace(this.ProgressMovement))
            {
                this.ProgressMovement = this.CalcProgressMovement();
            }

            if (string.IsNullOrWhiteSpace(this.SpermCountAll))
            {
                this.SpermCountAll = this.CalcSpermCountAll();
            }

            base.AfterInit(model);
        }

        /// <summary>
        /// Checks run in this order, and the first one to fail shows a single popup and stops the
        /// save. Comparisons are plain string equality against freshly formatted numbers, so a
        /// stored "35.0" fails against a computed "35".
        /// </summary>
        public override bool ValidateBeforeSave()
        {
            if (this.CalcPatologyForms() != this.PatologyForms)
            {
                PopupMessageManager.Warning("Неверное значение патологических форм!\nЭто сумма всех дефектов + смешанная патология");
                return false;
            }

            if (this.CalcNormalForms() != this.NormalForms)
            {
                PopupMessageManager.Warning("Неверное значение нормальных форм!\nВ сумме с патологическими должны давать 100%");
                return false;
            }

            if (this.CalcProgressMovement() != this.ProgressMovement)
            {
                PopupMessageManager.Warning("Неверное значение прогрессивной подвижности!\nЭто сумма быстрого и медленного прямолинейных движений");
                return false;
            }

            // Example: fast 20, slow 15, not-forward 10 and NotSpermoMove 55 total 100 and pass.
            if (!this.CalcMoveSumIsOk())
            {
                PopupMessageManager.Warning("Неверная кинезисограмма!\nСумма движений + неподвижные сперматозоиды должна составлять 100%");
                return false;
            }

            if (this.CalcSpermCountAll() != this.SpermCountAll)
            {
                PopupMessageManager.Warning("Неверное значение общего количества сперматозоидов!\nЭто произведение объема на содержание сперматозоидов в 1мл эякулята");
                return false;
            }

            // CheckKinezisogramma returns true when the rule is broken, which is why this
            // condition is not negated.
            if (this.CheckKinezisogramma())
            {
                PopupMessageManager.Warning("Сумма быстрого приямолинейного, медленного и непрямолинейного движений в Кинезисограмме не может быть больше Жизнеспособности");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps each property name to a ValidationHelper range check and returns its Status;
        /// percentage fields are parsed as Int, measured quantities as Double, and any property not
        /// listed here is reported as Ok.
        /// </summary>
        protected override ValidationStatus Validate(string propertyName)
        {
            if (propertyName == NameOf<Spermogramma>.Property(x => x.Obiem))
            {
                return ValidationHelper.Double(this.Obiem, 1.5).Status;
            }

            if (propertyName == NameOf<Spermogramma>.Property(x => x.Consistence))
            {
                return ValidationHelper.Double(this.Consistence, 0.1, 0.5).Status;
            }

            if (propertyName == NameOf<Spermogramma>.Property(x => x.Ph))
            {
                return ValidationHelper.Double(this.Ph, 7.2, 7.8).Status;
            }

            if (propertyName == NameOf<Spermogramma>.Property(x => x.SpermCountInOne))
            {
                return ValidationHelper.Double(this.SpermCountInOne, 15).Status;
            }

            if (propertyName == NameOf<Spermogramma>.Property(x => x.SpermCountAll))
            {
                return ValidationHelper.Double(this.SpermCountAll, 39).Status;
            }

            if (propertyName == NameOf<Spermogramma>.Property(x => x.ProgressMovement))
            {
                return ValidationHelper.Int(this.ProgressMovement, 32).Status;
            }

            if (propertyName == NameOf<Spermogramma>.Property(x => x.FastForwardMove))
            {
                return ValidationHelper.Int(this.FastForwardMove, 0, 100).Status;
            }

            if (propertyName == NameOf<Spermogramma>.Property(x => x.SlowForwardMove))
            {
                return ValidationHelper.Int(this.SlowForwardMove, 0, 100).Status;
            }

            if (propertyName == NameOf<Spermogramma>.Property(x => x.NotForwardMove))
            {
                return ValidationHelper.Int(this.NotForwardMove, 0, 100).Status;
            }

            if (propertyName == NameOf<Spermogramma>.Property(x => x.NotSpermoMove))
            {
                return ValidationHelper.Int(this.NotSpermoMove, 0, 100).Status;
            }

            if (propertyName == NameOf<Spermogramma>.Property(x => x.Jiznesposob))
            {
                return ValidationHelper.Int(this.Jiznesposob, 58, 100).Status;
            }

            if (propertyName == NameOf<Spermogramma>.Property(x => x.NormalForms))
            {
                return ValidationHelper.Int(this.NormalForms, 14, 100).Status;
            }

            if (propertyName == NameOf<Spermogramma>.Property(x => x.PatologyForms))
            {
                return ValidationHelper.Int(this.PatologyForms, 0, 86).Status;
            }

            if (propertyName == NameOf<Spermogramma>.Property(x => x.GolovkaDefects))
            {
                return ValidationHelper.Int(this.GolovkaDefects, 0, 100).Status;
            }

            if (propertyName == NameOf<Spermogramma>.Property(x => x.MiddlePartDefects))
            {
                return ValidationHelper.Int(this.MiddlePartDefects, 0, 100).Status;
            }

            if (propertyName == NameOf<Spermogramma>.Property(x => x.HvostDefects))
            {
                return ValidationHelper.Int(this.HvostDefects, 0, 100).Status;
            }

            if (propertyName == NameOf<Spermogramma>.Property(x => x.MixedPatology))
            {
                return ValidationHelper.Int(this.MixedPatology, 0, 100).Status;
            }

            if (propertyName == NameOf<Spermogramma>.Property(x => x.Leiko))
            {
                return ValidationHelper.Double(this.Leiko, 0, 1, false, true).Status;
            }

            return ValidationStatus.Ok;
        }

        protected override List<string> SearchDiagnoses()
        {
            var diagnoses = new List<string>();

            // Forms whose ConcreteAnalysis contains "по Крюгеру" get no diagnoses at all.
            if (this.ConcreteAnalysis.Contains("по Крюгеру"))
            {
                return diagnoses;
            }

            // A dash in Obiem yields this single label and skips every other rule.
            if (HasTire(this.Obiem))
            {
                diagnoses.Add("Аспермия");
                return diagnoses;
            }

            var progress = new AnalysisValue<double>(this.ProgressMovement);
            var normal = new AnalysisValue<double>(this.NormalForms);
            var patology = new AnalysisValue<double>(this.PatologyForms);
            var spermCountInOne = new AnalysisValue<double>(this.SpermCountInOne);

            if (new AnalysisValue<double>(this.Obiem).Less(1.5))
            {
                diagnoses.Add("Олигоспермия");
            }

            var vneshniyVid = this.VneshniyVid.ToLower();
            if (vneshniyVid.Contains("розовая гомогенная") || vneshniyVid.Contains("красная гомогенная") || vneshniyVid.Contains("бурая гомогенная"))
            {
                diagnoses.Add("Гемоспермия");
            }

            if (new AnalysisValue<double>(this.Consistence).Greater(0.5))
            {
                diagnoses.Add("Вискозипатия");
            }

            // The four combined cases are tried in order and at most one of them adds a label;
            // only when none matches does the else branch test each criterion on its own. Example:
            // SpermCountInOne 10, ProgressMovement 40, NormalForms 10, PatologyForms 90 fails the
            // first two tests and matches the third.
            if (progress.Less(32) && normal.Less(14) && patology.Greater(86) && spermCountInOne.GreaterOrEq(15))
            {
                diagnoses.Add("Астенотератозооспермия");
            }
            else if (spermCountInOne.Less(15) && progress.Less(32) && normal.GreaterOrEq(14))
            {
                diagnoses.Add("Олигоастенозооспермия");
            }
            else if (spermCountInOne.Less(15) && normal.Less(14) && patology.Greater(86) && progress.GreaterOrEq(32))
            {
                diagnoses.Add("Олиготератозооспермия");
            }
            else if (spermCountInOne.Less(15) && normal.Less(14) && patology.Greater(86) && progress.Less(32))
            {
                diagnoses.Add("Олигоастенотератозооспермия");
            }
            else
            {
                if (spermCountInOne.Less(15))
                {
                    diagnoses.Add("Олигозооспермия");
                }

                // Low SpermCountAll adds the same label as low SpermCountInOne, and each condition
                // is tested independently.
                if (new AnalysisValue<double>(this.SpermCountAll).Less(39))
                {
                    diagnoses.Add("Олигозооспермия");
                }

                if (progress.Less(32))
                {
                    diagnoses.Add("Астенозооспермия");
                }

                // Parsed as int and compared exactly, so only a NotSpermoMove of exactly 100 adds
                // this label.
                if (new AnalysisValue<int>(this.NotSpermoMove).Value == 100)
                {
                    diagnoses.Add("Акинозооспермия");
                }

                if (normal.Less(14))
                {
                    diagnoses.Add("Тератозооспермия");
                }
            }

            // Jiznesposob and Leiko are checked whichever branch above was taken.
            if (new AnalysisValue<double>(this.Jiznesposob).Less(58))
            {
                diagnoses.Add("Некрозооспермия");
            }

            if (new AnalysisValue<double>(this.Leiko).GreaterOrEq(1))
            {
                diagnoses.Add("Пиоспермия");
            }

            // The normal label needs no earlier label ending in "зооспермия" and no dash in the
            // listed fields. Labels ending only in "спермия", such as the volume, colour and Leiko
            // ones, do not block it, so it can appear together with them.
            if (diagnoses.All(x => !x.EndsWith("зооспермия")) && !HasTire(this.ProgressMovement)
                && !HasTire(this.Jiznesposob) && !HasTire(this.NormalForms) && !HasTire(this.PatologyForms) && !HasTire(this.SpermCountAll)
                && !HasTire(this.SpermCountInOne))
            {
                diagnoses.Add("Нормозооспермия");
            }

            return diagnoses;
        }

        /// <summary>
        /// True when any argument is exactly "-"; called with no arguments it returns false.
        /// </summary>
        private static bool HasTire(params string[] properties)
        {
            return properties.Any(property => property == "-");
        }

        /// <summary>
        /// A dash in any of the four movement fields skips the check by reporting success. When
        /// none of the four parses, the sum is treated as wrong. Otherwise the four Result values
        /// must add up to exactly 100.
        /// </summary>
        private bool CalcMoveSumIsOk()
        {
            if (HasTire(this.FastForwardMove, this.SlowForwardMove, this.NotForwardMove, this.NotSpermoMove))
            {
                return true;
            }

            var fast = ValidationHelper.Int(this.FastForwardMove);
            var slow = ValidationHelper.Int(this.SlowForwardMove);
            var notForward = ValidationHelper.Int(this.NotForwardMove);
            var notMove = ValidationHelper.Int(this.NotSpermoMove);

            if (!fast.HasValue && !slow.HasValue && !notForward.HasValue && !notMove.HasValue)
            {
                return false;
            }

            return fast.Result + slow.Result + notForward.Result + notMove.Result == 100;
        }

        /// <summary>
        /// The complement of PatologyForms to 100: a PatologyForms of "40" gives "60". A dash gives
        /// a dash, and an unparsable value gives an empty string.
        /// </summary>
        private string CalcNormalForms()
        {
            if (HasTire(this.PatologyForms))
            {
                return "-";
            }

            var patology = ValidationHelper.Int(this.PatologyForms);
            if (!patology.HasValue)
            {
                return string.Empty;
            }

            return (100 - patology.Result).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Fills in the still-unassigned share: fast 20, slow 15 and not-forward 10 give "55". A
        /// dash in any of the three inputs gives a dash, and an empty string is returned only when
        /// none of them parses.
        /// </summary>
        private string CalcNotSpermoMove()
        {
            if (HasTire(this.FastForwardMove, this.SlowForwardMove, this.NotForwardMove))
            {
                return "-";
            }

            var fast = ValidationHelper.Int(this.FastForwardMove);
            var slow = ValidationHelper.Int(this.SlowForwardMove);
            var notForward = ValidationHelper.Int(this.NotForwardMove);

            if (!fast.HasValue && !slow.HasValue && !notForward.HasValue)
            {
                return string.Empty;
            }

            return (100 - fast.Result - slow.Result - notForward.Result).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Sum of the four defect kinds: 10 + 5 + 5 + 20 gives "40". A dash in any of them gives a
        /// dash, and an empty string is returned only when none of the four parses.
        /// </summary>
        private string CalcPatologyForms()
        {
            if (HasTire(this.GolovkaDefects, this.MiddlePartDefects, this.HvostDefects, this.MixedPatology))
            {
                return "-";
            }

            var golovka = ValidationHelper.Int(this.GolovkaDefects);
            var middlePart = ValidationHelper.Int(this.MiddlePartDefects);
            var hvost = ValidationHelper.Int(this.HvostDefects);
            var mixed = ValidationHelper.Int(this.MixedPatology);

            if (!golovka.HasValue && !middlePart.HasValue && !hvost.HasValue && !mixed.HasValue)
            {
                return string.Empty;
            }

            return (golovka.Result + middlePart.Result + hvost.Result + mixed.Result).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Sum of fast and slow forward movement: 20 and 15 give "35". A dash in either gives a
        /// dash, and an empty string is returned only when neither parses.
        /// </summary>
        private string CalcProgressMovement()
        {
            if (HasTire(this.FastForwardMove, this.SlowForwardMove))
            {
                return "-";
            }

            var fast = ValidationHelper.Int(this.FastForwardMove);
            var slow = ValidationHelper.Int(this.SlowForwardMove);

            if (!fast.HasValue && !slow.HasValue)
            {
                return string.Empty;
            }

            return (fast.Result + slow.Result).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Only a dash in SpermCountInOne gives a dash here. Both values must parse, otherwise the
        /// result is empty. The product is rounded to three decimals and formatted in the current
        /// culture, for example 2.5 × 16.3 gives 40.75. Any exception raised while parsing or
        /// multiplying also yields an empty string.
        /// </summary>
        private string CalcSpermCountAll()
        {
            if (HasTire(this.SpermCountInOne))
            {
                return "-";
            }

            try
            {
                var obiem = ValidationHelper.Double(this.Obiem);
                var count = ValidationHelper.Double(this.SpermCountInOne);
                if (!obiem.HasValue || !count.HasValue)
                {
                    return string.Empty;
                }

                return Math.Round(obiem.Result * count.Result, 3).ToString(CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns true when the rule is broken: fast + slow + not-forward movement exceeds
        /// Jiznesposob. Example: 20 + 15 + 10 = 45 against a Jiznesposob of 40 returns true and
        /// blocks saving. A dash in any of the four fields, or none of them parsing, returns false.
        /// </summary>
        private bool CheckKinezisogramma()
        {
            if (HasTire(this.FastForwardMove, this.SlowForwardMove, this.NotForwardMove, this.Jiznesposob))
            {
                return false;
            }

            var fast = ValidationHelper.Int(this.FastForwardMove);
            var slow = ValidationHelper.Int(this.SlowForwardMove);
            var notForward = ValidationHelper.Int(this.NotForwardMove);
            var jiznesposob = ValidationHelper.Int(this.Jiznesposob);

            if (!fast.HasValue && !slow.HasValue && !notForward.HasValue && !jiznesposob.HasValue)
            {
                return false;
            }

            return fast.Result + slow.Result + notForward.Result > jiznesposob.Result;
        }
    }
}
