using WinUI.Analyses.Special;
using Xunit;

namespace Tests.Analyses
{
    public class SpecialTests
    {
        [Theory]
        [InlineData("0,5", "[] Норма.")]
        [InlineData("1", "[Leikocyti] Пиоспермия.")]
        [InlineData("-", "[] ")]
        public void Leikoscreen(string leikocyti, string shown)
        {
            using (var screen = new Screen(new Leiko()).Enter("Leikocyti=" + leikocyti))
            {
                Assert.Equal(shown, screen.Shown);
            }
        }

        [Theory]
        [InlineData("0,5", "[] Количество прогрессивно подвижных сперматозоидов недостаточно для проведения ИОСС.")]
        [InlineData("1", "[] Норма.")]
        [InlineData("-", "[] ")]
        public void TrialWashing(string concentration, string shown)
        {
            using (var screen = new Screen(new ProbnayaOtmivka()).Enter("Concentration=" + concentration, "MarIgGTest=60", "MarIgATest=-"))
            {
                Assert.Equal(shown, screen.Shown);
            }
        }
    }
}
