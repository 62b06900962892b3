using System.Linq;
using WinUI.Analyses.Main;
using Xunit;

namespace Tests.Analyses
{
    public class RosTests
    {
        private const string Native = "ROS";
        private const string Washed = "ROS отмытый";
        private const string Antioxidant = "Антиокислительная активность семенной плазмы";
        private const string Oxisperm = "Оксисперм";

        [Theory]
        [InlineData(Native, "AfkControlSystem,AfkOtmitieSpermoMeasured,AfkSemennoyPlazmi,FormazanEstimation,MaxSvetimost,Naklon,SpermoConcentration")]
        [InlineData(Washed, "AfkControlSystem,AfkSemennoyPlazmi,FormazanEstimation,Naklon,Svetosumma", "10")]
        [InlineData(Antioxidant + " (ТАС)", "AfkOtmitieSpermoMeasured,FormazanEstimation,MaxSvetimost,SpermoConcentration,Svetosumma")]
        [InlineData(Oxisperm, "AfkControlSystem,AfkOtmitieSpermoMeasured,AfkSemennoyPlazmi,MaxSvetimost,Naklon,SpermoConcentration,Svetosumma")]
        [InlineData("ROS (другой)", "", null)]
        public void ItemDecidesWhichFieldsAreNotMeasured(string item, string dashed, string concentration = "-")
        {
            var results = new Ros();
            using (new Screen(results, item))
            {
                var fields = typeof(Ros).GetProperties().Where(x => x.CanWrite && x.GetValue(results) as string == "-");
                Assert.Equal(dashed, string.Join(",", fields.Select(x => x.Name).OrderBy(x => x, System.StringComparer.Ordinal)));
                Assert.Equal(concentration, results.SpermoConcentration);
            }
        }

        [Theory]
        [InlineData(Native, "-", "-", "[] Норма.", "Svetosumma=2")]
        [InlineData(Native, "-", "-", "[Svetosumma] Избыточная продукция активных форм кислорода.", "Svetosumma=3")]
        [InlineData(Native, "-", "-", "[] ", "Svetosumma=-")]
        [InlineData(Washed, "1,5", "-", "[] Норма.", "AfkOtmitieSpermoMeasured=1,5")]
        [InlineData(Washed, "1,5", "-", "[] Норма.", "AfkOtmitieSpermoMeasured=3", "SpermoConcentration=20")]
        [InlineData(Washed, "3", "-", "[MaxSvetimost] Избыточная продукция активных форм кислорода. Оксидативный стресс сперматозоидов.",
            "AfkOtmitieSpermoMeasured=1,5", "SpermoConcentration=5")]
        [InlineData(Antioxidant, "-", "60", "[] Норма.", "AfkSemennoyPlazmi=4", "AfkControlSystem=10")]
        [InlineData(Antioxidant, "-", "50", "[Naklon] Антоксидантная активность семенной плазмы снижена.", "AfkSemennoyPlazmi=5", "AfkControlSystem=10")]
        [InlineData(Oxisperm, "-", "-", "[] Норма.", "FormazanEstimation=1")]
        [InlineData(Oxisperm, "-", "-", "[] Окислительные повреждения сперматозоидов в слабой степени.", "FormazanEstimation=2")]
        [InlineData(Oxisperm, "-", "-", "[FormazanEstimation] Окислительные повреждения сперматозоидов в умеренной степени.", "FormazanEstimation=3")]
        [InlineData(Oxisperm, "-", "-", "[FormazanEstimation] Окислительные повреждения сперматозоидов в высокой степени.", "FormazanEstimation=4")]
        public void DerivedValuesAndConclusion(string item, string maxSvetimost, string naklon, string shown, params string[] typed)
        {
            var results = new Ros();
            using (var screen = new Screen(results, item).Enter(typed))
            {
                Assert.Equal((maxSvetimost, naklon), (results.MaxSvetimost, results.Naklon));
                Assert.Equal(shown, screen.Shown);
            }
        }
    }
}
