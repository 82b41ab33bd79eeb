/*
 * Keeps a row for each test-and-device pair in DeviceTestTable, holding four usage counters plus
 * entry and update stamps. The saving methods each open their own TestCentreContext and catch any
 * exception, so they report failure as null or false instead of throwing. Find-or-create lookups
 * key on TestCode plus DeviceCode and derive the row Code from those two values. The upsert keys
 * on Code alone. The Run methods hand the lookup or upsert to BackgroundRunner.Run and report
 * through an OperationResult callback.
 */
using TestCentre;
using System;
using System.Linq;
using Alerts;

namespace App.Services
{
    class DeviceTestRepository
    {
        /// <summary>
        /// An existing row matching both TestCode and DeviceCode is returned untouched. Only when
        /// none exists is entity given a derived Code and fresh dates, then added, saved and
        /// returned. Any exception, including one from SaveChanges, yields null.
        /// </summary>
        public static DeviceTestTable FindOrAddDeviceTest(DeviceTestTable entity)
        {
            try
            {
                using (TestCentreContext dbContext = new TestCentreContext())
                {
                    var result = dbContext.DeviceTestTable.FirstOrDefault(a => a.TestCode.Equals(entity.TestCode) && a.DeviceCode.Equals(entity.DeviceCode));
                    if (result != null)
                    {
                        return result;
                    }

                    // FindOrCreateInContext uses the same ComputeDeviceTestCode call, so rows made
                    // by either path agree on Code for a given pair.
                    entity.Code = ComputeDeviceTestCode(entity.TestCode, entity.DeviceCode);
                    entity.EntryDate = (int)TimeConverter.PhpNowTimestamp();
                    entity.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
                    dbContext.DeviceTestTable.Add(entity);
                    dbContext.SaveChanges();
                    return entity;
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Same lookup as FindOrAddDeviceTest, but against a context the caller owns and with no
        /// SaveChanges. A new row copies Regno from test and starts every counter at 0. It is only
        /// added to the context and is written when the caller saves.
        /// </summary>
        public static DeviceTestTable FindOrCreateInContext(TestTable test, DeviceTable device, TestCentreContext entity)
        {
            var result = entity.DeviceTestTable.FirstOrDefault(a => a.TestCode.Equals(test.Code) && a.DeviceCode.Equals(device.Code));
            if (result != null)
            {
                return result;
            }

            result = new DeviceTestTable();

            result.Code = ComputeDeviceTestCode(test.Code, device.Code);
            result.Regno = test.Regno;
            result.TestCode = test.Code;
            result.DeviceCode = device.Code;
            result.EntryDate = (int)TimeConverter.PhpNowTimestamp();
            result.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
            entity.DeviceTestTable.Add(result);
            return result;
        }

        public static void RunLookup(DeviceTestTable conf, Action<OperationResult> callback)
        {
            // The OperationResult reports success exactly when a row came back, and carries that
            // row as its data.
            BackgroundRunner.Run(() =>
            {
                var result = FindOrAddDeviceTest(conf);
                return new OperationResult(result != null, result != null ? "创建成功" : "创建见到异常了", result);
            }, callback);
        }

        /// <summary>
        /// Matches on Code alone. If more than one row matches, SingleOrDefault throws, which is
        /// caught and returns false.
        /// </summary>
        public static bool UpsertDeviceTest(DeviceTestTable conf)
        {
            try
            {
                using (TestCentreContext dbContext = new TestCentreContext())
                {
                    var result = dbContext.DeviceTestTable.SingleOrDefault(a => a.Code.Equals(conf.Code));
                    if (result == null)
                    {
                        // conf is inserted as passed; unlike the find-or-create paths, no Code,
                        // Regno or dates are computed here.
                        dbContext.DeviceTestTable.Add(conf);
                    }
                    else
                    {
                        // An existing row keeps its keys and EntryDate; only the counters and
                        // UpdateDate change.
                        result.UpdateWith(conf);
                    }

                    dbContext.SaveChanges();

                    return true;
                }
            }
            catch { }

            return false;
        }

        public static void RunUpsert(DeviceTestTable conf, Action<OperationResult> callback)
        {
            BackgroundRunner.Run(() =>
            {
                var result = UpsertDeviceTest(conf);
                return new OperationResult(result, result ? "操作成功" : "操作见到异常了", null);
            }, callback);
        }

        /// <summary>
        /// Finds or creates the pair's row in one context, adds one to PreviewCount and saves once,
        /// so a new row and its first count are written together. For example, a new pair ends with
        /// PreviewCount 1 and the other counters at 0.
        /// </summary>
        public static bool IncrementPreviewCount(TestTable test, DeviceTable device)
        {
            try
            {
                using (TestCentreContext dbContext = new TestCentreContext())
                {
                    var deviceTest = FindOrCreateInContext(test, device, dbContext);

                    deviceTest.PreviewCount = deviceTest.PreviewCount + 1;
                    deviceTest.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
                    dbContext.SaveChanges();

                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Same pattern as IncrementPreviewCount, applied to StartCount.
        /// </summary>
        public static bool IncrementStartCount(TestTable test, DeviceTable device)
        {
            try
            {
                using (TestCentreContext dbContext = new TestCentreContext())
                {
                    var deviceTest = FindOrCreateInContext(test, device, dbContext);

                    deviceTest.StartCount = deviceTest.StartCount + 1;
                    deviceTest.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
                    dbContext.SaveChanges();

                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Same pattern, applied to LogoutCount.
        /// </summary>
        public static bool IncrementLogoutCount(TestTable test, DeviceTable device)
        {
            try
            {
                using (TestCentreContext dbContext = new TestCentreContext())
                {
                    var deviceTest = FindOrCreateInContext(test, device, dbContext);
                    deviceTest.LogoutCount = deviceTest.LogoutCount + 1;
                    deviceTest.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
                    dbContext.SaveChanges();

                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Same pattern, applied to SubmitCount.
        /// </summary>
        public static bool IncrementSubmitCount(TestTable test, DeviceTable device)
        {
            try
            {
                using (TestCentreContext dbContext = new TestCentreContext())
                {
                    var deviceTest = FindOrCreateInContext(test, device, dbContext);
                    deviceTest.SubmitCount = deviceTest.SubmitCount + 1;
                    deviceTest.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
                    dbContext.SaveChanges();

                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Joins the codes with no separator, passes that to Sha1Hex and keeps the first 20
        /// characters. For example, test "T1" and device "D9" hash the string "T1D9".
        /// </summary>
        public static string ComputeDeviceTestCode(string testCode, string deviceCode)
        {
            return Alerts.CryptoHelper.Sha1Hex(testCode + deviceCode).Substring(0, 20);
        }

    }
}
