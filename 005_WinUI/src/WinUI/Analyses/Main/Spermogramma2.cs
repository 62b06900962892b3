/*
 * Keeps one semen-analysis form as bindable string fields, derives totals from the entered values,
 * checks that they agree before saving, and builds a list of diagnosis strings. Setters on the
 * input fields recompute the derived fields through the private Calc methods and raise change
 * notifications for them. AfterInit fills derived fields only when they are blank, so stored
 * values are kept. ValidateBeforeSave recomputes every derived value and rejects a mismatch,
 * Validate checks one property at a time, and SearchDiagnoses turns the values into diagnosis
 * strings. A dash ("-") in an input is treated as a marker and carried through to the derived
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Core.Extensions;
using GalaSoft.MvvmLight;
using WinUI.Utils;
using WinUI.Validation;
using WinUI.ViewModel.Common;

namespace WinUI.Analyses.Main
{
    /// <summary>
    /// Every value is held as a string, so user text, a dash marker or a blank can sit in any
    /// field; numbers are parsed only when needed, through ValidationHelper and AnalysisValue.
    /// </summary>
    [Serializable]
    public sealed class Spermogramma2 : ValidatableViewModel, ISpermogramma
    {
        /// <summary>
        /// These thresholds are shared by Validate and SearchDiagnoses, so changing one changes
        /// both the field check and the diagnosis rule that uses it.
        /// </summary>
        private const int ProgressMovementDefault = 30;
        private const double ObiemDefault = 1.4;
        private const double SpermCountInOneDefault = 16;
        private const int JiznesposobDefault = 54;
        /// <summary>
        /// Only the fields that feed a calculation have backing fields, because their setters must
        /// recompute dependants; every other property is a plain auto-property.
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
        /// Descriptive text fields start with preset wording, so VneshniyVid is non-empty from the
        /// start when SearchDiagnoses lower-cases it.
        /// </summary>
        public Spermogramma2()
        {
            VneshniyVid = "сер.-мол., гом.";
            Eritro = "отсутствует";
            Epiteali = "единичные";
            Lipoidi = "много";
            Agglutina = "отсутствует";
            Agrega = "отсутствует";
        }

        public string Agglutina { get; set; }
        public string Agrega { get; set; }
        public string Consistence { get; set; }
        public string Epiteali { get; set; }
        public string Eritro { get; set; }

        /// <summary>
        /// Both ProgressMovement and NotSpermoMove read this value, so both are recomputed here.
        /// Notifications are raised for those two derived properties, not for this one.
        /// </summary>
        public string FastForwardMove
        {
            get { return fastForwardMove; }
            set
            {
                fastForwardMove = value;
                ProgressMovement = CalcProgressMovement();
                NotSpermoMove = CalcNotSpermoMove();
                RaisePropertyChanged(() => ProgressMovement);
                RaisePropertyChanged(() => NotSpermoMove);
            }
        }

        /// <summary>
        /// PatologyForms must be recomputed before NormalForms, because CalcNormalForms reads the
        /// PatologyForms value just set. Swapping the two lines would leave NormalForms one edit
        /// behind. The same order holds in the other three defect setters.
        /// </summary>
        public string GolovkaDefects
        {
            get { return golovkaDefects; }
            set
            {
                golovkaDefects = value;
                PatologyForms = CalcPatologyForms();
                NormalForms = CalcNormalForms();
                RaisePropertyChanged(() => PatologyForms);
                RaisePropertyChanged(() => NormalForms);
            }
        }

        public string HvostDefects
        {
            get { return hvostDefects; }
            set
            {
                hvostDefects = value;
                PatologyForms = CalcPatologyForms();
                NormalForms = CalcNormalForms();
                RaisePropertyChanged(() => PatologyForms);
                RaisePropertyChanged(() => NormalForms);
            }
        }

        public string Jiznesposob { get; set; }
        public string Leiko { get; set; }
        public string Lipoidi { get; set; }

        public string MiddlePartDefects
        {
            get { return middlePartDefects; }
            set
            {
                middlePartDefects = value;
                PatologyForms = CalcPatologyForms();
                NormalForms = CalcNormalForms();
                RaisePropertyChanged(() => PatologyForms);
                RaisePropertyChanged(() => NormalForms);
            }
        }

        public string MixedPatology
        {
            get { return mixedPatology; }
            set
            {
                mixedPatology = value;
                PatologyForms = CalcPatologyForms();
                NormalForms = CalcNormalForms();
                RaisePropertyChanged(() => PatologyForms);
                RaisePropertyChanged(() => NormalForms);
            }
        }

        public string NezrelieKletki { get; set; }
        /// <summary>
        /// NormalForms, NotSpermoMove, PatologyForms, ProgressMovement and SpermCountAll have
        /// public setters, so a user can overwrite a computed value; ValidateBeforeSave catches any
        /// that no longer match a recomputation.
        /// </summary>
        public string NormalForms { get; set; }

        /// <summary>
        /// This value takes part in NotSpermoMove but not in ProgressMovement, which is only the
        /// sum of the two forward-move fields.
        /// </summary>
        public string NotForwardMove
        {
            get { return notForwardMove; }
            set
            {
                notForwardMove = value;
                NotSpermoMove = CalcNotSpermoMove();
                RaisePropertyChanged(() => NotSpermoMove);
            }
        }

        public string NotSpermoMove { get; set; }

        /// <summary>
        /// SpermCountAll depends on both Obiem and SpermCountInOne, so either setter recomputes it.
        /// </summary>
        public string Obiem
        {
            get { return obiem; }
            set
            {
                obiem = value;
                SpermCountAll = CalcSpermCountAll();
                RaisePropertyChanged(() => SpermCountAll);
            }
        }

        public string PatologyForms { get; set; }
        public string Ph { get; set; }
        public string ProgressMovement { get; set; }
        public string Razjijenie { get; set; }

        public string SlowForwardMove
        {
            get { return slowForwardMove; }
            set
            {
                slowForwardMove = value;
                ProgressMovement = CalcProgressMovement();
                NotSpermoMove = CalcNotSpermoMove();
                RaisePropertyChanged(() => ProgressMovement);
                RaisePropertyChanged(() => NotSpermoMove);
            }
        }

        public string SpermCountAll { get; set; }

        public string SpermCountInOne
        {
            get { return spermCountInOne; }
            set
            {
                spermCountInOne = value;
                SpermCountAll = CalcSpermCountAll();
                RaisePropertyChanged(() => SpermCountAll);
            }
        }

        public string VneshniyVid { get; set; }

        /// <summary>
        /// Blank derived fields are filled in, but values that are already present are kept even if
        /// they disagree with the inputs. PatologyForms is filled before NormalForms because the
        /// latter reads it. The base call comes last, so it sees the completed fields.
        /// </summary>
        public override void AfterInit(AnalysisViewModel model)
        {
            if (String.IsNullOrWhiteSpace(NotSpermoMove))
            {
                NotSpermoMove = CalcNotSpermoMove();
            }
            if (String.IsNullOrWhiteSpace(PatologyForms))
            {
                PatologyForms = CalcPatologyForms();
            }
            if (String.IsNullOrWhiteSpace(NormalForms))
            {
                NormalForms = CalcNormalForms();
            }
            if (String.IsNullOrWhiteSpace(ProgressMovement))
            {
                ProgressMovement = CalcProgressMovement();
            }
            if (String.IsNullOrWhiteSpace(SpermCountAll))
            {
                SpermCountAll = CalcSpermCountAll();
            }
            base.AfterInit(model);
        }

        /// <summary>
        /// The checks run in a fixed order and stop at the first failure, which shows one warning
        /// and returns false. Derived fields are compared as strings with their recomputed text, so
        /// a value must match exactly: with patology at 12, NormalForms must be exactly "88".
        /// </summary>
        public override Boolean ValidateBeforeSave()
        {
            if (CalcPatologyForms() != PatologyForms)
            {
                PopupMessageManager.Warning("Неверное значение патологических форм!\nЭто сумма всех дефектов + смешанная патология");
                return false;
            }
            if (CalcNormalForms() != NormalForms)
            {
                PopupMessageManager.Warning("Неверное значение нормальных форм!\nВ сумме с патологическими должны давать 100%");
                return false;
            }
            if (CalcProgressMovement() != ProgressMovement)
            {
                PopupMessageManager.Warning("Неверное значение прогрессивной подвижности!\nЭто сумма быстрого и медленного прямолинейных движений");
                return false;
            }
            if (!CalcMoveSumIsOk())
            {
                PopupMessageManager.Warning("Неверная кинезисограмма!\nСумма движений + неподвижные сперматозоиды должна составлять 100%");
                return false;
            }
            if (CalcSpermCountAll() != SpermCountAll)
            {
                PopupMessageManager.Warning("Неверное значение общего количества сперматозоидов!\nЭто произведение объема на содержание сперматозоидов в 1мл эякулята");
                return false;
            }
            // CheckKinezisogramma returns true when the limit is exceeded, so here true means
            // failure, unlike CalcMoveSumIsOk above.
            if (CheckKinezisogramma())
            {
                PopupMessageManager.Warning("Сумма быстрого приямолинейного, медленного и непрямолинейного движений в Кинезисограмме не может быть больше Жизнеспособности");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each property name maps to one parse-and-range check through ValidationHelper, using the
        /// numeric limits written at each call. Any name that is not listed, including the
        /// descriptive text fields, passes as Ok.
        /// </summary>
        protected override ValidationStatus Validate(string propertyName)
        {
            if (propertyName == NameOf<Spermogramma2>.Property(x => x.Obiem))
            {
                return ValidationHelper.Double(Obiem, ObiemDefault).Status;
            }
            if (propertyName == NameOf<Spermogramma2>.Property(x => x.Consistence))
            {
                return ValidationHelper.Double(Consistence, 0.1, 0.5).Status;
            }
            if (propertyName == NameOf<Spermogramma2>.Property(x => x.Ph))
            {
                return ValidationHelper.Double(Ph, 7.2, 7.8).Status;
            }
            if (propertyName == NameOf<Spermogramma2>.Property(x => x.SpermCountInOne))
            {
                return ValidationHelper.Double(SpermCountInOne, SpermCountInOneDefault).Status;
            }
            if (propertyName == NameOf<Spermogramma2>.Property(x => x.SpermCountAll))
            {
                return ValidationHelper.Double(SpermCountAll, 39).Status;
            }
            if (propertyName == NameOf<Spermogramma2>.Property(x => x.ProgressMovement))
            {
                return ValidationHelper.Int(ProgressMovement, ProgressMovementDefault).Status;
            }
            if (propertyName == NameOf<Spermogramma2>.Property(x => x.FastForwardMove))
            {
                return ValidationHelper.Int(FastForwardMove, 0, 100).Status;
            }
            if (propertyName == NameOf<Spermogramma2>.Property(x => x.SlowForwardMove))
            {
                return ValidationHelper.Int(SlowForwardMove, 0, 100).Status;
            }
            if (propertyName == NameOf<Spermogramma2>.Property(x => x.NotForwardMove))
            {
                return ValidationHelper.Int(NotForwardMove, 0, 100).Status;
            }
            if (propertyName == NameOf<Spermogramma2>.Property(x => x.Jiznesposob))
            {
                return ValidationHelper.Int(Jiznesposob, JiznesposobDefault, 100).Status;
            }
            if (propertyName == NameOf<Spermogramma2>.Property(x => x.NormalForms))
            {
                return ValidationHelper.Int(NormalForms, 4, 100).Status;
            }
            if (propertyName == NameOf<Spermogramma2>.Property(x => x.PatologyForms))
            {
                return ValidationHelper.Int(PatologyForms, 0, 96).Status;
            }
            if (propertyName == NameOf<Spermogramma2>.Property(x => x.GolovkaDefects))
            {
                return ValidationHelper.Int(GolovkaDefects, 0, 100).Status;
            }
            if (propertyName == NameOf<Spermogramma2>.Property(x => x.MiddlePartDefects))
            {
                return ValidationHelper.Int(MiddlePartDefects, 0, 100).Status;
            }
            if (propertyName == NameOf<Spermogramma2>.Property(x => x.HvostDefects))
            {
                return ValidationHelper.Int(HvostDefects, 0, 100).Status;
            }
            if (propertyName == NameOf<Spermogramma2>.Property(x => x.MixedPatology))
            {
                return ValidationHelper.Int(MixedPatology, 0, 100).Status;
            }
            if (propertyName == NameOf<Spermogramma2>.Property(x => x.Leiko))
            {
                // Unlike the other checks, this one passes two extra flags to
                // ValidationHelper.Double.
                return ValidationHelper.Double(Leiko, 0, 1, false, true).Status;
            }
            return ValidationStatus.Ok;
        }

        /// <summary>
        /// Builds the diagnosis list from the current field values; the same string can appear
        /// twice.
        /// </summary>
        protected override List<String> SearchDiagnoses()
        {
            var result = new List<String>();
            // A ConcreteAnalysis containing this text gets no diagnoses at all.
            if (ConcreteAnalysis.Contains("по Крюгеру"))
            {
                return result;
            }
            // A dash in Obiem yields this single diagnosis and skips every other rule.
            if (HasTire(Obiem))
            {
                result.Add("Аспермия");
                return result;
            }

            // Parsed once here because several branches below test the same four values.
            var progress = new AnalysisValue<Double>(ProgressMovement);
            var normal = new AnalysisValue<Double>(NormalForms);
            var patology = new AnalysisValue<Double>(PatologyForms);
            var spermCountInOne = new AnalysisValue<Double>(SpermCountInOne);

            if (new AnalysisValue<Double>(Obiem).Less(ObiemDefault))
            {
                result.Add("Олигоспермия");
            }

            var vidSpermy = VneshniyVid.ToLower();
            if (vidSpermy.Contains("розовая гомогенная") || vidSpermy.Contains("красная гомогенная") || vidSpermy.Contains("бурая гомогенная"))
            {
                result.Add("Гемоспермия");
            }
            if (new AnalysisValue<Double>(Consistence).Greater(0.5))
            {
                result.Add("Вискозипатия");
            }
            // Only the first matching branch of this chain runs, so the four combined diagnoses
            // exclude each other and exclude the separate checks in the final else. For example,
            // progress 20, normal 2, patology 98 and spermCountInOne 20 give only the first
            // combined string.
            if (progress.Less(ProgressMovementDefault) && normal.Less(4) && patology.Greater(96) && spermCountInOne.GreaterOrEq(SpermCountInOneDefault))
            {
                result.Add("Астенотератозооспермия");
            }
            else if (spermCountInOne.Less(SpermCountInOneDefault) && progress.Less(ProgressMovementDefault) && normal.GreaterOrEq(4))
            {
                result.Add("Олигоастенозооспермия");
            }
            else if (spermCountInOne.Less(SpermCountInOneDefault) && normal.Less(4) && patology.Greater(96) && progress.GreaterOrEq(ProgressMovementDefault))
            {
                result.Add("Олиготератозооспермия");
            }
            else if (spermCountInOne.Less(SpermCountInOneDefault) && normal.Less(4) && patology.Greater(96) && progress.Less(ProgressMovementDefault))
            {
                result.Add("Олигоастенотератозооспермия");
            }
            else
            {
                // This check and the SpermCountAll check below add the same string, so both can
                // fire and produce a duplicate entry.
                if (spermCountInOne.Less(SpermCountInOneDefault))
                {
                    result.Add("Олигозооспермия");
                }
                if (new AnalysisValue<Double>(SpermCountAll).Less(39))
                {
                    result.Add("Олигозооспермия");
                }
                if (progress.Less(ProgressMovementDefault))
                {
                    result.Add("Астенозооспермия");
                }
                // Only an exact parsed value of 100 counts here, unlike the threshold comparisons
                // around it.
                if (new AnalysisValue<Int32>(NotSpermoMove).Value == 100)
                {
                    result.Add("Акинозооспермия");
                }
                if (normal.Less(4))
                {
                    result.Add("Тератозооспермия");
                }
            }

            // These two rules run after the chain regardless of which branch was taken.
            if (new AnalysisValue<Double>(Jiznesposob).Less(JiznesposobDefault))
            {
                result.Add("Некрозооспермия");
            }
            if (new AnalysisValue<Double>(Leiko).GreaterOrEq(1))
            {
                result.Add("Пиоспермия");
            }
            // The normal result is added only when no entry so far ends with "зооспермия" and none
            // of the listed fields holds a dash. Entries such as "Олигоспермия" or "Пиоспермия" do
            // not end that way, so they can appear alongside it.
            if (result.All(x => !x.EndsWith("зооспермия")) &&
                !HasTire(ProgressMovement) && !HasTire(Jiznesposob) &&
                !HasTire(NormalForms) && !HasTire(PatologyForms) &&
                !HasTire(SpermCountAll) && !HasTire(SpermCountInOne))
            {
                result.Add("Нормозооспермия");
            }
            return result;
        }

        /// <summary>
        /// True when any argument equals exactly "-"; spaces around the dash or a null do not
        /// count.
        /// </summary>
        private static Boolean HasTire(params String[] properties)
        {
            return properties.Any(property => property == "-");
        }

        /// <summary>
        /// Any dash skips the check by returning true. If none of the four values parses, the
        /// result is false. Otherwise the parsed results must total exactly 100: 20 + 15 + 10 + 55
        /// passes, while 20 + 15 + 10 + 50 fails.
        /// </summary>
        private Boolean CalcMoveSumIsOk()
        {
            if (HasTire(FastForwardMove, SlowForwardMove, NotForwardMove, NotSpermoMove))
            {
                return true;
            }
            var fast = ValidationHelper.Int(FastForwardMove);
            var slow = ValidationHelper.Int(SlowForwardMove);
            var notForward = ValidationHelper.Int(NotForwardMove);
            var notMove = ValidationHelper.Int(NotSpermoMove);
            if (!fast.HasValue && !slow.HasValue && !notForward.HasValue && !notMove.HasValue)
            {
                return false;
            }
            return fast.Result + slow.Result + notForward.Result + notMove.Result == 100;
        }

        /// <summary>
        /// A dash in PatologyForms carries into NormalForms as a dash, and an unparsable value
        /// gives an empty string. Otherwise the result is the complement to 100, so 12 gives "88".
        /// </summary>
        private String CalcNormalForms()
        {
            if (HasTire(PatologyForms))
            {
                return "-";
            }
            var patology = ValidationHelper.Int(PatologyForms);
            if (!patology.HasValue)
            {
                return "";
            }
            return (100 - patology.Result).ToString();
        }

        /// <summary>
        /// A dash in any of the three move fields yields a dash. If none of them parses, the result
        /// is blank. Otherwise the parsed results are subtracted from 100.
        /// </summary>
        private String CalcNotSpermoMove()
        {
            if (HasTire(FastForwardMove, SlowForwardMove, NotForwardMove))
            {
                return "-";
            }
            var fast = ValidationHelper.Int(FastForwardMove);
            var slow = ValidationHelper.Int(SlowForwardMove);
            var notForward = ValidationHelper.Int(NotForwardMove);
            if (!fast.HasValue && !slow.HasValue && !notForward.HasValue)
            {
                return "";
            }
            // For example, fast 20, slow 15 and notForward 10 give "55". Large inputs can make
            // this negative, which CalcMoveSumIsOk does not reject because the sum is still 100.
            return (100 - fast.Result - slow.Result - notForward.Result).ToString();
        }

        /// <summary>
        /// Sums the four defect fields, with the same dash and blank handling as the other Calc
        /// methods. For example, 5 + 3 + 2 + 2 gives "12", which CalcNormalForms then turns into
        /// "88".
        /// </summary>
        private String CalcPatologyForms()
        {
            if (HasTire(GolovkaDefects, MiddlePartDefects, HvostDefects, MixedPatology))
            {
                return "-";
            }
            var golovka = ValidationHelper.Int(GolovkaDefects);
            var middlePart = ValidationHelper.Int(MiddlePartDefects);
            var hvost = ValidationHelper.Int(HvostDefects);
            var mixed = ValidationHelper.Int(MixedPatology);
            if (!golovka.HasValue && !middlePart.HasValue && !hvost.HasValue && !mixed.HasValue)
            {
                return "";
            }
            return (golovka.Result + middlePart.Result + hvost.Result + mixed.Result).ToString();
        }

        /// <summary>
        /// ProgressMovement is the sum of the fast and slow forward moves. For example, 20 and 15
        /// give "35", which SearchDiagnoses compares with the threshold of 30.
        /// </summary>
        private String CalcProgressMovement()
        {
            if (HasTire(FastForwardMove, SlowForwardMove))
            {
                return "-";
            }
            var fast = ValidationHelper.Int(FastForwardMove);
            var slow = ValidationHelper.Int(SlowForwardMove);
            if (!fast.HasValue && !slow.HasValue)
            {
                return "";
            }
            return (fast.Result + slow.Result).ToString();
        }

        /// <summary>
        /// Only SpermCountInOne is checked for a dash here. Obiem goes straight to parsing, and any
        /// exception during the calculation gives a blank string.
        /// </summary>
        private String CalcSpermCountAll()
        {
            if (HasTire(SpermCountInOne))
            {
                return "-";
            }
            try
            {
                var obiem = ValidationHelper.Double(Obiem);
                var count = ValidationHelper.Double(SpermCountInOne);
                if (!obiem.HasValue || !count.HasValue)
                {
                    return "";
                }
                // Both values must parse. The product is rounded to 3 decimals, so 1.4 × 16 gives
                // 22.4. It is formatted with the current culture, and ValidateBeforeSave compares
                // that same formatted text.
                return Math.Round(obiem.Result*count.Result, 3).ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Returns true only when the three move fields together exceed Jiznesposob. A dash in any
        /// of the four fields, or no parsable value at all, returns false and so passes the check.
        /// </summary>
        private Boolean CheckKinezisogramma()
        {
            if (HasTire(FastForwardMove, SlowForwardMove, NotForwardMove, Jiznesposob))
            {
                return false;
            }
            var fast = ValidationHelper.Int(FastForwardMove);
            var slow = ValidationHelper.Int(SlowForwardMove);
            var notForward = ValidationHelper.Int(NotForwardMove);
            var jiznesposob = ValidationHelper.Int(Jiznesposob);
            if (!fast.HasValue && !slow.HasValue && !notForward.HasValue && !jiznesposob.HasValue)
            {
                return false;
            }
            // For example, fast 20, slow 15 and notForward 25 sum to 60. Against a Jiznesposob of
            // 54 that returns true, and the save is refused.
            return fast.Result + slow.Result + notForward.Result > jiznesposob.Result;
        }
    }
}
