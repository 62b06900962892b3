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

    [Serializable]
    public sealed class Spermogramma : ValidatableViewModel, ISpermogramma
    {
        private string fastForwardMove;

        private string golovkaDefects;

        private string hvostDefects;

        private string middlePartDefects;

        private string mixedPatology;

        private string notForwardMove;

        private string obiem;

        private string slowForwardMove;

        private string spermCountInOne;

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

        public string NotSpermoMove { get; set; }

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

            if (this.CheckKinezisogramma())
            {
                PopupMessageManager.Warning("Сумма быстрого приямолинейного, медленного и непрямолинейного движений в Кинезисограмме не может быть больше Жизнеспособности");
                return false;
            }

            return true;
        }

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

            if (this.ConcreteAnalysis.Contains("по Крюгеру"))
            {
                return diagnoses;
            }

            if (HasTire(this.Obiem))
            {
                diagnoses.Add("Аспермия");
                return diagnoses;
            }

            var pr = new AnalysisValue<double>(this.ProgressMovement);
            var norm = new AnalysisValue<double>(this.NormalForms);
            var patg = new AnalysisValue<double>(this.PatologyForms);
            var spcc = new AnalysisValue<double>(this.SpermCountInOne);

            if (new AnalysisValue<double>(this.Obiem).Less(1.5))
            {
                diagnoses.Add("Олигоспермия");
            }

            var vneher = this.VneshniyVid.ToLower();
            if (vneher.Contains("розовая гомогенная") || vneher.Contains("красная гомогенная") || vneher.Contains("бурая гомогенная"))
            {
                diagnoses.Add("Гемоспермия");
            }

            if (new AnalysisValue<double>(this.Consistence).Greater(0.5))
            {
                diagnoses.Add("Вискозипатия");
            }

            if (pr.Less(32) && norm.Less(14) && patg.Greater(86) && spcc.GreaterOrEq(15))
            {
                diagnoses.Add("Астенотератозооспермия");
            }
            else if (spcc.Less(15) && pr.Less(32) && norm.GreaterOrEq(14))
            {
                diagnoses.Add("Олигоастенозооспермия");
            }
            else if (spcc.Less(15) && norm.Less(14) && patg.Greater(86) && pr.GreaterOrEq(32))
            {
                diagnoses.Add("Олиготератозооспермия");
            }
            else if (spcc.Less(15) && norm.Less(14) && patg.Greater(86) && pr.Less(32))
            {
                diagnoses.Add("Олигоастенотератозооспермия");
            }
            else
            {
                if (spcc.Less(15))
                {
                    diagnoses.Add("Олигозооспермия");
                }

                if (new AnalysisValue<double>(this.SpermCountAll).Less(39))
                {
                    diagnoses.Add("Олигозооспермия");
                }

                if (pr.Less(32))
                {
                    diagnoses.Add("Астенозооспермия");
                }

                if (new AnalysisValue<int>(this.NotSpermoMove).Value == 100)
                {
                    diagnoses.Add("Акинозооспермия");
                }

                if (norm.Less(14))
                {
                    diagnoses.Add("Тератозооспермия");
                }
            }

            if (new AnalysisValue<double>(this.Jiznesposob).Less(58))
            {
                diagnoses.Add("Некрозооспермия");
            }

            if (new AnalysisValue<double>(this.Leiko).GreaterOrEq(1))
            {
                diagnoses.Add("Пиоспермия");
            }

            if (diagnoses.All(x => !x.EndsWith("зооспермия")) && !HasTire(this.ProgressMovement)
                && !HasTire(this.Jiznesposob) && !HasTire(this.NormalForms) && !HasTire(this.PatologyForms) && !HasTire(this.SpermCountAll)
                && !HasTire(this.SpermCountInOne))
            {
                diagnoses.Add("Нормозооспермия");
            }

            return diagnoses;
        }

        private static bool HasTire(params string[] properties)
        {
            return properties.Any(property => property == "-");
        }

        private bool CalcMoveSumIsOk()
        {
            if (HasTire(this.FastForwardMove, this.SlowForwardMove, this.NotForwardMove, this.NotSpermoMove))
            {
                return true;
            }

            var a = ValidationHelper.Int(this.FastForwardMove);
            var b = ValidationHelper.Int(this.SlowForwardMove);
            var c = ValidationHelper.Int(this.NotForwardMove);
            var d = ValidationHelper.Int(this.NotSpermoMove);

            if (!a.HasValue && !b.HasValue && !c.HasValue && !d.HasValue)
            {
                return false;
            }

            return a.Result + b.Result + c.Result + d.Result == 100;
        }

        private string CalcNormalForms()
        {
            if (HasTire(this.PatologyForms))
            {
                return "-";
            }

            var a = ValidationHelper.Int(this.PatologyForms);
            if (!a.HasValue)
            {
                return string.Empty;
            }

            return (100 - a.Result).ToString(CultureInfo.CurrentCulture);
        }

        private string CalcNotSpermoMove()
        {
            if (HasTire(this.FastForwardMove, this.SlowForwardMove, this.NotForwardMove))
            {
                return "-";
            }

            var a = ValidationHelper.Int(this.FastForwardMove);
            var b = ValidationHelper.Int(this.SlowForwardMove);
            var c = ValidationHelper.Int(this.NotForwardMove);

            if (!a.HasValue && !b.HasValue && !c.HasValue)
            {
                return string.Empty;
            }

            return (100 - a.Result - b.Result - c.Result).ToString(CultureInfo.CurrentCulture);
        }

        private string CalcPatologyForms()
        {
            if (HasTire(this.GolovkaDefects, this.MiddlePartDefects, this.HvostDefects, this.MixedPatology))
            {
                return "-";
            }

            var a = ValidationHelper.Int(this.GolovkaDefects);
            var b = ValidationHelper.Int(this.MiddlePartDefects);
            var c = ValidationHelper.Int(this.HvostDefects);
            var d = ValidationHelper.Int(this.MixedPatology);

            if (!a.HasValue && !b.HasValue && !c.HasValue && !d.HasValue)
            {
                return string.Empty;
            }

            return (a.Result + b.Result + c.Result + d.Result).ToString(CultureInfo.CurrentCulture);
        }

        private string CalcProgressMovement()
        {
            if (HasTire(this.FastForwardMove, this.SlowForwardMove))
            {
                return "-";
            }

            var pb = ValidationHelper.Int(this.FastForwardMove);
            var mb = ValidationHelper.Int(this.SlowForwardMove);

            if (!pb.HasValue && !mb.HasValue)
            {
                return string.Empty;
            }

            return (pb.Result + mb.Result).ToString(CultureInfo.CurrentCulture);
        }

        private string CalcSpermCountAll()
        {
            if (HasTire(this.SpermCountInOne))
            {
                return "-";
            }

            try
            {
                var a = ValidationHelper.Double(this.Obiem);
                var b = ValidationHelper.Double(this.SpermCountInOne);
                if (!a.HasValue || !b.HasValue)
                {
                    return string.Empty;
                }

                return Math.Round(a.Result * b.Result, 3).ToString(CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private bool CheckKinezisogramma()
        {
            if (HasTire(this.FastForwardMove, this.SlowForwardMove, this.NotForwardMove, this.Jiznesposob))
            {
                return false;
            }

            var frm = ValidationHelper.Int(this.FastForwardMove);
            var slm = ValidationHelper.Int(this.SlowForwardMove);
            var nfm = ValidationHelper.Int(this.NotForwardMove);
            var jiz = ValidationHelper.Int(this.Jiznesposob);

            if (!frm.HasValue && !slm.HasValue && !nfm.HasValue && !jiz.HasValue)
            {
                return false;
            }

            return frm.Result + slm.Result + nfm.Result > jiz.Result;
        }
    }
}
