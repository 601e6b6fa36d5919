using System.Linq;
using Parley.Model;
using Xunit;

namespace Parley.Tests
{
    public class ModelTests
    {
        [Fact]
        public void AConsistentMatrixGivesItsExactWeights()
        {
            Negotiation negotiation = new Negotiation();
            Issue[] issues = { new Issue(negotiation), new Issue(negotiation), new Issue(negotiation) };
            Matrix matrix = new Matrix();
            foreach (Issue issue in issues)
                matrix.addComparable(issue);
            matrix.initComparisons();
            // A comparison's value is how many times its second item is worth its first.
            matrix.Comparisons[0].ComparisonValue = 0.5;
            matrix.Comparisons[1].ComparisonValue = 0.25;
            matrix.Comparisons[2].ComparisonValue = 0.5;

            Assert.Equal(4.0 / 7, matrix.Eigenvector[issues[0]], 9);
            Assert.Equal(2.0 / 7, matrix.Eigenvector[issues[1]], 9);
            Assert.Equal(1.0 / 7, matrix.Eigenvector[issues[2]], 9);
        }

        [Fact]
        public void AnIssuesRangeGivesEvenlySpacedNumericResolutions()
        {
            Issue issue = new Issue(new Negotiation());
            issue.LowBoundary = 0;
            issue.HighBoundary = 10;
            issue.Precision = 4;
            issue.GenerateResolutionsAutomatically = true;

            Assert.All(issue.Resolutions, r => Assert.IsType<NumericResolution>(r));
            Assert.Equal(new[] { 0.0, 3, 6, 10 }, issue.Resolutions.Select(r => ((NumericResolution)r).Number));
        }
    }
}
