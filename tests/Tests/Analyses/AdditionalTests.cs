using WinUI.Analyses.Additional;
using Xunit;

namespace Tests.Analyses
{
    public class AdditionalTests
    {
        private const string Disorder = "Нарушена акросомальная реакция сперматозоидов.";

        /// <summary>The factors of the index and of the activity go by the sperm count: below 1, up to 30, 60, 120, 240 and above.</summary>
        [Theory]
        [InlineData("0,5", "15", "1", "33,33", "599,52", "[] Норма.")]
        [InlineData("0,5", "31", "1", "32,26", "580,18", "[] Норма.")]
        [InlineData("0,5", "61", "1", "32,79", "589,69", "[] Норма.")]
        [InlineData("0,5", "121", "1", "33,06", "594,57", "[] Норма.")]
        [InlineData("0,5", "241", "1", "33,2", "597,03", "[] Норма.")]
        [InlineData("0,5", "10", "1", "50", "899,28", "[AllSpermCount] Норма.")]
        [InlineData("0,5", "0,5", "1", "10000", "3597,12", "[AllSpermCount,Index] " + Disorder)]
        [InlineData("0,5", "50", "2,5", "8", "359,71", "[Index] " + Disorder)]
        [InlineData("0,5", "50", "0,25", "80", "359,71", "[Index] " + Disorder)]
        [InlineData("-", "-", "-", "-", "-", "[] ")]
        public void Akrosin(string dkp, string allSpermCount, string pk, string index, string aktivnost, string shown)
        {
            var results = new Akro();
            using (var screen = new Screen(results, "Акрозин").Enter("Dkp=" + dkp, "AllSpermCount=" + allSpermCount, "Pk=" + pk))
            {
                Assert.Equal((index, aktivnost), (results.Index, results.Aktivnost));
                Assert.Equal(shown, screen.Shown);
            }
        }

        /// <summary>Without sperm the index and the activity can't be worked out, and the analysis can't be finished.</summary>
        [Fact]
        public void AkrosinWithoutSperm()
        {
            var results = new Akro();
            using (new Screen(results, "Акрозин").Enter("Dkp=0,5", "AllSpermCount=0", "Pk=1"))
            {
                results.ForceValidate();
                Assert.Equal(("", "", true), (results.Index, results.Aktivnost, results.HasNulls));
            }
        }

        [Theory]
        [InlineData("80", "15", "5", "25", "[] Норма.")]
        [InlineData("69", "31", "0", "31", "[ZrelieSpermatozoidi] Нарушена конденсация (упаковка) хроматина сперматозоидов.")]
        [InlineData("70", "15", "15", "45", "[StepOfCondAndStab] Нарушена конденсация (упаковка) хроматина сперматозоидов.")]
        [InlineData("-", "-", "-", "-", "[] ")]
        public void Histones(string zrelie, string dekondensa, string nezreliy, string step, string shown)
        {
            var results = new Gistoni();
            using (var screen = new Screen(results, "Гистоны").Enter("ZrelieSpermatozoidi=" + zrelie, "Dekondensa=" + dekondensa))
            {
                Assert.Equal((nezreliy, step), (results.NezreliyHromatin, results.StepOfCondAndStab));
                Assert.Equal(shown, screen.Shown);
            }
        }

        [Theory]
        [InlineData("70", "20", "5", "3", "2", "90", "10", "1,47", "[] Норма.")]
        [InlineData("40", "40", "10", "5", "5", "80", "20", "1,95",
            "[AverageScore,WithFragment,WithoutFragment] Повышена фрагментация ДНК сперматозоидов.")]
        [InlineData("80", "5", "5", "5", "5", "85", "15", "1,5", "[WithFragment] Повышен процент сперматозоидов с фрагментацией ДНК.")]
        [InlineData("50", "40", "5", "3", "2", "90", "10", "1,67", "[AverageScore] Повышена степень фрагментации ДНК сперматозоидов.")]
        [InlineData("-", "-", "-", "-", "-", "-", "-", "-", "[] ")]
        public void DnaFragmentation(string big, string medium, string small, string withoutHalo, string degraded,
            string withoutFragment, string withFragment, string averageScore, string shown)
        {
            var results = new Dnk();
            using (var screen = new Screen(results, "Днк Фрагментация").Enter("BigHalo=" + big, "MediumHalo=" + medium,
                "SmallHalo=" + small, "WithoutHalo=" + withoutHalo, "Degraded=" + degraded))
            {
                Assert.Equal((withoutFragment, withFragment, averageScore), (results.WithoutFragment, results.WithFragment, results.AverageScore));
                Assert.Equal(shown, screen.Shown);
                Assert.True(results.ValidateBeforeSave());
            }
        }
    }
}
