using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TestCentre;

namespace App.Services
{
    /// <summary>
    /// The notification store side of the hub: a saved notification is published on the
    /// notification channel with the new unread count.
    /// </summary>
    internal static partial class ProgressHub
    {
        /// <summary>
        /// Builds a notification from its fields by name (a push's table entry); it is not saved.
        /// </summary>
        public static NotifyTable BuildNotification(Dictionary<string, object> values)
        {
            return JsonConvert.DeserializeObject<NotifyTable>(JsonConvert.SerializeObject(values));
        }

        /// <summary>
        /// Saves the notification as a new row, then publishes the unread count. The result goes to
        /// done when given.
        /// </summary>
        public static void SaveNotification(NotifyTable table, Action<OperationResult> done)
        {
            OperationResult result;
            int unread = 0;
            try
            {
                using (TestCentreContext db = new TestCentreContext())
                {
                    db.NotifyTable.Add(table);
                    db.SaveChanges();
                    unread = db.NotifyTable.Count(row => row.Read == 0);
                }
                result = new OperationResult(true, Support.StringTable.GetString53(), table);
            }
            catch (Exception e)
            {
                result = new OperationResult(false, e.Message);
            }
            done?.Invoke(result);
            if (result.IsSuccess())
            {
                Publish(Support.StringTable.GetNotificationChannel(), unread);
            }
        }
    }
}
