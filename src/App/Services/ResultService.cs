/*
 * Reads and writes result_info rows through short-lived TestCentreContext instances, each opened
 * and disposed within one call. The synchronous methods return entities or lists directly. The
 * Async variants wrap them in a lambda that builds an OperationResult with a success flag, a
 * StringTable message and the data, and hand that lambda with the callback to
 * BackgroundRunner.Run. Searches match text fields case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Support;
using TestCentre;
using Alerts;

namespace App.Services
{
    class ResultService
    {
        /// <summary>
        /// Returns the first row whose TestCode matches, or null when none does.
        /// </summary>
        public static ResultTable FindByTestCode(string testCode)
        {
            using (var context = new TestCentreContext())
            {
                // The entity outlives the disposed context, so only already-loaded properties are
                // usable.
                return context.ResultTable.FirstOrDefault(r => r.TestCode.Equals(testCode, StringComparison.OrdinalIgnoreCase));
            }
        }

        public static List<ResultTable> ListByRegno(string regno)
        {
            using (var context = new TestCentreContext())
            {
                // ToList runs the query while the context is still open; a deferred query would
                // fail after disposal.
                return context.ResultTable.Where(r => r.Regno.Equals(regno, StringComparison.OrdinalIgnoreCase)).ToList();
            }
        }

        public static void FindByTestCodeAsync(string testCode, Action<OperationResult> callback)
        {
            BackgroundRunner.Run(() =>
            {
                var result = FindByTestCode(testCode);
                // Success means a row was found; the found entity, or null, travels as the result
                // data.
                return new OperationResult(result != null, result != null ? StringTable.GetString53() : StringTable.GetEmptyResultString(), result);
            }, callback);
        }

        public static void ListByRegnoAsync(string regno, Action<OperationResult> callback)
        {
            BackgroundRunner.Run(() =>
            {
                var results = ListByRegno(regno);
                var success = results.Count > 0;
                // An empty list still goes to the callback, but with the failure flag and the
                // empty-result message.
                return new OperationResult(success, success ? StringTable.GetString53() : StringTable.GetEmptyResultString(), results);
            }, callback);
        }

        /// <summary>
        /// regnos must be non-null; an empty list, empty className or empty batchNo drops that
        /// filter. maxEntryDate of zero or less means no upper bound, while minEntryDate always
        /// applies, so min 0 and max 0 keep every row with EntryDate of zero or more.
        /// </summary>
        public static void SearchAsync(List<string> regnos, string className, string batchNo, int minEntryDate, int maxEntryDate, Action<OperationResult> callback)
        {
            BackgroundRunner.Run(() =>
            {
                using (var context = new TestCentreContext())
                {
                    bool hasRegnos = regnos.Count > 0, hasClassName = !string.IsNullOrEmpty(className), hasBatchNo = !string.IsNullOrEmpty(batchNo), hasMaxEntryDate = maxEntryDate > 0;
                    var list = context.ResultTable.Where(r => (!hasRegnos || regnos.Contains(r.Regno))
                        && (!hasClassName || r.ClassName.Equals(className, StringComparison.OrdinalIgnoreCase))
                        && (!hasBatchNo || r.BatchNo.Equals(batchNo, StringComparison.OrdinalIgnoreCase))
                        && (r.EntryDate >= minEntryDate)
                        && (!hasMaxEntryDate || r.EntryDate <= maxEntryDate)).Take(10000).ToList();
                    var success = list.Count > 0;
                    return new OperationResult(success, success ? StringTable.GetString53() : StringTable.GetEmptyResultString(), list);
                }
            }, callback);
        }

        public static void Add(ResultTable record)
        {
            AddRange(new ResultTable[] { record });
        }

        public static void AddRange(ResultTable[] records)
        {
            using (var context = new TestCentreContext())
            {
                context.ResultTable.AddRange(records);
                // One SaveChanges call stores the whole batch together.
                context.SaveChanges();
            }
        }

        public static void AddAsync(ResultTable record, Action<OperationResult> callback)
        {
            AddRangeAsync(new ResultTable[] { record }, callback);
        }

        public static void AddRangeAsync(ResultTable[] records, Action<OperationResult> callback)
        {
            BackgroundRunner.Run(() =>
            {
                AddRange(records);
                // The success flag is always true and no data is attached.
                return new OperationResult(true, StringTable.GetString53(), null);
            }, callback);
        }

        /// <summary>
        /// The caller owns the context and its lifetime; the SQL text comes from StringTable.
        /// </summary>
        public static void ResetTable(TestCentreContext context)
        {
            context.Database.ExecuteSqlCommand(StringTable.GetResetTableSql());
        }
    }
}
