/*
 * Builds a two-level table of dashboard statistics, mapping a section name to a dictionary of
 * display keys and string values. The values come from the API service, the server settings,
 * machine configuration and a database context. RefreshAsync runs BuildStats on a background
 * runner and stores the result in the shared StatsCache. It then hands an OperationResult to the
 * caller's callback, and on success it invokes every callback registered by key. The callback
 * registry and StatsCache are static, so all callers share them, and no locking is shown around
 * either.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alerts;

namespace App.Services
{
    partial class DashboardStats
    {
        /// <summary>
        /// RefreshAsync replaces this table as a whole rather than editing it in place. Code that
        /// kept an older reference keeps seeing the old figures. Until the first refresh finishes,
        /// it is empty.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> StatsCache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>();

        /// <summary>
        /// Holds one callback per subscriber key, and NotifySubscribers runs them after each
        /// successful refresh.
        /// </summary>
        private static Dictionary<string, Action> delegates = new Dictionary<string, Action>();

        public static void Register(string key, Action action)
        {
            // Assigning through the indexer replaces the callback already stored under the same
            // key, where Add would throw. Registering twice with one key therefore leaves one
            // subscriber.
            delegates[key] = action;
        }

        public static void Unregister(string key)
        {
            // A key that was never registered is ignored.
            if (delegates.ContainsKey(key))
            {
                delegates.Remove(key);
            }
        }

        public static void Clear()
        {
            delegates.Clear();
        }

        private static void NotifySubscribers()
        {
            // Copies the callbacks before running them, so a callback may Register or Unregister
            // without changing the dictionary while it is being enumerated, which would throw.
            // Null entries are skipped by the conditional invoke.
            var actions = delegates.Values.ToList();
            actions.ForEach(action => action?.Invoke());
        }

        /// <summary>
        /// Returns a fresh table with all eight section keys present, each holding an empty
        /// dictionary. BuildStats relies on this so that its section lookups do not throw
        /// KeyNotFoundException.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> CreateStatsTemplate()
        {
            var table = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>()
            {
                { Support.StringTable.GetContentSection(), new System.Collections.Generic.Dictionary<string,string>() },
                { Support.StringTable.GetCandidateSection(), new System.Collections.Generic.Dictionary<string,string>() },
                { Support.StringTable.GetTestSection(), new System.Collections.Generic.Dictionary<string,string>() },
                { Support.StringTable.GetScorecardSection(), new System.Collections.Generic.Dictionary<string,string>() },
                { Support.StringTable.GetVirtualClassSection(), new System.Collections.Generic.Dictionary<string,string>() },
                { Support.StringTable.GetLicenseSection(), new System.Collections.Generic.Dictionary<string,string>() },
                { Support.StringTable.GetClientSection(), new System.Collections.Generic.Dictionary<string,string>() },
                { Support.StringTable.GetSettingsSection(), new System.Collections.Generic.Dictionary<string,string>() },
            };

            return table;
        }

        public static System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> BuildStats()
        {
            // Every section that is read below by indexer must already exist, and starting from
            // the template guarantees that.
            var table = CreateStatsTemplate();

            var content = ServiceLocator.GetApiService();
            // The Content section is replaced with a new dictionary instead of filling in the one
            // from the template.
            var contentTable = new System.Collections.Generic.Dictionary<string, string>();
            contentTable[Support.StringTable.GetTotalKey()] = content.Entries().Count.ToString();
            table[Support.StringTable.GetContentSection()] = contentTable;
            

            var candidateTable = table[Support.StringTable.GetCandidateSection()];
            var licenseTable = table[Support.StringTable.GetLicenseSection()];
            var clientTable = table[Support.StringTable.GetClientSection()];
            var settingTable = table[Support.StringTable.GetSettingsSection()];

            // Settings are read once here and supply the account fields, business name, refresh
            // interval and centre ID used below.
            TestCentre.ServerSettings settings = new TestCentre.ServerSettings(true);

            // One context serves every query in this method and the three helpers, and it is
            // disposed when the block ends.
            using (TestCentreContext db = new TestCentreContext())
            {
                int candidateCount = 0;
                var classes = new System.Collections.Generic.List<string>();
                // Loads every candidate into memory, then counts all rows and the distinct
                // non-empty class names. For example, class names "A", "A", empty, null and "B"
                // give a total of 5 and a class count of 2.
                foreach (var candidate in db.CandidateTable.ToList())
                {
                    candidateCount++;

                    if (!string.IsNullOrEmpty(candidate.ClassName) && 
                        !classes.Contains(candidate.ClassName))
                    {
                        classes.Add(candidate.ClassName);
                    }
                }
                candidateTable[Support.StringTable.GetTotalKey()] = candidateCount.ToString();
                candidateTable[Support.StringTable.GetClassCountKey()] = classes.Count.ToString();

                // The helpers write straight into the section dictionaries they are given, so
                // their return values are not needed.
                updateTestData(db, table[Support.StringTable.GetTestSection()]);
                updateScorecardData(db, table[Support.StringTable.GetScorecardSection()]);
                updateVirtualClassData(db, table[Support.StringTable.GetVirtualClassSection()]);

                // The license and settings sections both use this key: the account name goes here,
                // and the shortened business name goes into the settings section.
                licenseTable[Support.StringTable.GetString336()] = settings.AccountName;
                licenseTable[Support.StringTable.GetEmailKey()] = settings.AccountEmail;

                // Called before AppConfig.LocalAddresses is read below, and its return value is
                // not used.
                AppConfig.GetLocalIpAddress();

                string name = settings.BusinessName;
                // Cuts the name to at most 20 characters, and Math.Min keeps Substring within
                // range. An 8-character name stays whole, while a 35-character name keeps its
                // first 20 characters. A null name would throw at the Length check.
                name = name.Substring(0, Math.Min(name.Length, 20));

                settingTable[Support.StringTable.GetString336()] = name;
                settingTable[Support.StringTable.GetIpAddressKey()] = string.Join(Support.StringTable.GetAddressSeparator(), AppConfig.LocalAddresses);
                settingTable[Support.StringTable.GetPcNameKey()] = AppConfig.MachineName;
                // The interval number is followed directly by the unit text from the string table.
                settingTable[Support.StringTable.GetRefreshIntervalKey()] = (settings.RefreshInterval).ToString() + Support.StringTable.GetRefreshIntervalUnit();
                settingTable[Support.StringTable.GetCentreIdKey()] = settings.GetCentreId();

                int clientCount = 0, clientConnectedCount = 0, clientTestCount = 0;

                // Every device counts toward the total. The connected and ongoing-test checks are
                // independent, so one device can be counted in both.
                foreach (var device in db.DeviceTable.ToList())
                {
                    clientCount++;
                    if (device.IsConnected())
                        clientConnectedCount++;
                    if (device.IsTestOngoing())
                        clientTestCount++;
                }

                clientTable[Support.StringTable.GetTotalKey()] = clientCount.ToString();
                clientTable[Support.StringTable.GetConnectedKey()] = clientConnectedCount.ToString();
                clientTable[Support.StringTable.GetOngoingTestKey()] = clientTestCount.ToString();
            }

            return table;
        }

        /// <summary>
        /// Streams the lecture rows and counts them all and the licensed ones. Both counts are
        /// formatted with the shared count format.
        /// </summary>
        private static Dictionary<string, string> updateVirtualClassData(TestCentreContext db, Dictionary<string, string> dataDict)
        {
            int totalClassCount = 0;
            int licenseClassCount = 0;

            foreach (var lecture in db.LectureTable)
            {
                if (lecture.IsLicensed())
                    licenseClassCount++;

                totalClassCount++;
            }
            dataDict[Support.StringTable.GetTotalKey()] = totalClassCount.ToString(Support.StringTable.GetCountFormat());
            dataDict[Support.StringTable.GetLicensedKey()] = licenseClassCount.ToString(Support.StringTable.GetCountFormat());

            return dataDict;
        }

        /// <summary>
        /// Counts tests into three exclusive states: pending is checked first, then ongoing, and
        /// anything else counts as submitted. So pending plus ongoing plus submitted always equals
        /// the total, while the licensed count is independent of the states. For example, tests
        /// that are pending, ongoing, neither and pending give 2 pending, 1 ongoing, 1 submitted
        /// and 4 in total.
        /// </summary>
        private static Dictionary<string, string> updateTestData(TestCentreContext db, Dictionary<string, string> dataDict)
        {
            int totalTestCount = 0;
            int licenseTestCount = 0;
            int pendingTestCount = 0;
            int ongoingTestCount = 0;
            int submittedTestCount = 0;

            var batchList = new List<string>();
            foreach (var testTable in db.TestTable)
            {
                if (testTable.IsLicensed())
                    licenseTestCount++;

                if (testTable.IsPending())
                    pendingTestCount++;
                else if (testTable.IsOngoing())
                    ongoingTestCount++;
                else
                    submittedTestCount++;

                totalTestCount++;

                // Counts distinct batch numbers and skips null or empty ones. List.Contains scans
                // the whole list, so the cost grows with the number of batches times the number of
                // rows.
                if (!string.IsNullOrEmpty(testTable.BatchNo) && 
                    !batchList.Contains(testTable.BatchNo))
                {
                    batchList.Add(testTable.BatchNo);
                }
            }
            dataDict[Support.StringTable.GetTotalKey()] = totalTestCount.ToString(Support.StringTable.GetCountFormat());
            dataDict[Support.StringTable.GetLicensedKey()] = licenseTestCount.ToString(Support.StringTable.GetCountFormat());
            dataDict[Support.StringTable.GetPendingKey()] = pendingTestCount.ToString(Support.StringTable.GetCountFormat());
            dataDict[Support.StringTable.GetOngoingKey()] = ongoingTestCount.ToString(Support.StringTable.GetCountFormat());
            dataDict[Support.StringTable.GetSubmittedKey()] = submittedTestCount.ToString(Support.StringTable.GetCountFormat());
            dataDict[Support.StringTable.GetBatchCountKey()] = batchList.Count.ToString(Support.StringTable.GetCountFormat());

            return dataDict;
        }

        /// <summary>
        /// Uses the same counting rules as updateTestData, with the same precedence and batch
        /// counting, applied to scorecard rows.
        /// </summary>
        private static Dictionary<string, string> updateScorecardData(TestCentreContext db, Dictionary<string, string> dataDict)
        {
            int totalTestCount = 0;
            int licenseTestCount = 0;
            int pendingTestCount = 0;
            int ongoingTestCount = 0;
            int submittedTestCount = 0;

            var batchList = new List<string>();
            foreach (var scorecard in db.ScorecardTable)
            {
                if (scorecard.IsLicensed())
                    licenseTestCount++;

                if (scorecard.IsPending())
                    pendingTestCount++;
                else if (scorecard.IsOngoing())
                    ongoingTestCount++;
                else
                    submittedTestCount++;

                totalTestCount++;

                if (!string.IsNullOrEmpty(scorecard.BatchNo) && 
                    !batchList.Contains(scorecard.BatchNo))
                {
                    batchList.Add(scorecard.BatchNo);
                }
            }
            dataDict[Support.StringTable.GetTotalKey()] = totalTestCount.ToString(Support.StringTable.GetCountFormat());
            dataDict[Support.StringTable.GetLicensedKey()] = licenseTestCount.ToString(Support.StringTable.GetCountFormat());
            dataDict[Support.StringTable.GetPendingKey()] = pendingTestCount.ToString(Support.StringTable.GetCountFormat());
            dataDict[Support.StringTable.GetOngoingKey()] = ongoingTestCount.ToString(Support.StringTable.GetCountFormat());
            dataDict[Support.StringTable.GetSubmittedKey()] = submittedTestCount.ToString(Support.StringTable.GetCountFormat());
            dataDict[Support.StringTable.GetBatchCountKey()] = batchList.Count.ToString(Support.StringTable.GetCountFormat());

            return dataDict;
        }

        /// <summary>
        /// The first lambda does the work on the background runner, and the second receives its
        /// OperationResult. The caller's callback runs before the subscribers, and subscribers are
        /// notified only when the result reports success.
        /// </summary>
        public static void RefreshAsync(Action<OperationResult> action)
        {
            BackgroundRunner.Run(
                () => {
                    // StatsCache is assigned before the result is built, so subscribers notified
                    // afterwards read the new table.
                    DashboardStats.StatsCache = DashboardStats.BuildStats();
                    return new OperationResult( true, Support.StringTable.GetString53(), DashboardStats.StatsCache );
                },
                finish => {
                    action?.Invoke(finish);
                    if (finish.IsSuccess())
                    {
                        DashboardStats.NotifySubscribers();
                    }                    
                }
            );
        }
    }
}
