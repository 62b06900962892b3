using System;
using Reports;
using WinUI.Analyses.Main;
using Xunit;

namespace Tests.Analyses
{
    public class MarTests
    {
        private const string Moderate = "Аутоиммунные реакции против сперматозоидов выражены в умеренной степени";
        private const string High = "Аутоиммунные реакции против сперматозоидов выражены в высокой степени";

        /// <param name="igG">typed IgG, null where the item has no IgG test</param>
        /// <param name="igA">typed IgA, null where the item has no IgA test</param>
        [Theory]
        [InlineData("MAR IgG", 0, "9", null, "Норма.")]
        [InlineData("MAR IgG", 0, "45", null, Moderate + ".")]
        [InlineData("MAR IgG", 1, "45", null, High + ".")]
        [InlineData("MAR IgA", 1, null, "10", Moderate + ".")]
        [InlineData("MAR IgA", 0, null, "101", "")]
        [InlineData("MAR IgG + IgA", 0, "51", "9", "IgG: " + High + ".\nIgA: Норма.")]
        [InlineData("MAR IgG + IgA", 1, "-", "-", "")]
        public void ConclusionFollowsTheItemAndTheReferencesOfTheDay(string item, int daysAfterMar2, string igG, string igA, string conclusion)
        {
            var results = new Mar();
            using (var screen = new Screen(results, item, AnalysisVersions.Mar2.AddDays(daysAfterMar2)))
            {
                Assert.Equal((igG != null, igA != null), (results.MarIgGTestIsEnabled, results.MarIgATestIsEnabled));
                Assert.Equal((igG == null ? "-" : null, igA == null ? "-" : null), (results.MarIgGTest, results.MarIgATest));
                results.MarIgGTest = igG ?? results.MarIgGTest;
                results.MarIgATest = igA ?? results.MarIgATest;
                Assert.Equal("[] " + conclusion.Replace("\n", Environment.NewLine), screen.Shown);
                Assert.Equal($"Не более {(daysAfterMar2 > 0 ? 40 : 50)} %", results.MarIgGTestDefault);
            }
        }
    }
}
