/*
 * Editable state for one patient: personal fields, lookup lists of doctors, affiliates and
 * diagnoses, and a collection of analyses. Every construction, including through FromModel and
 * FromListItemModel, makes three server calls to fill the lookup lists. FromModel copies a
 * PatientModel in. ToModel builds a new PatientModel stamped with the current time and user and
 * stores it back into Model. Validate is the only check that AffiliateId has a value, and ToModel
 * reads it with .Value, so Validate should pass before ToModel is called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight;
using Nelibur.ObjectMapper;
using WinUI.Analyses;
using WinUI.Communication;
using WinUI.Models.EntityData;
using WinUI.Utils;
using WinUI.ViewModel.Common;

namespace WinUI.ViewModel
{
    public sealed class PatientViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing field for UnprintAnalysisCount.
        /// </summary>
        private int unprintedAnalysisCount;
        public Guid? AffiliateId { get; set; }
        public IEnumerable<ComboBoxDataViewModel<Guid>> Affiliates { get; set; }
        public ObservableCollection<AnalysisViewModel> Analyses { get; set; }
        public string BirthYear { get; set; }
        public string Status { get; set; }
        public IEnumerable<DiagnosisViewModel> Diagnoses { get; set; }
        public Guid? DoctorId { get; set; }
        public IEnumerable<ComboBoxDataViewModel<Guid>> Doctors { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public Guid Id { get; set; }

        /// <summary>
        /// Phone, Id and PrimaryDiagnosisId are not checked, so a patient with only a phone number
        /// still counts as empty.
        /// </summary>
        public bool IsEmpty => string.IsNullOrWhiteSpace(FirstName)
                              && string.IsNullOrWhiteSpace(LastName)
                              && string.IsNullOrWhiteSpace(Patronymic)
                              && string.IsNullOrWhiteSpace(BirthYear)
                              && string.IsNullOrWhiteSpace(Email)
                              && !DoctorId.HasValue
                              && !AffiliateId.HasValue
                              && !LastDate.HasValue
                              && string.IsNullOrWhiteSpace(Status);

        public DateTime? LastDate { get; set; }
        public string LastName { get; set; }
        public PatientModel Model { get; set; }

        public string Patronymic { get; set; }
        public string Phone { get; set; }

        public Guid PrimaryDiagnosisId { get; set; }
        public int UndoneAnalysisCount { get; set; }

        /// <summary>
        /// Unlike the other properties, this one raises PropertyChanged, so it can be updated while
        /// it is shown.
        /// </summary>
        public int UnprintAnalysisCount
        {
            get => unprintedAnalysisCount;
            set
            {
                unprintedAnalysisCount = value;
                RaisePropertyChanged(() => UnprintAnalysisCount);
            }
        }

        public PatientViewModel()
        {
            // ToArray reads the server result once. Without it, each enumeration by a bound combo
            // box would call the server again. The display name comes from the doctor object's
            // ToString.
            Doctors = ServerConnector.GetAllDoctors().Select(x => new ComboBoxDataViewModel<Guid>
            {
                Id = x.Id,
                Name = x.ToString()
            }).ToArray();
            Affiliates = ServerConnector.GetAllAffiliates().Select(x => new ComboBoxDataViewModel<Guid>
            {
                Id = x.Id,
                Name = x.Name
            }).ToArray();
            // Each diagnosis from the server is mapped to a DiagnosisViewModel by TinyMapper.
            Diagnoses = ServerConnector.GetAllDiagnoses().ConvertAll(TinyMapper.Map<DiagnosisViewModel>);
            // Starts empty, and neither factory method fills it.
            Analyses = new ObservableCollection<AnalysisViewModel>();
        }

        public static PatientViewModel FromModel(PatientModel model)
        {
            // LastDate, PrimaryDiagnosisId and the counts are not copied. The source model is kept
            // in Model until ToModel replaces it.
            return new PatientViewModel
            {
                FirstName = model.FirstName,
                LastName = model.LastName,
                Patronymic = model.Patronymic,
                BirthYear = model.BirthYear,
                Id = model.Id,
                Email = model.Email,
                DoctorId = model.DoctorId,
                Phone = model.Phone,
                AffiliateId = model.AffiliateId,
                Model = model,
                Status = model.Status
            };
        }

        public static PatientViewModel FromListItemModel(PatientListItemViewModel obj)
        {
            var model = FromModel(obj.Patient);
            // The row's LastDate is not carried over, so it does not make IsEmpty false.
            model.LastDate = null;
            model.UndoneAnalysisCount = obj.UndoneAnalysisCount;
            model.UnprintAnalysisCount = obj.UnprintAnalysisCount;
            return model;
        }

        public PatientModel ToModel()
        {
            // Each call creates a new instance and sets CreationDate to the current time, so two
            // calls give different creation dates. PrimaryDiagnosisId is not included. A null
            // AffiliateId makes .Value throw InvalidOperationException, and App.CurrentUser must
            // already be set.
            Model = new PatientModel
            {
                FirstName = FirstName,
                LastName = LastName,
                BirthYear = BirthYear,
                CreationDate = DateTime.Now,
                Patronymic = Patronymic,
                Email = Email,
                DoctorId = DoctorId,
                UserId = App.CurrentUser.Id,
                Id = Id,
                Phone = Phone,
                AffiliateId = AffiliateId.Value,
                Status = Status
            };

            return Model;
        }

        public override string ToString()
        {
            // Interpolation writes a null part as empty, so a missing Patronymic leaves a trailing
            // space.
            return $"{LastName} {FirstName} {Patronymic}";
        }

        public bool Validate()
        {
            // Fields are checked in a fixed order: first name, last name, patronymic, birth year,
            // affiliate. Only the first failing field shows a warning. Phone, Email and DoctorId
            // are optional.
            if (string.IsNullOrWhiteSpace(FirstName))
            {
                PopupMessageManager.Warning("Не указано имя");
                return false;

            }
            if (string.IsNullOrWhiteSpace(LastName))
            {
                PopupMessageManager.Warning("Не указанa фамилия");

                return false;
            }
            if (string.IsNullOrWhiteSpace(Patronymic))
            {

                PopupMessageManager.Warning("Не указано отчество");

                return false;
            }
            if (string.IsNullOrWhiteSpace(BirthYear))
            {
                PopupMessageManager.Warning("Не указан год рождения");

                return false;
            }
            if (!AffiliateId.HasValue)
            {
                PopupMessageManager.Warning("Не указан филиал");

                return false;
            }
            return true;
        }
    }
}
