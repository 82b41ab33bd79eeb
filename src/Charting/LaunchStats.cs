/*
 * Reads an activity level and launch and install numbers from an optional JSON object.
 * PushNotification builds one of these per payload and checks IsEligible before delivering.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Charting
{
    class LaunchStats
    {
        private const string ActKey = "act";
        private const string LaunchKey = "launch";
        private const string InstallKey = "install";

        private long launchValue;
        private long installValue;
        /// <summary>
        /// Stays at 2 when the key is absent or parsing fails.
        /// </summary>
        private int activityLevel = 2;

        public LaunchStats()
        {
        }

        public LaunchStats(string json)
        {
            // Any failure keeps the values already read.
            try
            {
                var values = JsonConvert.DeserializeObject<Dictionary<string, object>>(json);

                if (values.ContainsKey(Support.StringTable.ovf()))
                    activityLevel = Convert.ToInt32(Convert.ToDouble(values[Support.StringTable.ovf()]));

                if (values.ContainsKey(Support.StringTable.ovg()))
                    launchValue = Convert.ToInt64(Convert.ToDouble(values[Support.StringTable.ovg()]));

                if (values.ContainsKey(Support.StringTable.ovh()))
                    installValue = Convert.ToInt64(Convert.ToDouble(values[Support.StringTable.ovh()]));
            }
            catch (Exception)
            {
            }
        }

        public bool IsEligible()
        {
            return true;
        }
    }
}
