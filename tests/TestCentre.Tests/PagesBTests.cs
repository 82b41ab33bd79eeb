using System.Collections.Generic;
using App.Services;
using Xunit;

namespace TestCentre.Tests
{
    public class PagesBTests
    {
        // The Licence page's buy dialog prices an amount with the last discount tier it reaches.
        [Fact]
        public void BuyPriceTakesTheLastTierReachedAndRoundsDown()
        {
            var prices = new PriceTemplate(
                new Dictionary<string, int> { ["T"] = 33 },
                new Dictionary<string, Dictionary<int, int>> { ["T"] = new Dictionary<int, int> { [10] = 5, [50] = 10 } });

            Assert.Equal(new[] { "T" }, prices.GetItemCodes());
            Assert.Equal(0, prices.GetDiscountPercent("T", 9));
            Assert.Equal(297, prices.GetDiscountedPrice("T", 9));
            Assert.Equal(5, prices.GetDiscountPercent("T", 10));
            // 33 * 49 * 0.95 = 1536.15
            Assert.Equal(1536, prices.GetDiscountedPrice("T", 49));
            Assert.Equal(81, prices.GetSavings("T", 49));
            Assert.Equal(10, prices.GetDiscountPercent("T", 50));
            Assert.Throws<KeyNotFoundException>(() => prices.GetDiscountedPrice("U", 1));
        }
    }
}
