using System;
using System.Collections.Generic;
using System.Linq;
using Support;
using TestCentre;

namespace App.Services
{
    /// <summary>
    /// The stored notifications (NotifyTable) for the message centre: load, save, clear, and
    /// listeners by name that run whenever the notifications change. A change is published on
    /// the hub's notification channel with the new unread count, so the bell follows it; a
    /// notification the hub saves (a push) reaches these listeners through the same channel.
    /// </summary>
    internal static class NotifyService
    {
        private static readonly object sync = new object();
        private static readonly Dictionary<string, Action> listeners = new Dictionary<string, Action>();
        private static bool hooked;

        public static void Subscribe(string name, Action callback)
        {
            lock (sync)
            {
                if (!hooked)
                {
                    ProgressHub.SubscribeLocal(StringTable.GetNotificationChannel(), RunListeners);
                    hooked = true;
                }
                listeners[name] = callback;
            }
        }

        public static void Unsubscribe(string name)
        {
            lock (sync) listeners.Remove(name);
        }

        private static void RunListeners()
        {
            List<Action> callbacks;
            lock (sync) callbacks = listeners.Values.ToList();
            callbacks.ForEach(callback => callback());
        }

        /// <summary>
        /// Hands every stored notification, newest first, to the callback.
        /// </summary>
        public static void LoadNotifications(Action<List<NotifyTable>> callback)
        {
            List<NotifyTable> list;
            using (TestCentreContext db = new TestCentreContext())
            {
                list = db.NotifyTable.OrderByDescending(row => row.EntryDate).ThenByDescending(row => row.Id).ToList();
            }
            callback?.Invoke(list);
        }

        /// <summary>
        /// Stores the given rows' read flags, then publishes the change.
        /// </summary>
        public static void SaveNotifications(List<NotifyTable> list, Action<OperationResult> done)
        {
            Change(db =>
            {
                foreach (NotifyTable table in list)
                {
                    NotifyTable stored = db.NotifyTable.Find(table.Id);
                    if (stored != null) stored.Read = table.Read;
                }
            }, done);
        }

        /// <summary>
        /// Deletes every stored notification, then publishes the change.
        /// </summary>
        public static void ClearNotifications(Action<OperationResult> done)
        {
            Change(db => db.NotifyTable.RemoveRange(db.NotifyTable), done);
        }

        private static void Change(Action<TestCentreContext> change, Action<OperationResult> done)
        {
            OperationResult result;
            int unread = 0;
            try
            {
                using (TestCentreContext db = new TestCentreContext())
                {
                    change(db);
                    db.SaveChanges();
                    unread = db.NotifyTable.Count(row => row.Read == 0);
                }
                result = new OperationResult(true);
            }
            catch (Exception e)
            {
                result = new OperationResult(false, e.Message);
            }
            done?.Invoke(result);
            if (result.IsSuccess())
            {
                ProgressHub.Publish(StringTable.GetNotificationChannel(), unread);
            }
        }
    }
}
