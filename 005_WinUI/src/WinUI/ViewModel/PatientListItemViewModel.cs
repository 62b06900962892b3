/*
 * One row of a patient list, holding the patient model, the last date and analysis counts. Only
 * UnemailAnalysisCount and UnprintAnalysisCount raise PropertyChanged, so these are the only
 * values whose later changes update a bound view.
 */
using System;
using GalaSoft.MvvmLight;
using WinUI.Models.EntityData;

namespace WinUI.ViewModel
{
    public sealed class PatientListItemViewModel : ViewModelBase
    {
        public PatientModel Patient { get; set; }
        public DateTime LastDate { get; set; }
        /// <summary>
        /// PatientViewModel.FromListItemModel copies UndoneAnalysisCount and UnprintAnalysisCount
        /// from a row. It does not copy AllAnalysisCount, UnemailAnalysisCount or LastDate.
        /// </summary>
        public int UndoneAnalysisCount { get; set; }
        public int AllAnalysisCount { get; set; }

        private int unemailAnalysisCount;
        public int UnemailAnalysisCount
        {
            get => unemailAnalysisCount;
            set
            {
                unemailAnalysisCount = value;
                RaisePropertyChanged(() => UnemailAnalysisCount);
            }
        }

        private int unprintAnalysisCount;
        public int UnprintAnalysisCount
        {
            get => unprintAnalysisCount;
            set
            {
                unprintAnalysisCount = value;
                RaisePropertyChanged(() => UnprintAnalysisCount);
            }
        }
    }
}
