using WinUI.Analyses.Additional;
using WinUI.ViewModel.Common;
using Xunit;

namespace Tests.Analyses
{
    public class BioTests
    {
        private const string Item = "Биохимия";

        private static readonly string[] Normal =
        {
            "Obiem=3", "AlfaGlikozidazaLeft=0,5", "AlfaGlikozidazaRight=0,3", "FructozaMeasured=1", "FructozaStandard=2"
        };

        private static ValidatableViewModel[] BothVersions => new ValidatableViewModel[] { new Bio(), new Bio2() };

        [Theory]
        [InlineData("27,63", "21", "[] Норма.")]
        [InlineData("27,63", "10,5", "[Fructoza] Нарушение функции визикул.", "FructozaMeasured=0,5")]
        [InlineData("27,63", "13", "[Fructoza] Нарушение функции визикул.", "FructozaMeasured=13", "FructozaStandard=42")]
        [InlineData("6,91", "21", "[AlfaGlikozidaza] Нарушение функции придатков яичек.", "AlfaGlikozidazaRight=0,45")]
        [InlineData("20", "21", "[AlfaGlikozidaza] Нарушение функции придатков яичек.", "AlfaGlikozidazaRight=0,35525")]
        [InlineData("-", "-", "[] ", "Obiem=-", "AlfaGlikozidazaLeft=-", "AlfaGlikozidazaRight=-", "FructozaMeasured=-", "FructozaStandard=-",
            "Popravka=-", "CytratMeasured=-", "CytratStandard=-", "ZincMeasured=-", "ZincStandard=-", "ZincRedoMeasured=-", "ZincRedoStandard=-")]
        public void FindingsOfBothVersions(string alfaGlikozidaza, string fructoza, string shown, params string[] typed)
        {
            foreach (var results in BothVersions)
            {
                using (var screen = new Screen(results, Item).Enter(Normal))
                {
                    foreach (var pair in typed)
                    {
                        if (results.GetType().GetProperty(pair.Split('=')[0]) != null)
                        {
                            screen.Enter(pair);
                        }
                    }
                    dynamic shownResults = results;
                    Assert.Equal((alfaGlikozidaza, fructoza), ((string)shownResults.AlfaGlikozidaza, (string)shownResults.Fructoza));
                    Assert.Equal(shown, screen.Shown);
                }
            }
        }

        [Theory]
        [InlineData("1", "1", "12", "[] Норма.")]
        [InlineData("0,5", "1", "6", "[Cytrat] Нарушение функции простаты.")]
        [InlineData("10", "12", "10", "[Cytrat] Нарушение функции простаты.")]
        public void CitrateOfTheFirstVersion(string measured, string standard, string cytrat, string shown)
        {
            var results = new Bio();
            using (var screen = new Screen(results, Item).Enter(Normal).Enter("CytratMeasured=" + measured, "CytratStandard=" + standard))
            {
                Assert.Equal(cytrat, results.Cytrat);
                Assert.Equal(shown, screen.Shown);
            }
        }

        /// <summary>A zinc above 40 standards is measured again in a twofold dilution; the redo then replaces the first value.</summary>
        [Theory]
        [InlineData("0,4", "1", "", "", "0,61", false, false, "[] Норма.")]
        [InlineData("0,1", "1", "", "", "0,15", false, false, "[Zinc] TODO: диагноз при снижении цинка.")]
        [InlineData("2", "1", "", "", "3,06", false, false, "[Zinc] TODO: диагноз при повышении цинка.")]
        [InlineData("50", "1", "-", "-", "76,5", true, false, "[Zinc] TODO: диагноз при повышении цинка.")]
        [InlineData("50", "1", "0,2", "1", "0,61", false, true, "[] Норма.")]
        public void ZincOfTheSecondVersion(string measured, string standard, string redoMeasured, string redoStandard,
            string zinc, bool requiresRedo, bool redoFilled, string shown)
        {
            var results = new Bio2();
            using (var screen = new Screen(results, Item).Enter(Normal).Enter("ZincMeasured=" + measured, "ZincStandard=" + standard,
                "ZincRedoMeasured=" + redoMeasured, "ZincRedoStandard=" + redoStandard))
            {
                Assert.Equal(zinc, results.Zinc);
                Assert.Equal((requiresRedo, redoFilled, requiresRedo || redoFilled), (results.RequiresRedo, results.BlockZincFirst, results.RedoUnlocked));
                Assert.Equal(shown, screen.Shown);
            }
        }
    }
}
