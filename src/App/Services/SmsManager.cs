/*
 * Manages SMS templates stored through TestCentreContext and mirrors them in the static SmsByName
 * dictionary. Each operation runs its database work on BackgroundRunner and rebuilds the
 * dictionary from the full table. It then hands an OperationResult to the caller's callback and,
 * only on success, notifies the registered listeners. Database lookups match the template name
 * without regard to case, and adding a name that already exists is refused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Support;
using TestCentre;
using Alerts;

namespace App.Services
{
    internal class SmsManager
    {
        /// <summary>
        /// Keyed by template name using the default comparer, which is case-sensitive. UpdateCache
        /// rebuilds it from scratch after each operation.
        /// </summary>
        public static Dictionary<string, SmsTable> SmsByName = new Dictionary<string, SmsTable>();
        /// <summary>
        /// Listeners are keyed by name, and registering a name that already exists replaces the
        /// earlier action.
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

        /// <summary>
        /// Sorts a copy of the list by EntryDate, newest first, then inserts in that order so that
        /// later writes win. For two rows named "a" with EntryDate 200 and 100, the row dated 200
        /// is written first and the row dated 100 overwrites it. That leaves the older row in the
        /// dictionary.
        /// </summary>
        private static void UpdateCache(List<SmsTable> smsList)
        {
            SmsByName.Clear();
            List<SmsTable> sorted = new List<SmsTable>(smsList);
            sorted.Sort((first, second) => -first.EntryDate.CompareTo(second.EntryDate));
            foreach (SmsTable sms in sorted)
                SmsByName[sms.Name] = sms;
        }

        public static void RefreshCache(Action<OperationResult> callback)
        {
            Alerts.BackgroundRunner.RunInBackground(() =>
            {
                using (TestCentreContext context = new TestCentreContext())
                {
                    UpdateCache(context.SmsTable.ToList());
                    context.SaveChanges();
                    // The result carries a second, fresh list of all templates as its payload.
                    return new OperationResult(true, StringTable.SmsLoadedMessage(), context.SmsTable.ToList());
                }
            }, result =>
            {
                callback?.Invoke(result);
                // Listeners fire only on success, whereas SettingsCache notifies after every load
                // or save.
                if (result.IsSuccess())
                    NotifyCallbacks();
            });
        }

        public static void UpdateSms(SmsTable sms, Action<OperationResult> callback)
        {
            Alerts.BackgroundRunner.RunInBackground(() =>
            {
                using (TestCentreContext context = new TestCentreContext())
                {
                    // Finds the template by name without regard to case. UpdateWith copies only
                    // Sender and Message, so a template's name cannot be changed here.
                    SmsTable existing = context.SmsTable.FirstOrDefault(s => s.Name.Equals(sms.Name, StringComparison.OrdinalIgnoreCase));
                    if (existing == null)
                        return new OperationResult(false, StringTable.SmsNotFoundMessage(), null);
                    existing.UpdateWith(sms);
                    UpdateCache(context.SmsTable.ToList());
                    context.SaveChanges();
                    return new OperationResult(true, StringTable.SmsUpdatedMessage(), null);
                }
            }, result =>
            {
                callback?.Invoke(result);
                if (result.IsSuccess())
                    NotifyCallbacks();
            });
        }

        public static void AddSms(string name, string sender, string message, Action<OperationResult> callback)
        {
            Alerts.BackgroundRunner.RunInBackground(() =>
            {
                using (TestCentreContext context = new TestCentreContext())
                {
                    // Refuses any name that matches an existing template without regard to case,
                    // so "Promo" and "promo" cannot both be added this way.
                    if (context.SmsTable.FirstOrDefault(s => s.Name.Equals(name, StringComparison.OrdinalIgnoreCase)) != null)
                        return new OperationResult(false, StringTable.SmsExistsMessage(), null);
                    SmsTable sms = new SmsTable
                    {
                        Name = name,
                        Sender = sender,
                        Message = message,
                        EntryDate = (int)TimeConverter.PhpNowTimestamp()
                    };
                    context.SmsTable.Add(sms);
                    context.SaveChanges();
                    // The cache is rebuilt after SaveChanges, so the new row is included.
                    UpdateCache(context.SmsTable.ToList());
                    return new OperationResult(true, StringTable.SmsAddedMessage(), null);
                }
            }, result =>
            {
                callback?.Invoke(result);
                if (result.IsSuccess())
                    NotifyCallbacks();
            });
        }

        public static void DeleteSms(string name, Action<OperationResult> callback)
        {
            Alerts.BackgroundRunner.RunInBackground(() =>
            {
                using (TestCentreContext context = new TestCentreContext())
                {
                    SmsTable sms = context.SmsTable.FirstOrDefault(s => s.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                    if (sms == null)
                        return new OperationResult(false, StringTable.SmsNotFoundMessage(), null);
                    context.SmsTable.Remove(sms);
                    context.SaveChanges();
                    UpdateCache(context.SmsTable.ToList());
                    return new OperationResult(true, StringTable.SmsDeletedMessage(), null);
                }
            }, result =>
            {
                callback?.Invoke(result);
                if (result.IsSuccess())
                    NotifyCallbacks();
            });
        }

        /// <summary>
        /// Runs the SQL text from StringTable on the caller's context with no parameters. It
        /// neither rebuilds SmsByName nor notifies listeners, so the dictionary keeps its old
        /// entries until another operation rebuilds it.
        /// </summary>
        public static void TruncateSmsTable(TestCentreContext context)
        {
            context.Database.ExecuteSqlCommand(StringTable.TruncateSmsSql(), Array.Empty<object>());
        }
    }
}
