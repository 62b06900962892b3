using System;
using System.Runtime.Serialization;
using Contracts.DataContracts.EntityData;
using Contracts.Requests;
using Dal.Enums;
using Nelibur.ObjectMapper;
using WinUI.Communication;
using WinUI.Models.EntityData;
using WinUI.ViewModel;
using Xunit;

namespace Tests.Communication
{
    public class DtoMappingsTests
    {
        public DtoMappingsTests()
        {
            DtoMappings.Bind();
        }

        [Fact]
        public void SearchFieldsReachTheRequest()
        {
            // the search form as MainWindow fills it (its constructor asks the server for the books)
            var form = (PatientViewModel)FormatterServices.GetUninitializedObject(typeof(PatientViewModel));
            var doctorId = Guid.NewGuid();
            form.LastName = "Иванов";
            form.BirthYear = "1980";
            form.DoctorId = doctorId;
            form.LastDate = new DateTime(2026, 12, 1);

            var request = TinyMapper.Map<SearchPatientsRequest>(form);

            Assert.Equal("Иванов", request.LastName);
            Assert.Equal("1980", request.BirthYear);
            Assert.Equal(doctorId, request.DoctorId);
            Assert.Equal(new DateTime(2026, 12, 1), request.LastDate);
            Assert.Null(request.AffiliateId);
            Assert.Null(request.FirstName);
        }

        [Fact]
        public void SavedAnalysisTravelsWithItsResearchAndComesBack()
        {
            var model = new AnalysisModel
            {
                Type = AnalysisType.Mar,
                Results = "<Mar />",
                Conclusion = "Норма.",
                ExecutorId = Guid.NewGuid(),
                Research = new ResearchModel { Id = Guid.NewGuid(), IsAutoPrint = true, SexualAbstinence = "3" },
                PriceListItem = new PriceListModel { Name = "MAR-тест IgG", Price = 900 }
            };

            var dto = TinyMapper.Map<AnalysisDto>(model);
            var back = TinyMapper.Map<AnalysisModel>(dto);

            Assert.Equal(AnalysisType.Mar, back.Type);
            Assert.Equal("<Mar />", back.Results);
            Assert.Equal(model.ExecutorId, back.ExecutorId);
            Assert.Equal(model.Research.Id, back.Research.Id);
            Assert.True(back.Research.IsAutoPrint);
            Assert.Equal(900, back.PriceListItem.Price);
        }
    }
}
