/*
 * A diagnosis identified by Id and Name. IsSelected raises PropertyChanged when set, so bound
 * views refresh when the selection changes.
 */
using System;
using GalaSoft.MvvmLight;

namespace WinUI.ViewModel
{
    public sealed class DiagnosisViewModel : ViewModelBase
    {
        public Guid Id { get; set; }
        public string Name { get; set; }

        private bool isSelected;
        public bool IsSelected
        {
            get => isSelected;
            set
            {
                isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }
    }
}
