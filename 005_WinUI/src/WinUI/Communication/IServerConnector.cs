/*
 * Declares the synchronous operations the client uses to reach the server for patients, analyses,
 * research records, reference lists (doctors, diagnoses, affiliates, users, price list), journals
 * and extracts. Most operations take or return entities or contract DTOs. Removals are keyed by
 * Guid.
 */
using System;
using System.Collections.Generic;
using Contracts.DataContracts;
using Contracts.Requests;
using Contracts.Responses;
using Dal.Entities;
using WinUI.Models;
using WinUI.ViewModel;

namespace WinUI.Communication
{
    public interface IServerConnector
    {
        /// <summary>
        /// Saving an analysis returns an AnalysisFinishedResponse instead of the stored entity,
        /// unlike AddOrUpdatePatient.
        /// </summary>
        AnalysisFinishedResponse AddOrUpdateAnalysis(AnalysisEntity entity);
        PatientEntity AddOrUpdatePatient(PatientEntity entity);
        void AddOrUpdateResearch(ResearchEntity entity);
        List<AffiliateEntity> GetAllAffiliates();
        List<DiagnosisEntity> GetAllDiagnoses();
        List<DoctorEntity> GetAllDoctors();
        List<UserEntity> GetAllExecutors();
        List<UserEntity> GetAllUsers();
        List<AnalysisEntity> GetAnalysesByPatientId(Guid patientId);
        GetExtractResponse GetExtract(GetExtractRequest request);
        GetExtractBooksResponse GetExtractBooks();
        PatientEntity GetPatientById(Guid id);
        List<PriceListEntity> GetPriceList();
        List<PriceListTodayItemDto> GetPriceListWithSelectedToday(Guid patientId);
        List<JournalDto> GetTodayJournal();
        UserEntity GetUserById(Guid id);
        UserEntity LoginUser(string login, string pass);
        void RemoveAnalysis(Guid analysisId);
        void RemoveDiagnosis(Guid diagnosisId);
        void RemoveDoctor(Guid doctorId);
        void RemovePatient(Guid patientId);
        void RemovePriceListItem(Guid itemId);
        void RemoveUser(Guid userId);
        /// <summary>
        /// The search query is passed as a PatientViewModel, and the matches come back as list item
        /// view models rather than entities.
        /// </summary>
        List<PatientListItemViewModel> SearchPatients(PatientViewModel model);
        void UpdateDiagnoses(List<DiagnosisEntity> diagnosisEntities);
        void UpdateDoctors(List<DoctorEntity> doctorEntities);
        void UpdatePriceList(List<PriceListEntity> priceList);
        List<UserLoginModel> UpdateUsers(List<UserEntity> userEntities);
    }
}
