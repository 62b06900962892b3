using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using WinUI.Utils;
using WinUI.Models.EntityData;
using Dal.Entities.Interfaces;

namespace WinUI.ViewModel.Administration
{
    public abstract class EditModelViewModelBase<TModel> : ViewModelBase
        where TModel : IModelBase, IValidatable
    {
        protected EditModelViewModelBase()
        {
            Items = new ObservableCollection<TModel>(GetAllModels);
            SaveCommand = new RelayCommand(SaveExecute, CanSaveExecute);
            AddCommand = new RelayCommand(AddExecute, CanAddExecute);
            RemoveCommand = new RelayCommand(RemoveExecute, CanRemoveExecute);
        }

        public ICommand AddCommand { get; set; }

        public ObservableCollection<TModel> Items { get; set; }

        public ICommand RemoveCommand { get; set; }

        public ICommand SaveCommand { get; set; }

        public int SelectedItemIndex { get; set; }

        protected abstract IEnumerable<TModel> GetAllModels { get; }

        protected abstract string RemoveEntityQuestionText { get; }

        protected abstract string SaveModelInfoText { get; }

        protected virtual bool CanSaveExecute() => Items.All(x => x.IsValid());

        protected abstract TModel CreateNewDefaultModel();

        protected abstract void RemoveModel(TModel model);

        protected abstract void UpdateModel(List<TModel> models);

        private void AddExecute()
        {
            Items.Add(CreateNewDefaultModel());
        }

        protected virtual bool CanAddExecute() => true;

        protected virtual bool CanRemoveExecute() => SelectedItemIndex >= 0;

        private void RemoveExecute()
        {
            if (!PopupMessageManager.Question(RemoveEntityQuestionText))
            {
                return;
            }

            var removed = Items[SelectedItemIndex];
            Items.Remove(removed);

            if (removed.Id != Guid.Empty)
            {
                RemoveModel(removed);
            }
        }

        private void SaveExecute()
        {
            UpdateModel(Items.ToList());
            PopupMessageManager.Info(SaveModelInfoText);
        }
    }
}
