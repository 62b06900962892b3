/*
 * Wraps one stored analysis record so it can be edited and printed. FromModel builds it. The
 * constructor picks a results view model by analysis type and research creation date, either new
 * or read back from the stored XML, then calls its AfterInit with this wrapper. AnalysisView pairs
 * a newly built view with that results model. Conclusion, Note and the executor choice write
 * straight into Model, while the printed, finished and last-sent flags start from Model and then
 * live in local fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls;
using Core.Converters;
using Dal.Enums;
using GalaSoft.MvvmLight;
using Ninject;
using Reports;
using Reports.ReportGenerator;
using WinUI.Analyses.DataProducers;
using WinUI.Models.EntityData;
using WinUI.Utils;
using WinUI.ViewModel.Common;
using Mapping = WinUI.Utils.Mappings;

namespace WinUI.Analyses
{
    public sealed class AnalysisViewModel : ViewModelBase
    {
        #region Properties

        public UserControl AnalysisView
        {
            get
            {
                // A new view is created on every read, from the factory looked up by type and
                // date. The constructor uses the same key, so the view and the results model
                // match.
                var view = Mapping.GetAnalysisView(Model.Type, this.analysisModel.Research.CreationDate)();
                view.DataContext = ResultsViewModel;
                return view;
            }
        }

        public AnalysisModel Model { get; set; }

        public string Conclusion
        {
            get { return Model.Conclusion; }
            set
            {
                Model.Conclusion = value;
                RaisePropertyChanged(() => Conclusion);
            }
        }

        public string Note
        {
            get { return Model.Note; }
            set
            {
                Model.Note = value;
                // Only semen analyses scan the note. The matching diagnosis is appended with a
                // leading space unless the conclusion already contains it, so entering the same
                // note again adds nothing. For example, conclusion "Норма" with a note matching
                // the azoospermia phrases becomes "Норма Азооспермия.", and a null conclusion
                // becomes " Азооспермия.".
                if (Model.Type == AnalysisType.Spermogramma)
                {
                    var diagnos = SpermoExtraDiagnoses.Get(Model.Note);
                    if (diagnos != null && Model.Conclusion?.Contains(diagnos) != true)
                    {
                        Model.Conclusion += " " + diagnos;
                        RaisePropertyChanged(() => Conclusion);
                    }
                }
            }
        }

        public bool ExecutorIsChosen => SelectedExecutor != null;

        public List<UserModel> Executors => App.Executors;

        public bool IsChosen {
            get => isChosen;
            set
            {
                // These flag setters only update the local field and raise change, so Model keeps
                // the value it had when this wrapper was built.
                isChosen = value;
                RaisePropertyChanged(() => IsChosen);
            }
        }

        public bool IsFinished
        {
            get => isFinished;
            set
            {
                isFinished = value;
                RaisePropertyChanged(() => IsFinished);
            }
        }

        public bool IsPrinted
        {
            get => isPrinted;
            set
            {
                isPrinted = value;
                RaisePropertyChanged(() => IsPrinted);
            }
        }

        public DateTime? LastTimeSent
        {
            get { return lastTimeSent; }
            set
            {
                // Change is raised for LastTimeSentString, which formats this value as a long date
                // and time, or returns "никогда" when the value is null.
                lastTimeSent = value;
                RaisePropertyChanged(() => LastTimeSentString);
            }
        }

        public string LastTimeSentString
        {
            get
            {
                if (!LastTimeSent.HasValue)
                    return "никогда";
                return $"{LastTimeSent.Value.ToLongDateString()} {LastTimeSent.Value.ToLongTimeString()}";
            }
        }

        public ValidatableViewModel ResultsViewModel { get; private set; }

        public UserModel SelectedExecutor
        {
            get
            {
                // The executor object is not stored. Model keeps only its Id, which is looked up
                // in App.Executors on each read. An Id missing from that list reads as null, and
                // ExecutorIsChosen is then false.
                return Executors.FirstOrDefault(x => x.Id == Model.ExecutorId);
            }
            set
            {
                // Expects a non-null user and keeps only its Id.
                Model.ExecutorId = value.Id;
                RaisePropertyChanged(() => ExecutorIsChosen);
            }
        }

        private bool isChosen;
        private bool isFinished;
        private bool isPrinted;
        private DateTime? lastTimeSent;
        #endregion

        private readonly AnalysisModel analysisModel;

        private AnalysisViewModel(AnalysisModel model)
        {
            analysisModel = model;
            Model = model;
            IsPrinted = model.IsPrinted;
            LastTimeSent = model.LastTimeSent;
            IsFinished = model.IsFinished;
            // Type and creation date choose the results view model type. When Results is null, a
            // new instance is made with its parameterless constructor; otherwise the XML is
            // deserialized into that type. AfterInit runs last, after every field above is set.
            var viewModelType = Mapping.GetAnalysisType(model.Type, model.Research.CreationDate);
            ResultsViewModel = model.Results == null
                ? (ValidatableViewModel) Activator.CreateInstance(viewModelType)
                : (ValidatableViewModel) XmlConverter<dynamic>.ConvertFromXml(model.Results, viewModelType);
            ResultsViewModel.AfterInit(this);
        }

        public static AnalysisViewModel FromModel(AnalysisModel model)
        {
            return new AnalysisViewModel(model);
        }

        public void CreateBlankAndPrint()
        {
            // Blank and report printing follow the same path. A data producer reads this view
            // model, and the report generator taken from the Ninject kernel exports and prints the
            // result. The email variant returns a PDF export instead of printing.
            var data = DataProducer.CreateForBlank(this).Produce();
            var generator = App.Kernel.Get<IReportGenerator>();
            generator.ExportAndPrint(data);
        }

        public void CreateReportAndPrint()
        {
            var data = DataProducer.CreateForReport(this).Produce();
            var generator = App.Kernel.Get<IReportGenerator>();
            generator.ExportAndPrint(data);
        }

        public ExportResult CreateReportForEmail()
        {
            var data = DataProducer.CreateForReport(this).Produce();
            var generator = App.Kernel.Get<IReportGenerator>();
            return generator.ExportReportToPdf(data);
        }

        private static class SpermoExtraDiagnoses
        {
            private static readonly List<string> azoosperm = new List<string>
            {
                "нативном препарате",
                "в осадке после центрифугирования",
                "в окрашенных мазках сперматозоиды не обнаружены"
            };

            private static readonly List<string> oligozoosperm = new List<string>
            {
                "нативном препарате",
                "мкл обнаружено",
                "быстрое прямолинейное движение",
                "медленное прямолинейное движение",
                "непрямолинейное движение",
                "неподвижные",
                "окрашенных мазках все сперматозоиды морфологически изменены"
            };

            private static readonly List<string> kriptozoosperm1 = new List<string>
            {
                "осадке после центрифугирования обнаружено",
                "Sp",
                "быстрое прямолинейное движение",
                "медленное прямолинейное движение",
                "непрямолинейное движение",
                "неподвижные",
                "окрашенных мазках все сперматозоиды морфологически изменены"
            };

            private static readonly List<string> kriptozoosperm2 = new List<string>
            {
                "нативном препарате",
                "в осадке после центрифугирования сперматозоиды не обнаружены",
                "окрашенных мазках",
                "приготовленных из осадка",
                "после центрифугирования обнаружено",
                "морфологически нормальные формы",
                "морфологически измененные"
            };

            /// <summary>
            /// Returns the diagnosis for the first phrase list whose every entry the note contains,
            /// checked in the order azoospermia, oligozoospermia, cryptozoospermia; the last
            /// accepts either of two lists. string.Contains makes matching case-sensitive, and the
            /// phrases may appear in any order. A blank or whitespace note gives null.
            /// </summary>
            public static string Get(string value)
            {
                if (string.IsNullOrWhiteSpace(value))
                    return null;

                if (azoosperm.All(value.Contains))
                    return "Азооспермия.";
                if (oligozoosperm.All(value.Contains))
                    return "Олигозооспермия.";
                if (kriptozoosperm1.All(value.Contains) || kriptozoosperm2.All(value.Contains))
                    return "Криптозооспермия.";

                return null;
            }
        }
    }
}
