using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using NLog;
using NLog.Targets;
using Reports.Data;
using Reports.ReportGenerator;
using Xunit;

namespace Tests.Reports
{
    public class ReportGeneratorTests
    {
        // Guid.Empty takes the default templates, the others the branch folders 01-04.
        private static readonly string[] Affiliates =
        {
            "00000000-0000-0000-0000-000000000000", "097B48FF-6923-E611-AC1A-60A44C42AA42", "7AC4E0DD-BF32-E611-9410-00155DBD13ED",
            "DAE2D6EA-A80A-EA11-9F6B-00155DBD13ED", "F342433E-F36B-1410-8C39-003A037DDCB7"
        };

        private readonly ReportGenerator generator = new ReportGenerator();

        [Fact]
        public void PdfShowsTheFilledTableThroughTheTemplate()
        {
            var result = generator.ExportReportToPdf(Export(new ReportTemplatesPathes(Guid.Empty).SimpleReport, "Simple"));
            var text = Encoding.GetEncoding(1251).GetString(result.Data);

            Assert.Equal(("application/pdf", "pdf"), (result.ContentType, result.Extension));
            Assert.StartsWith("%PDF-", text);
            Assert.Contains("PatientName: Иванов Иван Иванович", text);
            Assert.Contains("Name: Фруктоза", text);
            Assert.Contains("IsWarning: True", text);
        }

        // The renderer refuses a data set the template does not declare, a declared one not given, and a missing field.
        [Theory]
        [InlineData(nameof(ReportTemplatesPathes.SimpleReport), "Simple")]
        [InlineData(nameof(ReportTemplatesPathes.Akro), "Simple")]
        [InlineData(nameof(ReportTemplatesPathes.Dnk), "Simple")]
        [InlineData(nameof(ReportTemplatesPathes.Secret), "Simple")]
        [InlineData(nameof(ReportTemplatesPathes.Mar), "Mar")]
        [InlineData(nameof(ReportTemplatesPathes.Spermogramma), "Spermo")]
        [InlineData(nameof(ReportTemplatesPathes.Spermogramma2), "Spermo")]
        [InlineData(nameof(ReportTemplatesPathes.JournalVertical), "Journal")]
        [InlineData(nameof(ReportTemplatesPathes.JournalHorizontal), "Journal")]
        public void EveryBranchTemplateDeclaresWhatItsProducerGives(string template, string producer)
        {
            foreach (var affiliate in Affiliates)
            {
                var path = (string)typeof(ReportTemplatesPathes).GetProperty(template).GetValue(new ReportTemplatesPathes(new Guid(affiliate)));

                Assert.StartsWith("%PDF-", Encoding.ASCII.GetString(generator.ExportReportToPdf(Export(path, producer)).Data));
            }
        }

        [Fact]
        public void PrintingWithNoPrinterIsLoggedAndReturns()
        {
            var target = new MemoryTarget { Layout = "${message} ${exception}" };
            LogManager.Setup().LoadConfiguration(x => x.ForLogger().WriteTo(target));

            generator.ExportAndPrint(Export(new ReportTemplatesPathes(Guid.Empty).Spermogramma, "Spermo"));

            Assert.Contains(target.Logs, x => x.Contains("cannot find the default printer"));
        }

        [Fact]
        public void MissingTemplateIsRefused()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Templates\05\Mar.rdlc");

            Assert.Throws<FileNotFoundException>(() => generator.ExportReportToPdf(Export(path, "Mar")));
        }

        // The tables each producer fills, under the names it gives them.
        private static DataForExport Export(string path, string producer)
        {
            var common = new CommonData();
            common.Output.AddOutputRow("Иванов Иван Иванович", "1980", "3 дня", "1 апреля 2024 г.", "БИОХИМИЧЕСКОЕ ИССЛЕДОВАНИЕ ЭЯКУЛЯТА",
                "Норма", "на руки", "+7 900 000-00-00", "ivanov@example.com", "Петрова А. А.", string.Empty);
            common.Mar.AddMarRow("* <10% - норма");
            var table = new TableData();
            table.Output.AddOutputRow("Фруктоза", "12,5", "13-40 мкмоль/эякулят", true);
            var spermo = new SpermoData();
            var e = string.Empty;
            spermo.Output.AddOutputRow("Иванов Иван Иванович", "1980", "3 дня", "1 апреля 2024 г.", e, e, e, e, e, e, e, e, e, e, e, e, e, e,
                e, e, e, e, e, e, e, e, e, e, e, e, e, "нет", "+7 900 000-00-00", "ivanov@example.com", e, e);
            spermo.ExtendedData.AddExtendedDataRow(true);
            var journal = new PatientsByAnalysesData();
            journal.Output.AddOutputRow("Спермограмма", "Иванов Иван Иванович", "1980", "3 дня", 1, string.Empty, "Сидоров С. С.");

            var tables = producer switch
            {
                "Simple" => new (string, DataTable)[] { ("CommonData", common.Output), ("TableData", table.Output) },
                "Mar" => new (string, DataTable)[] { ("CommonData", common.Output), ("MarData", common.Mar), ("TableData", table.Output) },
                "Spermo" => new (string, DataTable)[]
                    { ("CommonData", spermo.Output), ("Warnings", new SpermoData().Output), ("ExtendedData", spermo.ExtendedData) },
                _ => new (string, DataTable)[] { ("Data", journal.Output) }
            };

            return new DataForExport
            {
                ReportPath = path,
                ReportDataList = tables.Select(x => new ReportData { DataTableName = x.Item1, Data = x.Item2 }).ToList()
            };
        }
    }
}
