using System.Linq;
using Alerts;
using Xunit;

namespace TestCentre.Tests
{
    public class StatisticsTests
    {
        [Fact]
        public void DescriptiveStatsOfASortedSample()
        {
            var stats = new DescriptiveStats(new double[] { 2, 4, 4, 4, 5, 5, 7, 9 });
            Assert.Equal(8, stats.Count);
            Assert.Equal(5, stats.Mean, 10);
            Assert.Equal(4, stats.Variance, 10);
            Assert.Equal(2, stats.StandardDeviation, 10);
            Assert.Equal(7, stats.Range, 10);
            Assert.Equal(new[] { 4.0 }, stats.Modes.ToArray());
            Assert.True(stats.IsInteger);
        }
    }
}
