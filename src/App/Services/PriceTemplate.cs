using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Services
{
    class PriceTemplate
    {
        private Dictionary<string, int> _priceTemplate = new Dictionary<string, int>();
        private Dictionary<string, Dictionary<int, int>> _discountTemplate = new Dictionary<string, Dictionary<int, int>>();

        public PriceTemplate(
            Dictionary<string, int> priceTemplate, 
            Dictionary<string, Dictionary<int, int>> discountTemplate)
        {
            _priceTemplate = priceTemplate;
            _discountTemplate = discountTemplate;
        }

        public string[] GetItemCodes()
        {
            return _priceTemplate.Keys.ToArray();
        }

        public bool HasItem(string code)
        {
            return _priceTemplate.ContainsKey(code);
        }

        public int GetPrice(string code)
        {
            return _priceTemplate[code];
        }

        /// <summary>
        /// The discount is the percentage of the last tier whose threshold does not exceed the
        /// amount. Keys are read in dictionary order, so tiers must be listed in ascending order.
        /// Example: tiers {10:5, 50:10}, price 100, amount 20 gives 5%, so floor(2000 * 0.95) =
        /// 1900.
        /// </summary>
        public int GetDiscountedPrice(string code, int amount)
        {
            var price = _priceTemplate[code];
            var salesDis = 0;
            // An unknown code throws KeyNotFoundException, both in the price map and in the
            // discount map.
            var discontTemp = _discountTemplate[code];
            foreach (var disAmount in discontTemp.Keys)
            {
                var discount = discontTemp[disAmount];
                
                if (disAmount > amount)
                {
                    break;
                }
                salesDis = discount;
            }
            
            // The total is rounded down to whole units.
            return (int)Math.Floor(price * amount * (1d - salesDis / 100d));
        }

        /// <summary>
        /// Savings are the undiscounted total minus the rounded-down discounted total.
        /// </summary>
        public int GetSavings(string code, int amount)
        {
            var totalPayment = GetDiscountedPrice(code, amount);
            return GetPrice(code) * amount - totalPayment;
        }

        public int GetDiscountPercent(string code, int amount)
        {
            var salesDis = 0;
            var discontTemp = _discountTemplate[code];
            foreach (var disAmount in discontTemp.Keys)
            {
                var discount = discontTemp[disAmount];

                if (disAmount > amount)
                {
                    break;
                }
                salesDis = discount;
            }

            return salesDis;
        }
    }
}
