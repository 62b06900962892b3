/*
 * Builds .rdlc template file paths under the application's base directory. The constructor maps an
 * affiliate Guid to a folder name. An unknown Guid leaves that folder null, so the instance
 * properties fall back to Templates\Default. Akro and Dnk send affiliate "01" to folder "02"
 * instead. The journal paths are static and sit directly under Templates.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Reports.ReportGenerator;

public sealed class ReportTemplatesPathes
{
    private const string DnkName = "Dnk";
    private const string JournalHorizontalName = "JournalHorizontal";
    private const string JournalVerticalName = "Journal";
    private const string MarName = "Mar";
    private const string SecretName = "Secret";
    private const string SimpleReportName = "SimpleReport";
    private const string SpermogrammaName = "Spermogramma";
    private const string Spermogramma2Name = "Spermogramma2";

    /// <summary>
    /// Lists the known affiliate ids and their subfolder names; any other id gets no folder.
    /// </summary>
    private static readonly Dictionary<Guid, string> reportsMap = new()
    {
        { new Guid("097B48FF-6923-E611-AC1A-60A44C42AA42"), "01" },
        { new Guid("7AC4E0DD-BF32-E611-9410-00155DBD13ED"), "02" },
        { new Guid("DAE2D6EA-A80A-EA11-9F6B-00155DBD13ED"), "03" },
        { new Guid("F342433E-F36B-1410-8C39-003A037DDCB7"), "04" }
    };

    /// <summary>
    /// Null unless the constructor found the id in reportsMap; this decides between custom and
    /// default paths.
    /// </summary>
    private readonly string reportsFolder;

    public ReportTemplatesPathes(Guid affiliateId)
    {
        if (reportsMap.TryGetValue(affiliateId, out var folder))
        {
            reportsFolder = folder;
        }
    }

    /// <summary>
    /// Akro reuses the SimpleReport template. Affiliate "01" reads it from folder "02"; other
    /// affiliates pass null, which falls back to their own folder.
    /// </summary>
    public string Akro => CreateReportPath(SimpleReportName, reportsFolder == "01" ? "02" : default);

    public string Dnk => CreateReportPath(DnkName, reportsFolder == "01" ? "02" : default);

    public static string JournalHorizontal => CreateJournalPath(JournalHorizontalName);

    public static string JournalVertical => CreateJournalPath(JournalVerticalName);

    public string Mar => CreateReportPath(MarName);

    public string Secret => CreateReportPath(SecretName);

    public string SimpleReport => CreateReportPath(SimpleReportName);

    public string Spermogramma => CreateReportPath(SpermogrammaName);

    public string Spermogramma2 => CreateReportPath(Spermogramma2Name);

        /// <summary>
        /// customFolder is only consulted when reportsFolder is set; an unmapped affiliate always
        /// gets the Default folder.
        /// </summary>
        private string CreateReportPath(string templateName, string customFolder = null)
        {
            return reportsFolder is not null
                ? CreateCustomReportPath(templateName, customFolder)
                : CreateDefaultReportPath(templateName);
        }

        private string CreateCustomReportPath(string templateName, string customFolder = null)
        {
            // For an id mapped to "03", Mar yields BaseDirectory plus Templates\03\Mar.rdlc.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $@"Templates\{customFolder ?? reportsFolder}\{templateName}.rdlc");
        }

        private static string CreateDefaultReportPath(string templateName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $@"Templates\Default\{templateName}.rdlc");
        }

        private static string CreateJournalPath(string templateName)
        {
            // Uses no affiliate folder, so the result is the same for every instance.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"Templates\\{templateName}.rdlc");
        }
    }
