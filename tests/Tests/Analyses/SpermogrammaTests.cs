using System.Linq;
using WinUI.Analyses.Main;
using WinUI.ViewModel.Common;
using Xunit;

namespace Tests.Analyses
{
    public class SpermogrammaTests
    {
        private const string Item = "Спермограмма";

        /// <summary>A sample within the limits of both versions.</summary>
        private static readonly string[] Normal =
        {
            "Obiem=2,5", "Consistence=0,3", "Ph=7,5", "SpermCountInOne=50,2", "FastForwardMove=30", "SlowForwardMove=10",
            "NotForwardMove=10", "Jiznesposob=70", "GolovkaDefects=40", "MiddlePartDefects=20", "HvostDefects=10",
            "MixedPatology=10", "Leiko=0,5"
        };

        private static ValidatableViewModel[] BothVersions => new ValidatableViewModel[] { new Spermogramma(), new Spermogramma2() };

        [Fact]
        public void DerivedValuesAreCalculatedAndTheSampleIsNormal()
        {
            foreach (var results in BothVersions)
            {
                using (var screen = new Screen(results, Item, null, Normal))
                {
                    var s = (ISpermogramma)results;
                    Assert.Equal(("50", "40", "80", "20", "125,5"),
                        (s.NotSpermoMove, s.ProgressMovement, s.PatologyForms, s.NormalForms, s.SpermCountAll));
                    Assert.Equal("[] Нормозооспермия.", screen.Shown);
                    Assert.True(results.ValidateBeforeSave());
                }
            }
        }

        [Fact]
        public void EditedValuesRecalculateTheDerivedOnes()
        {
            foreach (var results in BothVersions)
            {
                using (new Screen(results, Item, null, Normal).Enter("FastForwardMove=20", "NotForwardMove=5", "GolovkaDefects=50", "Obiem=3"))
                {
                    var s = (ISpermogramma)results;
                    Assert.Equal(("65", "30", "90", "10", "150,6"),
                        (s.NotSpermoMove, s.ProgressMovement, s.PatologyForms, s.NormalForms, s.SpermCountAll));
                    Assert.True(results.ValidateBeforeSave());
                }
            }
        }

        [Fact]
        public void NoteDiagnosisIsAddedToTheConclusionOnce()
        {
            using (var screen = new Screen(new Spermogramma(), Item, null, Normal))
            {
                const string note = "В нативном препарате и в осадке после центрифугирования, в окрашенных мазках сперматозоиды не обнаружены";
                screen.Analysis.Note = note;
                screen.Analysis.Note = note + ".";
                Assert.Equal(" Азооспермия.", screen.Analysis.Model.Conclusion);
            }
        }

        [Theory]
        [InlineData("[SpermCountAll] Аспермия.", "Obiem=-")]
        [InlineData("[Obiem] Олигоспермия. Нормозооспермия.", "Obiem=1")]
        [InlineData("[] Гемоспермия. Нормозооспермия.", "VneshniyVid=Красная гомогенная")]
        [InlineData("[Consistence] Вискозипатия. Нормозооспермия.", "Consistence=0,6")]
        [InlineData("[NormalForms,PatologyForms,ProgressMovement] Астенотератозооспермия.", "FastForwardMove=10", "MixedPatology=28")]
        [InlineData("[ProgressMovement,SpermCountAll,SpermCountInOne] Олигоастенозооспермия.", "SpermCountInOne=10", "FastForwardMove=10")]
        [InlineData("[NormalForms,PatologyForms,SpermCountAll,SpermCountInOne] Олиготератозооспермия.", "SpermCountInOne=10", "MixedPatology=28")]
        [InlineData("[NormalForms,PatologyForms,ProgressMovement,SpermCountAll,SpermCountInOne] Олигоастенотератозооспермия.",
            "SpermCountInOne=10", "FastForwardMove=10", "MixedPatology=28")]
        [InlineData("[SpermCountInOne] Олигозооспермия.", "Obiem=5", "SpermCountInOne=10")]
        [InlineData("[SpermCountAll] Олигозооспермия.", "Obiem=1,5", "SpermCountInOne=20")]
        [InlineData("[ProgressMovement] Астенозооспермия.", "FastForwardMove=10")]
        [InlineData("[ProgressMovement] Астенозооспермия. Акинозооспермия.", "FastForwardMove=0", "SlowForwardMove=0", "NotForwardMove=0")]
        [InlineData("[NormalForms,PatologyForms] Тератозооспермия.", "MixedPatology=28")]
        [InlineData("[Jiznesposob] Некрозооспермия.", "Jiznesposob=50")]
        [InlineData("[Leiko] Пиоспермия. Нормозооспермия.", "Leiko=1")]
        [InlineData("[] ", "FastForwardMove=-", "SlowForwardMove=-", "NotForwardMove=-")]
        public void FindingsOfBothVersions(string shown, params string[] typed)
        {
            foreach (var results in BothVersions)
            {
                using (var screen = new Screen(results, Item, null, Normal.Concat(typed).ToArray()))
                {
                    Assert.Equal(shown, screen.Shown);
                }
            }
        }

        [Fact]
        public void NothingMeasuredIsAspermia()
        {
            foreach (var results in BothVersions)
            {
                using (var screen = new Screen(results, Item, null, Normal.Select(x => x.Split('=')[0] + "=-").ToArray()))
                {
                    Assert.Equal("[] Аспермия.", screen.Shown);
                    Assert.True(results.ValidateBeforeSave());
                }
            }
        }

        [Theory]
        [InlineData(Item, "[Obiem] Олигоспермия. Нормозооспермия.", "[] Нормозооспермия.", "Obiem=1,45")]
        [InlineData(Item, "[] Нормозооспермия.", "[SpermCountInOne] Олигозооспермия.", "Obiem=3", "SpermCountInOne=15,5")]
        [InlineData(Item, "[ProgressMovement] Астенозооспермия.", "[] Нормозооспермия.", "FastForwardMove=21")]
        [InlineData(Item, "[Jiznesposob] Некрозооспермия.", "[] Нормозооспермия.", "Jiznesposob=56")]
        [InlineData(Item, "[NormalForms,PatologyForms] Тератозооспермия.", "[] Нормозооспермия.", "MixedPatology=20")]
        [InlineData("Спермограмма (морфология по Крюгеру)", "[NormalForms,PatologyForms] ", "[] ", "MixedPatology=20")]
        public void SecondVersionHasItsOwnLimits(string item, string first, string second, params string[] typed)
        {
            var saved = Normal.Concat(typed).ToArray();
            using (var screen = new Screen(new Spermogramma(), item, null, saved))
            {
                Assert.Equal(first, screen.Shown);
            }
            using (var screen = new Screen(new Spermogramma2(), item, null, saved))
            {
                Assert.Equal(second, screen.Shown);
            }
        }
    }
}
