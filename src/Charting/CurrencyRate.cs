/*
 * Holds a currency code, display symbol and conversion rate, and converts amounts between this
 * currency and the base currency by multiplying or dividing by that rate.
 */
using System;

namespace Charting
{
    /// <summary>
    /// Rate per currency
    /// </summary>
    class CurrencyRate
    {
        private string code = Support.StringTable.GetString11();

        public string Code
        {
            get { return code; }
        }

        private string symbol = Support.StringTable.GetString11();

        public string Symbol
        {
            get { return symbol; }
        }

        private double rate = 1;

        public double Rate
        {
            get { return rate; }
        }

        public CurrencyRate(string code, string symbol, double rate)
        {
            this.code = code;
            this.symbol = symbol;
            this.rate = rate;
        }

        public bool IsBaseCurrency()
        {
            // Both sides are lowered before comparing, so the match ignores letter case; a null
            // code throws NullReferenceException.
            return code.ToLower().Equals(Support.StringTable.oub().ToLower());
        }

        public double ToBase(double amount)
        {
            // Example: with rate 2, ToBase(10) gives 20, and FromBase(20) gives 10 again.
            return amount * rate;
        }

        public double FromBase(double amount)
        {
            // A rate of 0 gives infinity or NaN here, because double division does not throw.
            return amount / rate;
        }

        public string Format(double amount)
        {
            // The amount is formatted as given, in this currency's units, and carries this currency's code.
            string value = string.Format(Support.StringTable.ouz(), amount);
            return (code + Support.StringTable.GetString27() + value);
        }

        private const string BaseCurrencyCode = "NGN";
    }
}
