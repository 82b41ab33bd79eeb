/*
 * Turns pushed payloads into saved NotifyTable entries and shown notifications, and also builds
 * local notifications. The constructor parses the stats, flags, table and an enabled decision from
 * a string map. Deliver then saves the table, resets the flags, and shows the notification only
 * when enabled. ShowBatch shows at most the last three items of a batch.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using TestCentre;
using ZenteVia;
using App.Services;
using Alerts;
using Svg.Elements;

namespace Charting
{
    class PushNotification
    {
        private const string ConditionKey = "cond";
        private const string PushKey = "push";
        private const string TableKey = "table";
        private const string CommandKey = "cmd";
        private const string DateKey = "date";

        private LaunchStats launchStats;
        private SyncFlags syncFlags;
        private NotifyTable table;

        /// <summary>
        /// This interval is compared with PhpNowTimestamp values. For example, with a last notify
        /// date of 1000000, a payload without an explicit flag is enabled only once now exceeds
        /// 1021600.
        /// </summary>
        private const int NotifyInterval = 21600;
        private long pushDate;

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        private bool enabled = true;
        private bool valid = true;

        public PushNotification(Dictionary<string, string> values)
        {
            try
            {
                if (values.ContainsKey(Support.StringTable.ovk()))
                    launchStats = new LaunchStats(values[Support.StringTable.ovk()]);
                else
                    launchStats = new LaunchStats();

                if (values.ContainsKey(Support.StringTable.ovl()))
                    syncFlags = new SyncFlags(values[Support.StringTable.ovl()]);
                else
                    syncFlags = new SyncFlags();

                // The table key is required. If it is missing or its JSON fails to parse, the
                // notification is marked invalid and Deliver does nothing.
                var tableValues = JsonConvert.DeserializeObject<Dictionary<string, object>>(values[Support.StringTable.ovm()]);
                table = ProgressHub.BuildNotification(tableValues);

                if (values.ContainsKey(Support.StringTable.ovn()))
                {
                    // The flag is parsed from its text, so only true or false in any letter case
                    // is accepted; anything else throws and invalidates the notification.
                    enabled = Convert.ToBoolean(values[Support.StringTable.ovn()].ToString());
                }
                else
                {
                    long now = TimeConverter.PhpNowTimestamp();
                    enabled = now > SettingsCache.GetLastNotifyDate() + NotifyInterval;
                }

                if (values.ContainsKey(Support.StringTable.omm()))
                    pushDate = Convert.ToInt64(Convert.ToDouble(values[Support.StringTable.omm()]));
            }
            catch (Exception)
            {
                valid = false;
            }
        }

        public void Deliver()
        {
            if (!valid || !launchStats.IsEligible()) return;

            // Saving and resetting happen even when the notification is disabled, so a suppressed
            // notification is still stored.
            ProgressHub.SaveNotification(table, null);
            syncFlags.Reset();

            if (enabled)
            {
                // The date is recorded before showing, and it feeds the interval check for later
                // payloads that have no explicit flag.
                SettingsCache.SetLastNotifyDate();
                Notifier.ShowNotification(table.Title, table.Body, null);
            }
        }

        public static void ShowOnUiThread(string title, string body, Dictionary<string, string> actions, bool silent = false)
        {
            // Control.Invoke blocks the caller until ShowOther finishes on the form's UI thread.
            Form1.FormInstance.Invoke(new Action(() => ShowOther(title, body, actions)));
        }

        public static void ShowOther(string title, string body, Dictionary<string, string> actions)
        {
            CreateAndShow(title, body, NotifyCategory.OTHER.ToString(), actions, false);
        }

        public static void CreateAndShow(string title, string body, string category, Dictionary<string, string> actions, bool silent = false)
        {
            NotifyTable notify = new NotifyTable();
            // The hash is the current file time followed by the Sha1Hex text of the body with its
            // first ten characters removed.
            notify.Hash = DateTime.Now.ToFileTime().ToString() + CryptoHelper.Sha1Hex(body).Substring(10);
            notify.Title = ServerSetup.ApplyCentreTokens(title);
            notify.Body = ServerSetup.ApplyCentreTokens(body);
            notify.Category = category;
            notify.Action = Support.StringTable.GetString11();

            if (actions.Count > 0)
            {
                var actionList = new List<Dictionary<string, string>>();

                // Each entry uses the same type, data and name keys that NotifyItem reads, with
                // the dictionary key as the data and its value as the name.
                foreach (string key in actions.Keys)
                {
                    string name = actions[key];
                    var action = new Dictionary<string, string>();
                    action.Add(Support.StringTable.osh(), NotifyActionType.INTENT.ToString());
                    action.Add(Support.StringTable.oig(), key);
                    action.Add(Support.StringTable.nur(), name);
                    actionList.Add(action);
                }

                notify.Action = JsonConvert.SerializeObject(actionList);
            }

            ProgressHub.SaveNotification(notify, null);

            if (!silent)
                Notifier.ShowNotification(notify.Title, notify.Body, null);
        }

        /// <summary>
        /// Example: five items give firstShown 2, so items 0 and 1 are saved silently, and items 2
        /// to 4 keep their own enabled decision. Each constructor runs after the previous Deliver,
        /// so a date just recorded already affects the next item's default check.
        /// </summary>
        public static void ShowBatch(List<Dictionary<string, string>> items, bool silent = false)
        {
            int count = items.Count;
            int firstShown = Math.Max(0, count - 3);

            for (int i = 0; i < count; i++)
            {
                PushNotification notification = new PushNotification(items[i]);

                if (i < firstShown)
                    notification.Enabled = false;

                if (silent)
                    notification.Enabled = false;

                notification.Deliver();
            }
        }
    }
}
