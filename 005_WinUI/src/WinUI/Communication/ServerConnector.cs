/*
 * Wraps server calls for the WinUI client as static methods that build a request object, send it
 * through one shared JSON service client, and map the returned DTOs to client models with
 * TinyMapper. The client is created lazily from App.ServerUrl on first use, so ResetClient must be
 * called after that URL changes for later calls to reach the new address. The add-or-update and
 * bulk update methods write server-assigned ids back into the caller's models, changing them in
 * place. No method here catches errors from the client, so they reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DataContracts;
using Contracts.DataContracts.EntityData;
using Contracts.Requests;
using Contracts.Requests.AddOrUpdate;
using Contracts.Requests.GetAll;
using Contracts.Requests.GetById;
using Contracts.Requests.Removals;
using Contracts.Requests.Updates;
using Contracts.Responses;
using Core.Helpers;
using Nelibur.ObjectMapper;
using Nelibur.ServiceModel.Clients;
using WinUI.Models;
using WinUI.Models.EntityData;
using WinUI.ViewModel;

namespace WinUI.Communication
{
    /// <summary>
    /// Коннектор к серверу
    /// </summary>
    public static class ServerConnector
    {

        #region Fields

        /// <summary>
        /// The Lazy defers building the client until the first request, so App.ServerUrl is read at
        /// that moment rather than when the class is initialized.
        /// </summary>
        private static Lazy<JsonServiceClient> lazyClient = CreateClient();
        /// <summary>
        /// Every public method goes through this property, so all of them share one client instance
        /// until ResetClient swaps the Lazy.
        /// </summary>
        private static JsonServiceClient Client => lazyClient.Value;

        #endregion


        #region Private Methods

        /// <summary>
        /// Returns a fresh, unevaluated Lazy whose lambda holds no URL of its own, so App.ServerUrl
        /// is read only when Value is first accessed.
        /// </summary>
        private static Lazy<JsonServiceClient> CreateClient()
        {
            return new Lazy<JsonServiceClient>(() => new JsonServiceClient(App.ServerUrl));
        }

        /// <summary>
        /// Пересоздаёт клиент с текущим ServerUrl.
        /// </summary>
        public static void ResetClient()
        {
            // The next Client access builds a new JsonServiceClient from whatever App.ServerUrl
            // holds at that time.
            lazyClient = CreateClient();
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// After posting, the server-assigned Id and the mapped price list item are copied onto the
        /// passed model, so the caller's object reflects the stored analysis; the whole response is
        /// also returned for its other fields.
        /// </summary>
        public static AnalysisFinishedResponse AddOrUpdateAnalysis(AnalysisModel model)
        {
            var response = Client.Post<AnalysisFinishedResponse>(
                    new AddOrUpdateAnalysisRequest { Dto = TinyMapper.Map<AnalysisDto>(model) });
            model.Id = response.Analysis.Id;
            model.PriceListItem = TinyMapper.Map<PriceListModel>(response.Analysis.PriceListItem);
            return response;
        }

        /// <summary>
        /// Unlike AddOrUpdateAnalysis, the passed model is left unchanged; the caller must use the
        /// returned PatientModel, mapped from the server's reply, to see the assigned Id.
        /// </summary>
        public static PatientModel AddOrUpdatePatient(PatientModel model)
        {
            var response = Client.Post<PatientDto>(
               new AddOrUpdatePatientRequest { Dto = TinyMapper.Map<PatientDto>(model) });
            return TinyMapper.Map<PatientModel>(response);
        }

        /// <summary>
        /// Only the Id of the reply is read, so the response is typed as DtoBase; the model's other
        /// fields stay as the caller set them.
        /// </summary>
        public static void AddOrUpdateResearch(ResearchModel model)
        {
            var response = Client.Post<DtoBase>(
               new AddOrUpdateResearchRequest { Dto = TinyMapper.Map<ResearchDto>(model) });
            model.Id = response.Id;
        }

        /// <summary>
        /// ConvertAll maps each DTO to a model and keeps the order in which the server returned
        /// them; the other GetAll methods below follow the same pattern.
        /// </summary>
        public static List<AffiliateModel> GetAllAffiliates()
        {
            return Client
                .Get<List<AffiliateDto>>(new GetAllAffiliatesRequest())
                .ConvertAll(TinyMapper.Map<AffiliateModel>);
        }

        public static List<DiagnosisModel> GetAllDiagnoses()
        {
            return Client
                .Get<List<DiagnosisDto>>(new GetAllDiagnosesRequest())
                .ConvertAll(TinyMapper.Map<DiagnosisModel>);
        }

        public static List<DoctorModel> GetAllDoctors()
        {
            return Client
                .Get<List<DoctorDto>>(new GetAllDoctorsRequest())
                .ConvertAll(TinyMapper.Map<DoctorModel>);
        }

        public static List<UserModel> GetAllExecutors()
        {
            return Client
                .Get<List<UserDto>>(new GetAllExecutorsRequest())
                .ConvertAll(TinyMapper.Map<UserModel>);
        }

        public static List<UserModel> GetAllUsers()
        {
            return Client
                .Get<List<UserDto>>(new GetAllUsersRequest())
                .ConvertAll(TinyMapper.Map<UserModel>);
        }

        /// <summary>
        /// The patient id is the only filter sent; each returned analysis DTO is mapped to an
        /// AnalysisModel.
        /// </summary>
        public static List<AnalysisModel> GetAnalysesByPatientId(Guid patientId)
        {
            var request
                = new GetAnalysesByPatientRequest
                {
                    PatientId = patientId
                };
            return Client
                .Get<List<AnalysisDto>>(request)
                .ConvertAll(TinyMapper.Map<AnalysisModel>);
        }

        /// <summary>
        /// The caller builds the request, and the response is passed back without any mapping.
        /// </summary>
        public static GetExtractResponse GetExtract(GetExtractRequest request)
        {
            return Client.Get<GetExtractResponse>(request);
        }

        public static GetExtractBooksResponse GetExtractBooks()
        {
            return Client.Get<GetExtractBooksResponse>(new GetExtractBooksRequest());
        }

        public static PatientModel GetPatientById(Guid id)
        {
            var response = Client.Get<PatientDto>(
                    new GetPatientRequest { Id = id});
            return TinyMapper.Map<PatientModel>(response);
        }

        public static List<PriceListModel> GetPriceList()
        {
            return Client
                .Get<List<PriceListItemDto>>(new GetPriceListRequest())
                .ConvertAll(TinyMapper.Map<PriceListModel>);
        }

        /// <summary>
        /// Scoped to the affiliate in App.CurrentAffiliateId at call time; the journal DTOs are
        /// returned as they are, without mapping to models.
        /// </summary>
        public static List<JournalDto> GetTodayJournal()
        {
            return Client.Get<List<JournalDto>>(new GetTodayJournalRequest { AffiliateId = App.CurrentAffiliateId });
        }

        /// <summary>
        /// Both the patient id and App.CurrentAffiliateId are sent, so the list depends on which
        /// affiliate is current when this is called.
        /// </summary>
        public static List<PriceListTodayItemDto> GetTodayPriceList(Guid patientId)
        {
            return Client.Get<List<PriceListTodayItemDto>>(new GetTodayPriceListRequest { PatientId = patientId, AffiliateId = App.CurrentAffiliateId });
        }

        public static UserModel GetUserById(Guid id)
        {
            var response = Client.Get<UserDto>(
                    new GetUserRequest { Id = id});
            return TinyMapper.Map<UserModel>(response);
        }

        /// <summary>
        /// The password is passed through EncryptionHelper.EncryptSha512 and the result is sent as
        /// PasswordHash, so the plain password is not placed in the request.
        /// </summary>
        public static UserLoginResult LoginUser(string login, string pass)
        {
            var request
                = new UserLoginRequest
                {
                    Login = login,
                    PasswordHash = EncryptionHelper.EncryptSha512(pass)
                };
            return Client.Post<UserLoginResult>(request);
        }
        /// <summary>
        /// Each Remove method sends a DELETE carrying only the id and reads no reply.
        /// </summary>
        public static void RemoveAnalysis(Guid analysisId)
        {
            Client.Delete(new RemoveAnalysisRequest { Id = analysisId });
        }

        public static void RemoveDiagnosis(Guid diagnosisId)
        {
            Client.Delete(new RemoveDiagnosisRequest { Id = diagnosisId });
        }

        public static void RemoveDoctor(Guid doctorId)
        {
            Client.Delete(new RemoveDoctorRequest { Id = doctorId });
        }

        public static void RemovePatient(Guid patientId)
        {
            Client.Delete(new RemovePatientRequest { Id = patientId });
        }

        public static void RemovePriceListItem(Guid itemId)
        {
            Client.Delete(new RemovePriceListItemRequest { Id = itemId });
        }

        public static void RemoveUser(Guid userId)
        {
            Client.Delete(new RemoveUserRequest { Id = userId });
        }

        public static List<PatientListItemViewModel> SearchPatients(PatientViewModel model)
        {
            // An empty search form returns an empty list at once, without any request to the
            // server.
            if(model.IsEmpty)
            {
                return Enumerable.Empty<PatientListItemViewModel>().ToList();
            }
            // TinyMapper copies the view model's search fields into the request by matching
            // property names.
            SearchPatientsRequest request = TinyMapper.Map<SearchPatientsRequest>(model);
            SearchPatientsResponse response = Client.Get<SearchPatientsResponse>(request);
            // Each result row becomes a list item view model: the patient is mapped to a model,
            // while the last date and the undone, unprinted, unemailed and total analysis counts
            // are copied as they are.
            return response.Items.ConvertAll
                (item => new PatientListItemViewModel
                                {
                                    Patient = TinyMapper.Map<PatientModel>(item.Patient),
                                    LastDate = item.LastDate,
                                    UndoneAnalysisCount = item.UndoneAnalysisCount,
                                    UnprintAnalysisCount = item.UnprintAnalysisCount,
                                    UnemailAnalysisCount = item.UnemailAnalysisCount,
                                    AllAnalysisCount = item.AllAnalysisCount
                                });
        }

        /// <summary>
        /// Sends the whole list and expects the reply in the same order with at least models.Count
        /// items, since dtos[i].Id is copied into models[i]. For example, with three models where
        /// only the third is new, after the call models[2].Id holds the id the server assigned.
        /// </summary>
        public static void UpdateDiagnoses(List<DiagnosisModel> models)
        {
            var request
                = new UpdateDiagnosesRequest
                {
                    Items = models.ConvertAll(TinyMapper.Map<DiagnosisDto>)
                };
            List<DiagnosisDto> dtos = Client.Post<List<DiagnosisDto>>(request);
            for (int i = 0; i < models.Count; i++)
            {
                models[i].Id = dtos[i].Id;
            }
        }

        /// <summary>
        /// Same pairing as UpdateDiagnoses: the reply's ids are copied back into the passed models
        /// by index.
        /// </summary>
        public static void UpdateDoctors(List<DoctorModel> models)
        
        {
            var request
                = new UpdateDoctorsRequest
                {
                    Items = models.ConvertAll(TinyMapper.Map<DoctorDto>)
                };
            List<DoctorDto> dtos = Client.Post<List<DoctorDto>>(request);
            for (int i = 0; i < models.Count; i++)
            {
                models[i].Id = dtos[i].Id;
            }
        }

        /// <summary>
        /// Same index-by-index copying of ids from the reply into the passed price list models.
        /// </summary>
        public static void UpdatePriceList(List<PriceListModel> models)
        
        {
            var request
                = new UpdatePriceListRequest
                {
                    Items = models.ConvertAll(TinyMapper.Map<PriceListItemDto>)
                };
            List<PriceListItemDto> dtos = Client.Post<List<PriceListItemDto>>(request);
            for (int i = 0; i < models.Count; i++)
            {
                models[i].Id = dtos[i].Id;
            }
        }

        /// <summary>
        /// After the ids are copied back, each updated model is mapped to a new UserLoginModel and
        /// returned in the same order, one per input.
        /// </summary>
        public static List<UserLoginModel> UpdateUsers(List<UserModel> models)
        
        {
            var request
                = new UpdateUsersRequest
                {
                    Items = models.ConvertAll(TinyMapper.Map<UserDto>)
                };
            List<UserDto> dtos = Client.Post<List<UserDto>>(request);
            for (int i = 0; i < models.Count; i++)
            {
                models[i].Id = dtos[i].Id;
            }
            return models.ConvertAll(TinyMapper.Map<UserLoginModel>);
        }

        #endregion
    }
}
