using WinUI.Analyses.Special;
using WinUI.Validation;
using Xunit;

namespace Tests.Analyses
{
    public class ValidationTests
    {
        [Theory]
        [InlineData(" ", null, null, false, false, ValidationStatus.NullValue, 0)]
        [InlineData("-", 10, null, false, false, ValidationStatus.Ok, 0)]
        [InlineData("abc", null, null, false, false, ValidationStatus.Error, 0)]
        [InlineData("9", 10, 50, false, false, ValidationStatus.Warning, 9)]
        [InlineData("10", 10, 50, false, false, ValidationStatus.Ok, 10)]
        [InlineData("10", 10, 50, true, false, ValidationStatus.Warning, 10)]
        [InlineData("51", 10, 50, false, false, ValidationStatus.Warning, 51)]
        [InlineData("50", 10, 50, false, false, ValidationStatus.Ok, 50)]
        [InlineData("50", 10, 50, false, true, ValidationStatus.Warning, 50)]
        public void ValueIsCheckedAgainstItsBounds(string typed, int? min, int? max, bool excludeMin, bool excludeMax,
            ValidationStatus status, int result)
        {
            var asInt = ValidationHelper.Int(typed, min, max, excludeMin, excludeMax);
            var asDouble = ValidationHelper.Double(typed, min, max, excludeMin, excludeMax);
            Assert.Equal((status, result), (asInt.Status, asInt.Result));
            Assert.Equal((status, (double)result), (asDouble.Status, asDouble.Result));
        }

        [Theory]
        [InlineData("", false, false, false, false)]
        [InlineData("-", false, false, false, false)]
        [InlineData("abc", false, false, false, false)]
        [InlineData("99999999999", false, false, false, false)]
        [InlineData("4", true, true, false, false)]
        [InlineData("5", false, true, false, true)]
        [InlineData("6", false, false, true, true)]
        public void NotMeasuredOrUnparsableValueMeetsNoCondition(string typed, bool less, bool lessOrEq, bool greater, bool greaterOrEq)
        {
            var value = new AnalysisValue<int>(typed);
            Assert.Equal((less, lessOrEq, greater, greaterOrEq), (value.Less(5), value.LessOrEq(5), value.Greater(5), value.GreaterOrEq(5)));
        }

        [Theory]
        [InlineData("", null, true, true)]
        [InlineData("-", null, true, false)]
        [InlineData("abc", "Show Some Blood!", false, false)]
        [InlineData("2", "Warning", true, false)]
        public void ScreenMarksTheFieldByItsStatus(string typed, string mark, bool isValid, bool hasNulls)
        {
            var results = new Leiko();
            using (var screen = new Screen(results).Enter("Leikocyti=" + typed))
            {
                Assert.Equal(mark, screen[nameof(Leiko.Leikocyti)]);
                Assert.Equal((isValid, hasNulls), (results.IsValid, results.HasNulls));
            }
        }

        [Fact]
        public void FinishedAnalysisKeepsItsConclusion()
        {
            using (var screen = new Screen(new Leiko()).Enter("Leikocyti=2"))
            {
                screen.Analysis.IsFinished = true;
                screen.Analysis.Model.Conclusion = "Заключение врача.";
                Assert.Equal("[Leikocyti] Заключение врача.", screen.Shown);
            }
        }
    }
}
