using Core.Converters;
using WinUI.Analyses.Special;
using WinUI.ViewModel.Common;
using Xunit;

namespace Tests.Core
{
    public class XmlConverterTests
    {
        [Fact]
        public void ResultsSavedByTheScreenAreReadBackByReportAndScreen()
        {
            ValidatableViewModel saved = new Secret { Leikocyti = "12", Mikroflora = "кокковая", Sliz = "-" };

            // as AnalysisViewBase saves them
            var xml = XmlConverter<object>.ConvertToXml(saved, saved.GetType());

            // as the report producers and AnalysisViewModel read them
            var forReport = XmlConverter<Secret>.ConvertFromXml(xml);
            var forScreen = (Secret)XmlConverter<dynamic>.ConvertFromXml(xml, typeof(Secret));

            foreach (var read in new[] { forReport, forScreen })
            {
                Assert.Equal("12", read.Leikocyti);
                Assert.Equal("кокковая", read.Mikroflora);
                Assert.Equal("-", read.Sliz);
                Assert.Null(read.Eritrocyti);
            }
        }
    }
}
