/*
 * Reads and writes device rows, and each call opens and disposes its own TestCentreContext.
 * RefreshDevicesAsync loads all devices on a background runner, rebuilds the static DevicesByCode
 * index and reports an OperationResult to the caller's callback. If the load found at least one
 * device, it also invokes the callbacks subscribed by key. The lookup, save and upsert methods
 * catch every exception and return null, false or an empty list instead. Their Async wrappers turn
 * those returns into OperationResult values for the callback.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.ComponentModel;
using Alerts;

namespace App.Services
{
    class DeviceRepository
    {
        /// <summary>
        /// Keyed by Code using the dictionary's default comparer, which matches case exactly. The
        /// database lookups below ignore case.
        /// </summary>
        public static Dictionary<string, TestCentre.DeviceTable> DevicesByCode = new Dictionary<string, TestCentre.DeviceTable>();

        /// <summary>
        /// Holds one callback per key, and an entry is replaced when the same key subscribes again.
        /// </summary>
        private static Dictionary<string, Action> delegates = new Dictionary<string, Action>();

        public static void Subscribe(string key, Action action)
        {
            delegates[key] = action;
        }

        public static void Unsubscribe(string key)
        {
            if (delegates.ContainsKey(key))
            {
                delegates.Remove(key);
            }
        }

        public static void ClearSubscriptions()
        {
            delegates.Clear();
        }

        private static void NotifySubscribers()
        {
            // Copies the callbacks first, so a callback may subscribe or unsubscribe while
            // notification is running.
            var actions = delegates.Values.ToList();
            actions.ForEach(action => {
                action?.Invoke();
            });
        }

        /// <summary>
        /// Clears the index first, so devices no longer in the database drop out of it. Sorting a
        /// copy leaves the caller's list in its original order, and that list is later returned as
        /// the result payload.
        /// </summary>
        private static void IndexDevices(List<TestCentre.DeviceTable> devices)
        {
            // reset
            DevicesByCode.Clear();

            // clone
            var siftedDevices = new List<TestCentre.DeviceTable>(devices);

            // sorting (favor the idea of the last logged device)
            siftedDevices.Sort((tableA, tableB) => -tableA.EntryDate.CompareTo(tableB.EntryDate));

            // store result
            foreach (var device in siftedDevices)
            {
                DevicesByCode[device.Code] = device;
            }
        }

        /// <summary>
        /// ToList runs the query before the context is disposed. Any failure, such as a database
        /// error, yields an empty list, so callers cannot tell a failed load from an empty table.
        /// </summary>
        public static List<TestCentre.DeviceTable> LoadDevices()
        {
            try
            {
                using (TestCentreContext db = new TestCentreContext())
                {
                    // Load data into memory without touching anything
                    return db.DeviceTable.ToList();
                }
            }
            catch
            {
                // do nothing
            }
            return new List<TestCentre.DeviceTable>();
        }

        public static void RefreshDevicesAsync(Action<OperationResult> action)
        {
            BackgroundRunner.Run(
                () => {
                    var devices = DeviceRepository.LoadDevices();
                    DeviceRepository.IndexDevices(devices);

                    OperationResult result;
                    // An empty load is reported as failure, so subscribers are not notified even
                    // though the index was just cleared.
                    if (devices.Count == 0)
                    {
                        result = new OperationResult(false, Support.StringTable.GetNoDevicesMessage());
                    }
                    else
                    {
                        // The loaded count is formatted into the message, and the full list is
                        // carried as the payload.
                        result = new OperationResult(true, String.Format(Support.StringTable.GetDevicesLoadedFormat(), devices.Count), devices);
                    }
                    return result;
                },
                finish => {
                    action?.Invoke(finish);
                    if (finish.IsSuccess())
                    {
                        NotifySubscribers();
                    }
                });
        }

        /// <summary>
        /// Matches Code while ignoring case. If more than one row matches, SingleOrDefault throws,
        /// and the catch turns that into null, the same result as no match.
        /// </summary>
        public static TestCentre.DeviceTable FindDeviceByCode(string code)
        {
            try
            {
                using (TestCentreContext db = new TestCentreContext())
                {
                    // Load data into memory without touching anything
                    return db.DeviceTable.SingleOrDefault(device => device.Code.Equals(code, StringComparison.OrdinalIgnoreCase));
                }
            }
            catch
            {
                // do nothing
            }
            return null;
        }

        public static void FindDeviceByCodeAsync(string code, Action<OperationResult> action)
        {
            // Passes the caller's callback straight through, and no subscribers are notified.
            Alerts.BackgroundRunner.RunInBackground(
                () => {
                    var device = DeviceRepository.FindDeviceByCode(code);
                    return new OperationResult( device != null, device == null ? Support.StringTable.GetDeviceResultMessage() : Support.StringTable.GetString53(), device );
                },
                action
            );
        }

        /// <summary>
        /// Turns each value into text with ToString before handing the dictionary to SetProperty,
        /// so a null value throws here, outside any catch. Returns null when SaveDevice fails.
        /// </summary>
        public static TestCentre.DeviceTable CreateDevice(Dictionary<string, object> table)
        {
            var device = new TestCentre.DeviceTable();

            var dataDict = new Dictionary<string, string>();
            foreach(string key in table.Keys)
            {
                dataDict[key] = table[key].ToString();
            }
            device.SetProperty(dataDict);

            return DeviceRepository.SaveDevice(device);
        }

        /// <summary>
        /// Finds the first row whose Code matches while ignoring case. An update copies only the
        /// name, seat, IP, ongoing-exam flag and category, stamps UpdateDate and returns the
        /// tracked row rather than the argument. A new device gets both dates stamped and is
        /// inserted as given.
        /// </summary>
        public static TestCentre.DeviceTable SaveDevice(TestCentre.DeviceTable table)
        {
            try
            {
                using (TestCentreContext db = new TestCentreContext())
                {
                    // search
                    var device = db.DeviceTable.FirstOrDefault(row => row.Code.Equals(table.Code, StringComparison.OrdinalIgnoreCase));
                    if (device != null)
                    {
                        // update
                        device.Name = table.Name;
                        device.SeatNumber = table.SeatNumber;
                        device.Ip = table.Ip;
                        device.OngoingExam = table.OngoingExam;
                        device.Category = table.Category;
                        // The timestamp is cast to int to fit the int date columns.
                        device.UpdateDate = (int) TimeConverter.PhpNowTimestamp();
                        db.SaveChanges();
                        return device;
                    }

                    // store
                    table.EntryDate = (int)TimeConverter.PhpNowTimestamp();
                    table.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
                    db.DeviceTable.Add(table);
                    db.SaveChanges();
                    return table;
                }
            }
            catch
            {
                // do nothing
            }
            return null;
        }

        public static void SaveDeviceAsync(TestCentre.DeviceTable device, Action<OperationResult> action)
        {
            Alerts.BackgroundRunner.RunInBackground(
                () => {
                    var table = DeviceRepository.SaveDevice(device);
                    return new OperationResult( table != null, table == null ? Support.StringTable.GetDeviceResultMessage() : Support.StringTable.GetString53(), table );
                },
                action
            );
        }

        /// <summary>
        /// Unlike SaveDevice, this uses SingleOrDefault, so duplicate codes throw and end as false.
        /// It merges through UpdateWith, and it inserts a new row with whatever dates it already
        /// carries.
        /// </summary>
        public static bool UpsertDevice(TestCentre.DeviceTable table)
        {
            try
            {
                using (TestCentreContext db = new TestCentreContext())
                {
                    // search
                    var device = db.DeviceTable.SingleOrDefault(row => row.Code.Equals(table.Code, StringComparison.OrdinalIgnoreCase));
                    if (device == null)
                    {
                        // store
                        db.DeviceTable.Add(table);
                    }
                    else
                    {
                        // update
                        device.UpdateWith(table);
                    }
                    db.SaveChanges();
                    return true;
                }
            }
            catch
            {
                // do nothing
            }
            return false;
        }

        public static void UpsertDeviceAsync(TestCentre.DeviceTable table, Action<OperationResult> action)
        {
            Alerts.BackgroundRunner.RunInBackground(
                () => {
                    var success = DeviceRepository.UpsertDevice(table);
                    return new OperationResult( success, success ? Support.StringTable.GetDeviceResultMessage() : Support.StringTable.GetDeviceSaveFailedMessage() );
                },
                action
            );
        }

        /// <summary>
        /// Runs the cleanup command and then the compact command from the string table on the
        /// caller's context. The caller owns and disposes that context, and exceptions are not
        /// caught here.
        /// </summary>
        public static void ClearTables(TestCentreContext db)
        {
            db.Database.ExecuteSqlCommand(Support.StringTable.GetCleanupCommand());
            db.Database.ExecuteSqlCommand(Support.StringTable.GetCompactCommand());
        }
    }
}
