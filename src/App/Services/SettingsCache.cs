/*
 * Keeps an in-memory copy of the settings rows and writes changes back through TestCentreContext.
 * Every load and save replaces the shared static CachedSettings list with a fresh read of the
 * table. The async variants run that work on BackgroundRunner and then fire the registered
 * listeners. The typed getters read only the cache, so LoadSettings or a save has to have run
 * first; until then every getter returns its default. The timestamp helpers store launch and
 * notification times under keys taken from StringTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Support;
using TestCentre;

namespace App.Services
{
    internal class SettingsCache
    {
        public const string InstallKey = "__install__";
        public const string LastLaunchKey = "__last_launch__";
        public const string TokenKey = "_ntoken_";
        public const string LastNotifyDateKey = "__last_notify_date__";
        public const string LastServNotifyDateKey = "__last_serv_notify_date__";

        /// <summary>
        /// Loads and saves replace this list as a whole rather than changing it. The getters search
        /// it one row at a time and match keys without regard to case.
        /// </summary>
        public static List<SettingsTable> CachedSettings = new List<SettingsTable>();
        /// <summary>
        /// Listeners are keyed by name, and registering a name that already exists replaces its
        /// earlier action. Each name therefore fires at most once per notification.
        /// </summary>
        private static Dictionary<string, Action> Callbacks = new Dictionary<string, Action>();

        public static void SetCallback(string name, Action callback)
        {
            Callbacks[name] = callback;
        }

        public static void RemoveCallback(string name)
        {
            if (Callbacks.ContainsKey(name))
                Callbacks.Remove(name);
        }

        public static void ClearCallbacks()
        {
            Callbacks.Clear();
        }

        private static void NotifyCallbacks()
        {
            foreach (Action callback in Callbacks.Values)
                callback?.Invoke();
        }

        public static SettingsTable FindSetting(string key)
        {
            foreach (SettingsTable setting in CachedSettings)
            {
                if (setting.Key.Equals(key, StringComparison.OrdinalIgnoreCase))
                    return setting;
            }
            return null;
        }

        public static bool HasSetting(string key)
        {
            foreach (SettingsTable setting in CachedSettings)
            {
                if (setting.Key.Equals(key, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the table has at least one row, and any exception is swallowed so
        /// the call returns false. The assignment happens only after ToList succeeds, so a failed
        /// read leaves the previous cache in place.
        /// </summary>
        public static bool LoadSettings()
        {
            bool loaded = false;
            try
            {
                using (TestCentreContext context = new TestCentreContext())
                {
                    CachedSettings = context.SettingsTable.ToList();
                    loaded = CachedSettings.Count > 0;
                }
            }
            catch
            {
            }
            return loaded;
        }

        public static void RefreshSettingsAsync(Action<bool> callback)
        {
            // The caller's callback receives the load result first. The listeners run afterwards,
            // whether the load succeeded or not.
            Alerts.BackgroundRunner.RunInBackground<bool>(() => LoadSettings(), result =>
            {
                callback?.Invoke(result);
                NotifyCallbacks();
            });
        }

        public static bool SaveSetting(string key, object value)
        {
            return SaveSettings(new Dictionary<string, object> { [key] = value });
        }

        /// <summary>
        /// Reloads all rows and overwrites the value of each row whose key is in the dictionary. It
        /// adds a row with UpdateDate 0 for each remaining key, saves once and reloads the cache.
        /// Values are stored through ToString, so a null value throws inside the try and the call
        /// returns false. For example, {"theme": "dark"} on an empty table adds one row, the reload
        /// finds one row and the result is true. An empty dictionary on an empty table returns
        /// false.
        /// </summary>
        public static bool SaveSettings(Dictionary<string, object> values)
        {
            bool saved = false;
            try
            {
                using (TestCentreContext context = new TestCentreContext())
                {
                    // The rows are read through this same context, so changing Value on them is
                    // tracked and then written by SaveChanges.
                    CachedSettings = context.SettingsTable.ToList();
                    List<string> existingKeys = new List<string>();
                    foreach (SettingsTable setting in CachedSettings)
                    {
                        if (values.ContainsKey(setting.Key))
                            setting.Value = values[setting.Key].ToString();
                        existingKeys.Add(setting.Key);
                    }
                    foreach (string key in values.Keys)
                    {
                        if (!existingKeys.Contains(key))
                        {
                            SettingsTable setting = new SettingsTable();
                            setting.Key = key;
                            setting.Value = values[key].ToString();
                            setting.UpdateDate = 0;
                            context.SettingsTable.Add(setting);
                        }
                    }
                    // A single SaveChanges call commits both the edited rows and the new ones.
                    context.SaveChanges();
                    CachedSettings = context.SettingsTable.ToList();
                    saved = CachedSettings.Count > 0;
                }
            }
            catch
            {
            }
            return saved;
        }

        /// <summary>
        /// The callback may be null. The listeners are notified whatever the result.
        /// </summary>
        public static void SaveSettingAsync(string key, object value, Action<bool> callback = null)
        {
            Alerts.BackgroundRunner.RunInBackground<bool>(() => SaveSetting(key, value), result =>
            {
                callback?.Invoke(result);
                NotifyCallbacks();
            });
        }

        public static void SaveSettingsAsync(Dictionary<string, object> values, Action<bool> callback)
        {
            Alerts.BackgroundRunner.RunInBackground<bool>(() => SaveSettings(values), result =>
            {
                callback?.Invoke(result);
                NotifyCallbacks();
            });
        }

        public static long GetFirstLaunchTime()
        {
            return GetLongSetting(StringTable.FirstLaunchSettingKey(), 0L);
        }

        /// <summary>
        /// The check reads only the cached value, so it depends on settings having been loaded. The
        /// save finishes later in the background, so calling GetFirstLaunchTime straight afterwards
        /// may still return 0.
        /// </summary>
        public static void SetFirstLaunchTimeIfMissing()
        {
            if (GetFirstLaunchTime() > 0L)
                return;
            long now = TimeConverter.PhpNowTimestamp();
            SaveSettingAsync(StringTable.FirstLaunchSettingKey(), now, null);
        }

        public static long GetLastLaunchTime()
        {
            // A missing key falls back to the current time, so before any launch has been saved
            // the last launch reads as now.
            return GetLongSetting(StringTable.LastLaunchSettingKey(), TimeConverter.PhpNowTimestamp());
        }

        public static void SetLastLaunchTime()
        {
            long now = TimeConverter.PhpNowTimestamp();
            SaveSettingAsync(StringTable.LastLaunchSettingKey(), now, null);
        }

        public static long GetLastNotifyDate()
        {
            return GetLongSetting(StringTable.LastNotifySettingKey(), 0L);
        }

        public static void SetLastNotifyDate()
        {
            SaveSettingAsync(StringTable.LastNotifySettingKey(), TimeConverter.PhpNowTimestamp(), null);
        }

        public static long GetLastServNotifyDate()
        {
            // A missing key falls back to the first launch time, which itself falls back to 0 when
            // it was never set.
            return GetLongSetting(StringTable.LastServNotifySettingKey(), GetFirstLaunchTime());
        }

        public static void SetLastServNotifyDate(long date)
        {
            SaveSettingAsync(StringTable.LastServNotifySettingKey(), date, null);
        }

        /// <summary>
        /// Convert.ToBoolean accepts "True" or "False" in any letter case and throws
        /// FormatException on other text such as "1". A null stored value gives false.
        /// </summary>
        public static bool GetBoolSetting(string key, bool defaultValue = false)
        {
            if (HasSetting(key))
                return Convert.ToBoolean(FindSetting(key).Value);
            return defaultValue;
        }

        /// <summary>
        /// Convert.ToInt64 throws FormatException on non-numeric text and OverflowException outside
        /// the range of long, and a null stored value gives 0. Each call scans the cache twice,
        /// once in HasSetting and once in FindSetting.
        /// </summary>
        public static long GetLongSetting(string key, long defaultValue = 0L)
        {
            if (HasSetting(key))
                return Convert.ToInt64(FindSetting(key).Value);
            return defaultValue;
        }

        public static int GetIntSetting(string key, int defaultValue = 0)
        {
            if (HasSetting(key))
                return Convert.ToInt32(FindSetting(key).Value);
            return defaultValue;
        }

        /// <summary>
        /// Returns the stored string unchanged, and that string may be null even though the default
        /// is an empty string.
        /// </summary>
        public static string GetStringSetting(string key, string defaultValue = "")
        {
            if (HasSetting(key))
                return FindSetting(key).Value;
            return defaultValue;
        }
    }
}
