/*
 * One price-list entry that the user can pick on an analysis-adding screen.
 * FromPriceListItemObject builds it from a PriceListTodayItemDto, and ToAnalysisModel turns it
 * into an AnalysisModel. The Selected and IsFree setters call into Parent, so WithParent must run
 * before either setter is used, or the null Parent throws NullReferenceException.
 */
using System;
using System.Windows.Media;
using Dal.Enums;
using GalaSoft.MvvmLight;
using WinUI.Models.EntityData;
using WinUI.Communication;
using System.Windows;
using Contracts.DataContracts;

namespace WinUI.ViewModel
{
    public sealed class AnalysisTypeChoosingViewModel : ViewModelBase
    {
        private bool enabled = true;
        public bool Enabled
        {
            get => enabled;
            set
            {
                enabled = value;
                RaisePropertyChanged(() => Enabled);
            }
        }

        private bool isFree;
        public bool IsFree
        {
            get => isFree;
            set
            {
                isFree = value;
                // Parent is called only after the new value is stored, so it sees the updated
                // IsFree.
                Parent.ItemSetFree();
            }
        }

        public AnalysisAddingViewModel Parent { get; set; }
        public int Price { get; set; }
        public Guid PriceListItemId { get; set; }
        private bool selected;
        public bool Selected
        {
            get => selected;
            set
            {
                selected = value;
                // Selecting also overwrites the today highlight. Setting Selected to false
                // therefore clears a highlight that was loaded as IsSelectedToday from the DTO.
                selectedToday = value;
                // Parent is notified before PropertyChanged is raised, so Parent's handling runs
                // ahead of any binding refresh.
                Parent.ItemSelected(this);
                RaisePropertyChanged(() => Selected);
                RaisePropertyChanged(() => SelectedToday);
            }
        }
        private bool selectedToday;
        /// <summary>
        /// LightGreen when the entry is marked for today, otherwise Transparent. The value is
        /// derived from the field, so it updates only when Selected raises the notification.
        /// </summary>
        public Brush SelectedToday => selectedToday ? Brushes.LightGreen : Brushes.Transparent;
        public string Text { get; set; }

        public AnalysisType Type { get; set; }

        public static AnalysisTypeChoosingViewModel FromPriceListItemObject(PriceListTodayItemDto obj)
        {
            // The selectedToday field is assigned directly rather than through Selected, so no
            // Parent callback runs while Parent is still null. Enabled goes through its setter and
            // raises PropertyChanged.
            return new AnalysisTypeChoosingViewModel
            {
                Text = obj.Name,
                Type = obj.Type,
                Price = obj.Price,
                PriceListItemId = obj.Id,
                Enabled = obj.IsAvailableToday,
                selectedToday = obj.IsSelectedToday
            };
        }

        public AnalysisModel ToAnalysisModel()
        {
            return new AnalysisModel
            {
                PriceListItemId = PriceListItemId,
                Type = Type,
                IsFree = IsFree
            };
        }

        /// <summary>
        /// Fluent setters that return the same instance, so they can be chained after
        /// FromPriceListItemObject.
        /// </summary>
        public AnalysisTypeChoosingViewModel WithEnabled(bool enabled)
        {
            Enabled = enabled;
            return this;
        }

        public AnalysisTypeChoosingViewModel WithParent(AnalysisAddingViewModel parent)
        {
            Parent = parent;
            return this;
        }
    }
}
