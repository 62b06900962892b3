// Stand-in for the lab's backend service, a separate server program that can't be had here. It listens where WinUI's
// App.ServerUrl points and answers every request ServerConnector sends by handing it to the project's LocalConnector.
// Wire (stubs/Nelibur/JsonServiceClient.cs): POST <prefix><get|post|delete>/<request type name>, request and answer as
// JSON (empty answer for delete); on an error the answer is HTTP 500 with the error's text.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using Contracts.DataContracts;
using Contracts.DataContracts.EntityData;
using Contracts.Requests;
using Contracts.Requests.AddOrUpdate;
using Contracts.Requests.GetAll;
using Contracts.Requests.GetById;
using Contracts.Requests.Removals;
using Contracts.Requests.Updates;
using Contracts.Responses;
using Dal;
using Dal.DataAccess;
using Dal.Entities;
using Nelibur.ObjectMapper;
using Newtonsoft.Json;
using WinUI.Communication;
using WinUI.Models.EntityData;
using WinUI.Utils;
using WinUI.ViewModel;

namespace LabService
{
    internal static class Program
    {
        #region Fields

        private static readonly LocalConnector connector = new LocalConnector();

        private static readonly Dictionary<string, Func<string, object>> routes = new Dictionary<string, Func<string, object>>();

        #endregion

        #region Methods

        private static int Main()
        {
            Console.WriteLine("Подключение к базе данных...");
            try
            {
                Initializer.Initialize();
                BindMappings();
            }
            catch (Exception exception)
            {
                Console.WriteLine("База данных недоступна: " + exception.GetBaseException().Message);
                return 1;
            }

            RegisterRoutes();
            var prefix = ConfigurationManager.AppSettings["Prefix"] ?? "http://127.0.0.1:22133/andro/";
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Сервис лаборатории слушает " + prefix);

            while (true)
            {
                var context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            var segments = context.Request.Url.AbsolutePath.Split('/');
            var route = segments[segments.Length - 2] + "/" + segments[segments.Length - 1];
            string answer;
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                if (routes.TryGetValue(route, out var handler))
                {
                    var result = handler(body);
                    answer = route.StartsWith("delete/") ? string.Empty : JsonConvert.SerializeObject(result);
                }
                else
                {
                    context.Response.StatusCode = 404;
                    answer = "Неизвестный запрос: " + route;
                }
            }
            catch (Exception exception)
            {
                context.Response.StatusCode = 500;
                answer = exception.GetBaseException().Message;
            }

            var bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static void BindMappings()
        {
            BindBoth<AnalysisDto, AnalysisEntity>();
            BindBoth<PatientDto, PatientEntity>();
            BindBoth<ResearchDto, ResearchEntity>();
            BindBoth<DiagnosisDto, DiagnosisEntity>();
            BindBoth<DoctorDto, DoctorEntity>();
            BindBoth<PriceListItemDto, PriceListEntity>();
            BindBoth<UserDto, UserEntity>();
            TinyMapper.Bind<AffiliateEntity, AffiliateDto>();
            TinyMapper.Bind<PatientListItemViewModel, PatientSearchItemDto>();

            // LocalConnector maps inside SearchPatients and GetTodayJournal with TinyMapper.Map<T>(object), which looks the
            // binding up by the object's own type, and EF hands it its lazy-loading proxies: bind those types too
            using (var ef = new EfContext())
            {
                TinyMapper.Bind(ef.PatientEntities.Create().GetType(), typeof(PatientModel));
                TinyMapper.Bind(ef.PatientEntities.Create().GetType(), typeof(PatientDto));
                TinyMapper.Bind(ef.AnalysisEntities.Create().GetType(), typeof(AnalysisDto));
                TinyMapper.Bind(ef.PriceListEntities.Create().GetType(), typeof(PriceListItemDto));
            }
        }

        private static void BindBoth<TDto, TEntity>()
        {
            TinyMapper.Bind<TDto, TEntity>();
            TinyMapper.Bind<TEntity, TDto>();
        }

        private static TTarget Map<TSource, TTarget>(TSource source) => TinyMapper.Map<TSource, TTarget>(source);

        private static List<TTarget> MapAll<TSource, TTarget>(List<TSource> items) => items.ConvertAll(Map<TSource, TTarget>);

        private static void RegisterRoutes()
        {
            Route<AddOrUpdateAnalysisRequest>("post", request => SaveAnalysis(request.Dto));
            Route<AddOrUpdatePatientRequest>("post", request =>
                Map<PatientEntity, PatientDto>(connector.AddOrUpdatePatient(Map<PatientDto, PatientEntity>(request.Dto))));
            Route<AddOrUpdateResearchRequest>("post", request =>
            {
                var entity = Map<ResearchDto, ResearchEntity>(request.Dto);
                connector.AddOrUpdateResearch(entity);
                return Map<ResearchEntity, ResearchDto>(entity);
            });

            Route<GetAllAffiliatesRequest>("get", request => MapAll<AffiliateEntity, AffiliateDto>(connector.GetAllAffiliates()));
            Route<GetAllDiagnosesRequest>("get", request => MapAll<DiagnosisEntity, DiagnosisDto>(connector.GetAllDiagnoses()));
            Route<GetAllDoctorsRequest>("get", request => MapAll<DoctorEntity, DoctorDto>(connector.GetAllDoctors()));
            Route<GetAllExecutorsRequest>("get", request => MapAll<UserEntity, UserDto>(connector.GetAllExecutors()));
            Route<GetAllUsersRequest>("get", request => MapAll<UserEntity, UserDto>(connector.GetAllUsers()));
            Route<GetAnalysesByPatientRequest>("get", request =>
                MapAll<AnalysisEntity, AnalysisDto>(connector.GetAnalysesByPatientId(request.PatientId)));
            Route<GetExtractRequest>("get", connector.GetExtract);
            Route<GetExtractBooksRequest>("get", request => connector.GetExtractBooks());
            Route<GetPatientRequest>("get", request => Map<PatientEntity, PatientDto>(connector.GetPatientById(request.Id)));
            Route<GetPriceListRequest>("get", request => MapAll<PriceListEntity, PriceListItemDto>(connector.GetPriceList()));
            // LocalConnector answers these two for every branch: only the rows of the request's branch are kept
            Route<GetTodayJournalRequest>("get", request =>
            {
                var journal = connector.GetTodayJournal();
                journal.ForEach(x => x.Patients.RemoveAll(y => y.PriceListItem.AffiliateId != request.AffiliateId));
                return journal.Where(x => x.Patients.Count > 0).ToList();
            });
            Route<GetTodayPriceListRequest>("get", request =>
            {
                var branchItems = new HashSet<Guid>(connector.GetPriceList().Where(x => x.AffiliateId == request.AffiliateId).Select(x => x.Id));
                return connector.GetPriceListWithSelectedToday(request.PatientId).Where(x => branchItems.Contains(x.Id)).ToList();
            });
            Route<GetUserRequest>("get", request => Map<UserEntity, UserDto>(connector.GetUserById(request.Id)));
            Route<UserLoginRequest>("post", Login);

            Remove<RemoveAnalysisRequest>(connector.RemoveAnalysis);
            Remove<RemoveDiagnosisRequest>(connector.RemoveDiagnosis);
            Remove<RemoveDoctorRequest>(connector.RemoveDoctor);
            Remove<RemovePatientRequest>(connector.RemovePatient);
            Remove<RemovePriceListItemRequest>(connector.RemovePriceListItem);
            Remove<RemoveUserRequest>(connector.RemoveUser);

            Route<SearchPatientsRequest>("get", Search);

            Route<UpdateDiagnosesRequest>("post", request => Update<DiagnosisDto, DiagnosisEntity>(request.Items, connector.UpdateDiagnoses));
            Route<UpdateDoctorsRequest>("post", request => Update<DoctorDto, DoctorEntity>(request.Items, connector.UpdateDoctors));
            Route<UpdatePriceListRequest>("post", request => Update<PriceListItemDto, PriceListEntity>(request.Items, connector.UpdatePriceList));
            // LocalConnector answers UserLoginModel (Id, Login) here; the client reads List<UserDto>: the saved users go back
            Route<UpdateUsersRequest>("post", request => Update<UserDto, UserEntity>(request.Items, entities => connector.UpdateUsers(entities)));
        }

        private static void Route<TRequest>(string verb, Func<TRequest, object> handler)
        {
            routes[verb + "/" + typeof(TRequest).Name] = body => handler(JsonConvert.DeserializeObject<TRequest>(body));
        }

        private static void Remove<TRequest>(Action<Guid> remove) where TRequest : RemoveByIdRequestBase
        {
            Route<TRequest>("delete", request =>
            {
                remove(request.Id);
                return null;
            });
        }

        private static List<TDto> Update<TDto, TEntity>(List<TDto> items, Action<List<TEntity>> save)
        {
            var entities = MapAll<TDto, TEntity>(items);
            save(entities);
            return MapAll<TEntity, TDto>(entities);
        }

        private static AnalysisFinishedResponse SaveAnalysis(AnalysisDto dto)
        {
            var entity = Map<AnalysisDto, AnalysisEntity>(dto);
            // LocalConnector answers null unless this save finishes the whole research; the client reads Analysis always
            var response = connector.AddOrUpdateAnalysis(entity) ?? new AnalysisFinishedResponse();
            response.Analysis = Map<AnalysisEntity, AnalysisDto>(entity);
            return response;
        }

        private static UserLoginResult Login(UserLoginRequest request)
        {
            // LocalConnector.LoginUser hashes the password it is given, but ServerConnector.LoginUser sends the hash already:
            // the same look-up, with the stored hash compared as it comes
            using (var repo = new UniversalRepository())
            {
                var user = repo.Get<UserEntity>(x => x.Login == request.Login);
                return user != null && user.Password == request.PasswordHash
                    ? new UserLoginResult { IsAuthenticated = true, User = Map<UserEntity, UserDto>(user) }
                    : new UserLoginResult();
            }
        }

        private static SearchPatientsResponse Search(SearchPatientsRequest request)
        {
            // LocalConnector.SearchPatients takes the client's PatientViewModel, whose constructor loads its lists through
            // ServerConnector (App.ServerUrl): make it without the constructor and set only the fields the search reads
            var model = (PatientViewModel)FormatterServices.GetUninitializedObject(typeof(PatientViewModel));
            model.FirstName = request.FirstName;
            model.LastName = request.LastName;
            model.Patronymic = request.Patronymic;
            model.BirthYear = request.BirthYear;
            model.Email = request.Email;
            model.Status = request.Status;
            model.AffiliateId = request.AffiliateId;
            model.DoctorId = request.DoctorId;
            model.LastDate = request.LastDate;
            return new SearchPatientsResponse
            {
                Items = MapAll<PatientListItemViewModel, PatientSearchItemDto>(connector.SearchPatients(model))
            };
        }

        #endregion
    }
}
