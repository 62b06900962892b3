/*
 * Gives the WPF client a server connector that works straight against the local database through
 * UniversalRepository and EfContext. Every public method opens its own repository or context in a
 * using block and disposes it before returning, so calls share no state and need no particular
 * order. Reads load related entities with Include, or copy them out while the context is open,
 * because the caller uses them after disposal. Deletes remove dependent rows before the row they
 * reference, and the extract, journal and search methods do their grouping and counting in memory.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Contracts.DataContracts;
using Contracts.DataContracts.EntityData;
using Contracts.Requests;
using Contracts.Responses;
using Core.Helpers;
using Dal;
using Dal.DataAccess;
using Dal.Entities;
using Dal.Enums;
using Nelibur.ObjectMapper;
using NLog;
using Reports;
using WinUI.Models;
using WinUI.Models.EntityData;
using WinUI.ViewModel;

namespace WinUI.Communication
{
    /// <summary>
    /// Implements IServerConnector in-process. The class has no fields, so each call is independent
    /// of the others.
    /// </summary>
    public sealed class LocalConnector : IServerConnector
    {
        #region IServerConnector impl

        /// <summary>
        /// Saves the analysis and reports back only when this save completes its research. The
        /// response lists the ids of every analysis in that research and carries its auto-email and
        /// auto-print flags. It returns null when the research is absent, already finished, or
        /// still has unfinished analyses.
        /// </summary>
        public AnalysisFinishedResponse AddOrUpdateAnalysis(AnalysisEntity entity)
        {
            using (var repo = new UniversalRepository())
            {
                repo.AddOrUpdate(entity);

                // Reloads the price-list item after saving so the caller's entity carries the
                // current item and not just its id.
                entity.PriceListItem = repo.GetById<PriceListEntity>(entity.PriceListItemId);

                if (entity.Research != null && !entity.Research.IsFinished)
                {
                    // Queries the database after the save, so the analysis just written is counted
                    // with its new IsFinished value.
                    var analyses = repo.Context.AnalysisEntities.Where(x => x.ResearchId == entity.ResearchId)
                        .ToList();
                    var allFinished = analyses.All(x => x.IsFinished);
                    if (allFinished)
                    {
                        // Marks the research finished and saves it, so a later save of another
                        // analysis in it skips this block.
                        entity.Research.IsFinished = true;
                        repo.AddOrUpdate(entity.Research);
                        return new AnalysisFinishedResponse()
                        {
                            AnalysisIds = analyses.Select(x => x.Id).ToList(),
                            IsAutoEmail = entity.Research.IsAutoEmail,
                            IsAutoPrint = entity.Research.IsAutoPrint
                        };
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Saves the patient and returns the same instance with Doctor filled from the database.
        /// With no DoctorId, the lookup uses Guid.Empty.
        /// </summary>
        public PatientEntity AddOrUpdatePatient(PatientEntity entity)
        {
            using (var repo = new UniversalRepository())
            {
                repo.AddOrUpdate(entity);
                entity.Doctor = repo.GetById<DoctorEntity>(entity.DoctorId.GetValueOrDefault());
                return entity;
            }
        }

        public void AddOrUpdateResearch(ResearchEntity entity)
        {
            using (var repo = new UniversalRepository())
            {
                repo.AddOrUpdate(entity);
            }
        }

        public List<AffiliateEntity> GetAllAffiliates()
        {
            using (var repo = new UniversalRepository())
            {
                return repo.GetAll<AffiliateEntity>().ToList();
            }
        }

        public List<DiagnosisEntity> GetAllDiagnoses()
        {
            using (var repo = new UniversalRepository())
            {
                return repo.GetAll<DiagnosisEntity>().OrderBy(x => x.Id).ToList();
            }
        }

        public List<DoctorEntity> GetAllDoctors()
        {
            using (var repo = new UniversalRepository())
            {
                return repo.GetAll<DoctorEntity>().OrderBy(x => x.LastName).ToList();
            }
        }

        /// <summary>
        /// Executors are users whose Role is Executor. GetExtractBooks uses the same filter.
        /// </summary>
        public List<UserEntity> GetAllExecutors()
        {
            using (var repo = new UniversalRepository())
            {
                return repo.GetAll<UserEntity>().Where(x => x.Role == Dal.Enums.Role.Executor).ToList();
            }
        }

        public List<UserEntity> GetAllUsers()
        {
            using (var repo = new UniversalRepository())
            {
                return repo.GetAll<UserEntity>().ToList();
            }
        }

        /// <summary>
        /// Eager-loads Research, Executor and PriceListItem so these navigation properties are
        /// filled before the context is disposed.
        /// </summary>
        public List<AnalysisEntity> GetAnalysesByPatientId(Guid patientId)
        {
            using (var ef = new EfContext())
            {
                return ef.AnalysisEntities.Include(x => x.Research)
                    .Include(x => x.Executor)
                    .Include(x => x.PriceListItem)
                    .Where(x => x.Research.PatientId == patientId)
                    .ToList();
            }
        }

        /// <summary>
        /// Applies the optional lookups of an extract request to one analysis. A Guid.Empty id in
        /// the request means no filter on that field, so a request with all four ids empty keeps
        /// every analysis. Affiliate and doctor are read through Research.Patient, executor and
        /// price-list item from the analysis itself.
        /// </summary>
        private bool FilterByBooks(AnalysisEntity entity, GetExtractRequest request)
        {
            if (request.AffiliateId != Guid.Empty && entity.Research.Patient.AffiliateId != request.AffiliateId)
            {
                return false;
            }

            if (request.DoctorId != Guid.Empty && entity.Research.Patient.DoctorId != request.DoctorId)
            {
                return false;
            }

            if (request.ExecutorId != Guid.Empty && entity.ExecutorId != request.ExecutorId)
            {
                return false;
            }

            if (request.PriceListItemId != Guid.Empty && entity.PriceListItemId != request.PriceListItemId)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a report for a date range. Analyses are grouped by price-list item, each group
        /// giving the total count, how many were free, and the cost of the paid ones. The number of
        /// new patient cards is counted separately over the researches in the same range.
        /// </summary>
        public GetExtractResponse GetExtract(GetExtractRequest request)
        {
            using (var repo = new UniversalRepository())
            {
                var response = new GetExtractResponse();
                var from = request.From.Date;
                // The end date is moved to midnight of the following day and compared with <, so
                // the whole To day is included whatever its time of day. From is cut to its
                // midnight in the same way.
                var to = request.To.AddDays(1).Date;
                response.Items = repo.Filter<AnalysisEntity>(x => x.Research.CreationDate >= from && x.Research.CreationDate < to)
                    .Where(x => FilterByBooks(x, request))
                    .GroupBy(x => x.PriceListItem)
                    .Select(x => new ExtractItem()
                    {
                        AnalysisName = x.Key.Name,
                        Count = x.Count(),
                        FreeCount = x.Count(y => y.IsFree),
                        Cost = x.Key.Price * x.Count(y => !y.IsFree)
                    })
                    .ToList();

                response.NewCardCount = repo.Filter<ResearchEntity>(x => x.CreationDate >= from && x.CreationDate < to)
                    .Count(x => x.IsNewPatientCard);

                return response;
            }
        }

        /// <summary>
        /// Returns the four lookup lists that an extract request can filter by, each as Id and Name
        /// pairs. Doctors and executors take their display name from ToString.
        /// </summary>
        public GetExtractBooksResponse GetExtractBooks()
        {
            using (var repo = new UniversalRepository())
            {
                return new GetExtractBooksResponse()
                {
                    Affiliates = repo.GetAll<AffiliateEntity>()
                        .Select(x => new BookItemDto()
                        {
                            Id = x.Id,
                            Name = x.Name
                        })
                        .ToList(),
                    Doctors = repo.GetAll<DoctorEntity>()
                        .Select(x => new BookItemDto()
                        {
                            Id = x.Id,
                            Name = x.ToString()
                        })
                        .ToList(),
                    Executors = repo.GetAll<UserEntity>()
                        .Where(x => x.Role == Dal.Enums.Role.Executor)
                        .Select(x => new BookItemDto()
                        {
                            Id = x.Id,
                            Name = x.ToString()
                        })
                        .ToList(),
                    PriceListItems = repo.GetAll<PriceListEntity>()
                        .Select(x => new BookItemDto()
                        {
                            Id = x.Id,
                            Name = x.Name
                        })
                        .ToList()
                };
            }
        }

        /// <summary>
        /// Includes Doctor so the returned patient still has it after the context is disposed.
        /// SingleOrDefault gives null when no patient has the id.
        /// </summary>
        public PatientEntity GetPatientById(Guid id)
        {
            using (var ef = new EfContext())
            {
                return ef.PatientEntities
                    .Include(x => x.Doctor)
                    .SingleOrDefault(x => x.Id == id);
            }
        }

        /// <summary>
        /// Returns the price list in its Order sequence, the same order used by
        /// GetPriceListWithSelectedToday.
        /// </summary>
        public List<PriceListEntity> GetPriceList()
        {
            using (var ef = new EfContext())
            {
                return ef.PriceListEntities.OrderBy(x => x.Order).ToList();
            }
        }

        /// <summary>
        /// Marks each price-list item for a patient's visit today. IsSelectedToday is true when one
        /// of today's analyses uses the item. IsAvailableToday is false when any of today's
        /// analyses has the item's AnalysisType, and that includes the selected item itself.
        /// </summary>
        public List<PriceListTodayItemDto> GetPriceListWithSelectedToday(Guid patientId)
        {
            using (var repo = new UniversalRepository())
            {
                var today = DateTime.Today;
                // Matches today by comparing day, month and year separately, so any time of day on
                // the local current date counts.
                var analysesToday = repo
                    .Filter<AnalysisEntity>(x => x.Research.PatientId == patientId
                                                 && x.Research.CreationDate.Day == today.Day
                                                 && x.Research.CreationDate.Month == today.Month
                                                 && x.Research.CreationDate.Year == today.Year)
                    .ToList();

                // The price list is loaded first and then projected in memory, because the
                // projection calls Any and All on the already loaded analysesToday list.
                return repo.Context.PriceListEntities.OrderBy(x => x.Order).ToList()
                    .Select(x => new PriceListTodayItemDto()
                    {
                        Price = x.Price,
                        Name = x.Name,
                        Id = x.Id,
                        Type = x.AnalysisType,
                        IsSelectedToday = analysesToday.Any(y => y.PriceListItemId == x.Id),
                        IsAvailableToday = analysesToday.All(y => y.Type != x.AnalysisType)
                    })
                    .ToList();
            }
        }

        /// <summary>
        /// Gathers today's analyses across all patients, grouped by analysis type. Each group lists
        /// the patient, analysis, price-list item and doctor name, mapped to DTOs with TinyMapper.
        /// </summary>
        public List<JournalDto> GetTodayJournal()
        {
            using (var repo = new UniversalRepository())
            {
                var today = DateTime.Today;

                return repo
                    .Filter<AnalysisEntity>(x => x.Research.CreationDate.Day == today.Day
                                                 && x.Research.CreationDate.Month == today.Month
                                                 && x.Research.CreationDate.Year == today.Year)
                    .GroupBy(x => x.Type)
                    .Select(x => new JournalDto()
                    {
                        AnalysisType = x.Key,
                        Patients = x.Select(y => new
                            {
                                Entity = y.Research.Patient,
                                Analysis = y,
                                y.PriceListItem,
                                Doctor = y.Research.Patient.Doctor != null ? y.Research.Patient.Doctor.ToString() : "нет"
                            })
                            .ToList()
                            .ConvertAll(y => new PatientForJournalDto()
                            {
                                Doctor = y.Doctor,
                                Patient = TinyMapper.Map<PatientDto>(y.Entity),
                                Analysis = TinyMapper.Map<AnalysisDto>(y.Analysis),
                                PriceListItem = TinyMapper.Map<PriceListItemDto>(y.PriceListItem),
                            })
                    }).ToList();
            }
        }

        /// <summary>
        /// Includes Affiliate so the returned user keeps it after the context is disposed.
        /// </summary>
        public UserEntity GetUserById(Guid id)
        {
            using (var ef = new EfContext())
            {
                return ef.UserEntities.Include(x => x.Affiliate).SingleOrDefault(x => x.Id == id);
            }
        }

        /// <summary>
        /// Finds the user by exact login, then compares the stored Password with
        /// EncryptionHelper.EncryptSha512 of the supplied text. It returns null both for an unknown
        /// login and for a mismatch.
        /// </summary>
        public UserEntity LoginUser(string login, string pass)
        {
            using (var repo = new UniversalRepository())
            {
                var user = repo.Get<UserEntity>(x => x.Login == login);
                if (user == null)
                {
                    return null;
                }

                return user.Password == EncryptionHelper.EncryptSha512(pass) ? user : null;
            }
        }

        /// <summary>
        /// Deletes one analysis, and its research too when that was the research's last analysis.
        /// </summary>
        public void RemoveAnalysis(Guid analysisId)
        {
            using (var repo = new UniversalRepository())
            {
                var entity = repo.GetById<AnalysisEntity>(analysisId);
                // The research id is read before the delete, because the entity is gone
                // afterwards.
                var researchId = entity.ResearchId;

                repo.RemoveById<AnalysisEntity>(analysisId);

                // This query runs after the delete, so it sees the remaining analyses only.
                if (!repo.Filter<AnalysisEntity>(x => x.ResearchId == researchId).Any())
                {
                    repo.RemoveById<ResearchEntity>(researchId);
                }
            }
        }

        /// <summary>
        /// Removes the patient-diagnosis links that point at the diagnosis before removing the
        /// diagnosis itself.
        /// </summary>
        public void RemoveDiagnosis(Guid diagnosisId)
        {
            using (var repo = new UniversalRepository())
            {
                repo.RemoveMany<PatientDiagnosisRelation>(x => x.DiagnosisId == diagnosisId);
                repo.RemoveById<DiagnosisEntity>(diagnosisId);
            }
        }

        public void RemoveDoctor(Guid doctorId)
        {
            using (var repo = new UniversalRepository())
            {
                repo.RemoveById<DoctorEntity>(doctorId);
            }
        }

        /// <summary>
        /// Deletes a patient and all rows that refer to it, in order: analyses (through their
        /// research), researches, diagnosis links, then the patient. Children go before parents, so
        /// no analysis is left pointing at a deleted research and no research at a deleted patient.
        /// </summary>
        public void RemovePatient(Guid patientId)
        {
            using (var repo = new UniversalRepository())
            {
                repo.RemoveMany<AnalysisEntity>(x => x.Research.PatientId == patientId);
                repo.RemoveMany<ResearchEntity>(x => x.PatientId == patientId);
                repo.RemoveMany<PatientDiagnosisRelation>(x => x.PatientId == patientId);
                repo.RemoveSingle<PatientEntity>(x => x.Id == patientId);
            }
        }

        /// <summary>
        /// Removes every analysis that uses the item, in any research, before removing the item.
        /// </summary>
        public void RemovePriceListItem(Guid itemId)
        {
            using (var repo = new UniversalRepository())
            {
                repo.RemoveMany<AnalysisEntity>(x => x.PriceListItemId == itemId);
                repo.RemoveById<PriceListEntity>(itemId);
            }
        }

        public void RemoveUser(Guid userId)
        {
            using (var repo = new UniversalRepository())
            {
                repo.RemoveById<UserEntity>(userId);
            }
        }

        /// <summary>
        /// Searches patients by the non-empty fields of the model, with a case-insensitive
        /// substring match on name parts and birth year and exact matches on affiliate and doctor.
        /// Each hit gets its last visit date and counts of unfinished, unprinted, unemailed and all
        /// analyses. An empty model returns an empty list at once, without querying.
        /// </summary>
        public List<PatientListItemViewModel> SearchPatients(PatientViewModel model)
        {
            if (model.IsEmpty)
            {
                return Enumerable.Empty<PatientListItemViewModel>().ToList();
            }

            using (var repo = new UniversalRepository())
            {
                // All patients are loaded first, so the ToUpper and Contains filters run in memory
                // and a blank model field places no limit on results.
                var patients = repo.Context.PatientEntities.Include(x => x.Doctor).ToList()
                    .Where(x => string.IsNullOrWhiteSpace(model.FirstName) ||
                                x.FirstName.ToUpper().Contains(model.FirstName.ToUpper()))
                    .Where(x => string.IsNullOrWhiteSpace(model.LastName) ||
                                x.LastName.ToUpper().Contains(model.LastName.ToUpper()))
                    .Where(x => string.IsNullOrWhiteSpace(model.Patronymic) ||
                                x.Patronymic.ToUpper().Contains(model.Patronymic.ToUpper()))
                    .Where(x => string.IsNullOrWhiteSpace(model.BirthYear) ||
                                x.BirthYear.ToUpper().Contains(model.BirthYear.ToUpper()))
                    .Where(x => !model.AffiliateId.HasValue || x.AffiliateId == model.AffiliateId.Value)
                    .Where(x => !model.DoctorId.HasValue || x.DoctorId == model.DoctorId.Value)
                    .ToList();

                var ids = patients.Select(x => x.Id).ToList();
                // Only the five fields needed for the counts are projected in SQL for the matched
                // patients' analyses. They are then copied into memory and sorted newest first.
                var analyses = repo.Context.AnalysisEntities.Include(x => x.Research)
                    .Where(y => ids.Contains(y.Research.PatientId))
                    .Select(x => new
                    {
                        x.IsFinished,
                        x.IsPrinted,
                        x.Research.PatientId,
                        x.Research.CreationDate,
                        x.LastTimeSent
                    }).ToList()
                    .Select(x => new
                    {
                        x.IsFinished,
                        x.IsPrinted,
                        x.PatientId,
                        x.CreationDate,
                        x.LastTimeSent
                    })
                    .OrderByDescending(x => x.CreationDate).ToList();

                var result = patients
                    .Select(x => new PatientListItemViewModel()
                    {
                        Patient = TinyMapper.Map<PatientModel>(x),
                        LastDate = analyses
                            .Where(y => y.PatientId == x.Id)
                            .OrderByDescending(y => y.CreationDate)
                            .Select(y => y.CreationDate)
                            .DefaultIfEmpty(x.CreationDate)
                            .First(),
                        UndoneAnalysisCount = analyses.Where(y => y.PatientId == x.Id && !y.IsFinished).Count(),
                        UnprintAnalysisCount = analyses.Where(y => y.PatientId == x.Id && !y.IsPrinted).Count(),
                        UnemailAnalysisCount = analyses.Where(y => y.PatientId == x.Id && y.LastTimeSent == null)
                            .Count(),
                        AllAnalysisCount = analyses.Where(y => y.PatientId == x.Id).Count()
                    }).ToList();

                // The date filter applies to the computed LastDate, so a patient matches only when
                // their most recent activity falls on that day. An older visit on the chosen day
                // does not count.
                if (model.LastDate.HasValue)
                {
                    var from = model.LastDate.Value.Date;
                    var to = model.LastDate.Value.Date.AddDays(1);
                    result = result
                        .Where(x => x.LastDate >= from && x.LastDate < to)
                        .ToList();
                }

                // Newest activity first.
                return result.OrderByDescending(x => x.LastDate).ToList();
            }
        }

        /// <summary>
        /// Saves each diagnosis in the list's order through one repository. An empty list saves
        /// nothing.
        /// </summary>
        public void UpdateDiagnoses(List<DiagnosisEntity> diagnosisEntities)
        {
            using (var repo = new UniversalRepository())
            {
                foreach (var item in diagnosisEntities)
                {
                    repo.AddOrUpdate(item);
                }
            }
        }

        public void UpdateDoctors(List<DoctorEntity> doctorEntities)
        {
            using (var repo = new UniversalRepository())
            {
                foreach (var item in doctorEntities)
                {
                    repo.AddOrUpdate(item);
                }
            }
        }

        public void UpdatePriceList(List<PriceListEntity> priceList)
        {
            using (var repo = new UniversalRepository())
            {
                foreach (var item in priceList)
                {
                    repo.AddOrUpdate(item);
                }
            }
        }

        /// <summary>
        /// Saves each user and returns its Id and Login in input order. Both are read after
        /// AddOrUpdate, so they hold whatever the entity has after saving.
        /// </summary>
        public List<UserLoginModel> UpdateUsers(List<UserEntity> userEntities)
        {
            var result = new List<UserLoginModel>();
            using (var repo = new UniversalRepository())
            {
                foreach (var item in userEntities)
                {
                    repo.AddOrUpdate(item);
                    result.Add(new WinUI.Models.UserLoginModel() {Id = item.Id, Login = item.Login});
                }
            }

            return result;
        }

        #endregion       
    }
}
