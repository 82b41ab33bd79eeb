using System.Collections.Generic;
using Charting;
using Newtonsoft.Json;

namespace App.Services
{
    /// <summary>
    /// Lazy singletons with no locking; they are meant to be used from one thread only.
    /// </summary>
    internal class ServiceLocator
    {
        private static ContentStore contentStore;
        private static Charting.CandidateRepository candidateRepository;
        private static ServerManager serverManager;
        private static PriceTemplate priceTemplate;
        private static TemplateFiller smsPlaceholders;

        public static ContentStore GetApiService()
        {
            if (contentStore == null)
            {
                contentStore = new ContentStore(AppConfig.ServerConfigPath);
            }
            return contentStore;
        }

        public static Charting.CandidateRepository GetSyncService()
        {
            if (candidateRepository == null)
            {
                candidateRepository = new Charting.CandidateRepository(AppConfig.ServerConfigPath);
            }
            return candidateRepository;
        }

        public static ServerManager GetBillingService()
        {
            if (serverManager == null)
            {
                serverManager = new ServerManager(AppConfig.ServerDataPath);
            }
            return serverManager;
        }

        /// <summary>
        /// The price and discount tables are parsed from embedded JSON resources on first use and
        /// kept for the life of the process.
        /// </summary>
        public static PriceTemplate GetPriceTemplate()
        {
            if (priceTemplate == null)
            {
                Dictionary<string, int> prices = JsonConvert.DeserializeObject<Dictionary<string, int>>(TestCentre.Properties.Resources.price_template);
                Dictionary<string, Dictionary<int, int>> discounts = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<int, int>>>(TestCentre.Properties.Resources.discount_template);
                priceTemplate = new PriceTemplate(prices, discounts);
            }
            return priceTemplate;
        }

        public static TemplateFiller GetSmsPlaceholders()
        {
            if (smsPlaceholders == null)
            {
                smsPlaceholders = new TemplateFiller(JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(TestCentre.Properties.Resources.sms_placeholders));
            }
            return smsPlaceholders;
        }

        /// <summary>
        /// Unlike the getters above, each call makes a new cache instance.
        /// </summary>
        public static FileCache CreateStorage()
        {
            return new FileCache(AppConfig.TempFolder);
        }

        public static FileCache CreateSecondaryStorage()
        {
            return new FileCache(AppConfig.LogFolder);
        }
    }
}
