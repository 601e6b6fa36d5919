/*
 * Checks the model without any window: the weights a pairwise comparison matrix derives, and the
 * numeric resolutions an issue generates from its range. The second test also follows the events
 * an issue raises and the negotiation's NeedsRecalculation flag as the range and the values
 * change.
 */
using System.Collections.Generic;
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
            // Comparisons are ordered as pairs (0,1), (0,2) and (1,2), so these say issue 1 is
            // worth half of issue 0, issue 2 a quarter of issue 0, and issue 2 half of issue 1.
            matrix.Comparisons[1].ComparisonValue = 0.25;
            matrix.Comparisons[2].ComparisonValue = 0.5;

            // The answers are consistent, so the weights are exactly 4:2:1; dividing by their sum
            // of 7 gives 4/7, 2/7 and 1/7.
            Assert.Equal(4.0 / 7, matrix.Eigenvector[issues[0]], 9);
            Assert.Equal(2.0 / 7, matrix.Eigenvector[issues[1]], 9);
            Assert.Equal(1.0 / 7, matrix.Eigenvector[issues[2]], 9);
        }

        [Fact]
        public void AnIssuesRangeGivesEvenlySpacedNumericResolutions()
        {
            Negotiation negotiation = new Negotiation();
            Issue issue = new Issue(negotiation);
            List<double> added = new List<double>(), removed = new List<double>();
            issue.OnResolutionAdded += r => added.Add(((NumericResolution)r).Number);
            issue.OnResolutionRemoved += r => removed.Add(((NumericResolution)r).Number);
            issue.LowBoundary = 0;
            issue.HighBoundary = 10;
            issue.Precision = 4;
            // With Precision 4 the range 0 to 10 gives four resolutions in whole steps of 3, and
            // the last one sits on the high boundary, 10.
            issue.GenerateResolutionsAutomatically = true;

            Assert.All(issue.Resolutions, r => Assert.IsType<NumericResolution>(r));
            Assert.Equal(new[] { 0.0, 3, 6, 10 }, issue.Resolutions.Select(r => ((NumericResolution)r).Number));
            Assert.Equal(new[] { 0.0, 3, 6, 10 }, added);
            // Generated resolutions start at .5 for each party; Party B is left unchanged, so it
            // still shows that default.
            Assert.All(issue.Resolutions, r => Assert.Equal(.5, r.value(negotiation.Parties[1])));

            // A range too small for whole steps keeps its options apart.
            negotiation.NeedsRecalculation = false;
            issue.HighBoundary = 1;
            // Steps of 1/3 are not whole numbers, so the points are fractions instead of
            // collapsing onto the same whole numbers.
            Assert.Equal(new[] { 0, 1.0 / 3, 2.0 / 3, 1 }, issue.Resolutions.Select(r => ((NumericResolution)r).Number));
            // Only 0 is kept; 3, 6 and 10 are removed and replaced, and both the boundary change
            // and setting a value mark the negotiation for recalculation.
            Assert.Equal(new[] { 3.0, 6, 10 }, removed);
            Assert.True(negotiation.NeedsRecalculation);
            negotiation.NeedsRecalculation = false;
            issue.Resolutions[1].setValue(negotiation.Parties[0], .9);
            Assert.True(negotiation.NeedsRecalculation);
        }
    }
}
