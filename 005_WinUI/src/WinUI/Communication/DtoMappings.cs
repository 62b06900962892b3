using Contracts.DataContracts.EntityData;
using Contracts.Requests;
using Nelibur.ObjectMapper;
using WinUI.Models;
using WinUI.Models.EntityData;
using WinUI.ViewModel;
using WinUI.ViewModel.Administration;

namespace WinUI.Communication
{
    /// <summary>
    /// Привязки TinyMapper между моделями клиента и контрактами сервера
    /// </summary>
    public static class DtoMappings
    {
        #region Public Methods

        public static void Bind()
        {
            BindBoth<AnalysisModel, AnalysisDto>();
            BindBoth<DiagnosisModel, DiagnosisDto>();
            BindBoth<DoctorModel, DoctorDto>();
            BindBoth<PatientModel, PatientDto>();
            BindBoth<PriceListModel, PriceListItemDto>();
            BindBoth<ResearchModel, ResearchDto>();
            BindBoth<UserModel, UserDto>();
            BindBoth<UserModel, UserViewModel>();
            TinyMapper.Bind<AffiliateDto, AffiliateModel>();
            TinyMapper.Bind<DiagnosisModel, DiagnosisViewModel>();
            TinyMapper.Bind<PatientViewModel, SearchPatientsRequest>();
            TinyMapper.Bind<UserModel, UserLoginModel>();
        }

        #endregion

        #region Private Methods

        private static void BindBoth<TModel, TDto>()
        {
            TinyMapper.Bind<TModel, TDto>();
            TinyMapper.Bind<TDto, TModel>();
        }

        #endregion
    }
}
