using System;
using System.Collections.Generic;
using Alerts;
using Support;
using TestCentre;

namespace App.Services
{
    /// <summary>
    /// Keeps the transactions and per-code quantities fetched from the server; it is reached
    /// through GetInstance.
    /// </summary>
    internal class ProductCatalog
    {
        private static ProductCatalog instance;
        private List<Transaction> items = new List<Transaction>();
        private Dictionary<string, int> quantities = new Dictionary<string, int>();

        public List<Transaction> Items()
        {
            return items;
        }

        public Dictionary<string, int> Quantities()
        {
            return quantities;
        }

        /// <summary>
        /// Every known price code starts at quantity zero until the server data replaces the map.
        /// </summary>
        public ProductCatalog()
        {
            quantities.Clear();
            foreach (string code in ServiceLocator.GetPriceTemplate().GetItemCodes())
            {
                quantities[code] = 0;
            }
        }

        public List<Transaction> Find(string reference, string currency, int fromTime, int toTime)
        {
            List<Transaction> result = new List<Transaction>();
            foreach (Transaction transaction in items)
            {
                bool referenceMatches = string.IsNullOrEmpty(reference)
                    || transaction.Reference.Equals(reference, StringComparison.OrdinalIgnoreCase);
                bool currencyMatches = string.IsNullOrEmpty(currency)
                    || transaction.Currency.Equals(currency, StringComparison.OrdinalIgnoreCase);
                bool afterStart = transaction.Timestamp >= fromTime;
                // A toTime of zero or below means no upper bound, whereas fromTime is always
                // applied.
                bool beforeEnd = toTime <= 0 || transaction.Timestamp <= toTime;
                if (referenceMatches && currencyMatches && afterStart && beforeEnd)
                {
                    result.Add(transaction);
                }
            }
            return result;
        }

        /// <summary>
        /// Fails early, with a message through the callback, when the server is not connected or
        /// the account is inactive.
        /// </summary>
        public void Load(Action<bool, string> callback)
        {
            ServerSettings settings = new ServerSettings(true);
            if (!settings.HasConnected())
            {
                callback?.Invoke(false, StringTable.pjt());
                return;
            }
            if (!settings.IsAccountActive())
            {
                callback?.Invoke(false, StringTable.pju());
                return;
            }
            ServerApi api = new ServerApi();
            api.PostQuery(response => OnLoaded(response, callback));
        }

        private void OnLoaded(ApiResponse response, Action<bool, string> callback)
        {
            if (!response.IsSuccess())
            {
                callback?.Invoke(response.IsSuccess(), response.GetMessageText());
                return;
            }
            Dictionary<string, object> data = response.GetValue<Dictionary<string, object>>(StringTable.oig());
            List<Dictionary<string, object>> rows = JsonListHelper.ParseList<Dictionary<string, object>>(data, StringTable.qrq());
            // The old items and quantities are dropped only after a successful response.
            items.Clear();
            quantities.Clear();
            ServiceLocator.GetPriceTemplate().GetItemCodes();
            // The quantities map is replaced by the server's map, so codes missing from the
            // response are no longer present.
            quantities = JsonListHelper.GetValue<Dictionary<string, int>>(data, StringTable.qrr());
            foreach (Dictionary<string, object> row in rows)
            {
                items.Add(new Transaction(row));
            }
            callback?.Invoke(response.IsSuccess(), response.GetMessageText());
        }

        public static ProductCatalog GetInstance()
        {
            if (instance == null)
            {
                instance = new ProductCatalog();
            }
            return instance;
        }
    }
}
