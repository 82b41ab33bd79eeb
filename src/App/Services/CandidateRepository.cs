/*
 * Keeps candidate rows from the Entity Framework store and mirrors them in a static dictionary
 * keyed by Regno. Each load, insert or update opens its own TestCentreContext and then rebuilds
 * the whole dictionary from a fresh read of the table through RefreshCache. Async variants hand
 * their work and a wrapped callback to BackgroundRunner. On success the wrapper runs the caller's
 * callback and then every action registered through AddCallback. TruncateCandidates empties the
 * table through a caller-owned context and clears the cache without notifying subscribers.
 */
using Support;
using System;
using System.Collections.Generic;
using System.Linq;
using TestCentre;
using Alerts;

namespace App.Services
{
    /// <summary>
    /// All state is static and shared by every caller on every thread.
    /// </summary>
    internal class CandidateRepository
    {
        /// <summary>
        /// RefreshCache replaces this dictionary as a whole rather than editing it. It stays empty
        /// until a load or write runs, and a caller that copied the reference keeps the older
        /// snapshot.
        /// </summary>
        public static Dictionary<string, CandidateTable> CandidatesByRegno = new Dictionary<string, CandidateTable>();
        /// <summary>
        /// Holds the subscribers that run after successful async operations. Every access takes a
        /// lock on this dictionary itself.
        /// </summary>
        private static Dictionary<string, Action> callbacks = new Dictionary<string, Action>();

        /// <summary>
        /// Registering an existing key replaces its action, so a subscriber that registers again is
        /// still called once.
        /// </summary>
        public static void AddCallback(string key, Action callback)
        {
            lock (callbacks)
                callbacks[key] = callback;
        }

        /// <summary>
        /// Removing a key that was never added does nothing.
        /// </summary>
        public static void RemoveCallback(string key)
        {
            lock (callbacks)
            {
                if (callbacks.ContainsKey(key))
                    callbacks.Remove(key);
            }
        }

        public static void ClearCallbacks()
        {
            lock (callbacks)
                callbacks.Clear();
        }

        public static void InvokeCallbacks()
        {
            List<Action> snapshot;
            // The actions are copied under the lock and run outside it. A callback can then add or
            // remove subscribers without changing the dictionary mid-enumeration, which would
            // throw, and other threads are not blocked while callbacks run.
            lock (callbacks)
                snapshot = new List<Action>(callbacks.Values);
            foreach (Action action in snapshot)
                action?.Invoke();
        }

        /// <summary>
        /// Builds a new dictionary and publishes it with one reference assignment, so readers never
        /// see a half-filled cache. Every Regno must be non-null, because a null dictionary key
        /// throws.
        /// </summary>
        private static void RefreshCache(List<CandidateTable> candidates)
        {
            Dictionary<string, CandidateTable> cache = new Dictionary<string, CandidateTable>();
            List<CandidateTable> list = new List<CandidateTable>(candidates);
            // Sorts newest first. Dictionaries do not promise enumeration order, but with only
            // inserts into a fresh dictionary the order stays newest first.
            list.Sort((first, second) => -first.EntryDate.CompareTo(second.EntryDate));
            // Negating CompareTo gives descending order: 200.CompareTo(100) is 1, negated to -1,
            // so the row dated 200 comes first. When two rows share a Regno, the later (older) row
            // overwrites the value, while the key keeps its first slot.
            foreach (CandidateTable candidateTable in list)
            {
                cache[candidateTable.Regno] = candidateTable;
            }
            CandidatesByRegno = cache;
        }

        /// <summary>
        /// Reads the database directly and never touches the cache. When several rows match, the
        /// first one returned becomes the result's payload.
        /// </summary>
        public static OperationResult FindCandidate(string regno)
        {
            using (TestCentreContext dbContext = new TestCentreContext())
            {
                List<CandidateTable> list = dbContext.CandidateTable.Where(candidate => candidate.Regno.Equals(regno)).ToList();
                if (list.Count == 0)
                    return new OperationResult(false, StringTable.CandidateNotFoundMessage(), null);
                return new OperationResult(true, StringTable.GetString53(), list[0]);
            }
        }

        /// <summary>
        /// Runs the same lookup in the background with different messages. It does not notify
        /// registered callbacks.
        /// </summary>
        public static void FindCandidateAsync(string regno, Action<OperationResult> callback)
        {
            BackgroundRunner.Run(() =>
            {
                using (TestCentreContext dbContext = new TestCentreContext())
                {
                    List<CandidateTable> list = dbContext.CandidateTable.Where(candidate => candidate.Regno.Equals(regno)).ToList();
                    if (list.Count == 0)
                        return new OperationResult(false, StringTable.RegnoNotFoundMessage(), null);
                    return new OperationResult(true, StringTable.RegnoFoundMessage(), list[0]);
                }
            }, callback);
        }

        /// <summary>
        /// Rebuilds the cache as a side effect and does not notify subscribers. Any exception is
        /// swallowed, so a failed load returns the empty list created above.
        /// </summary>
        public static List<CandidateTable> GetAllCandidates()
        {
            List<CandidateTable> candidates = new List<CandidateTable>();
            try
            {
                using (TestCentreContext dbContext = new TestCentreContext())
                {
                    candidates = dbContext.CandidateTable.ToList();
                    RefreshCache(candidates);
                }
            }
            catch
            {
            }
            return candidates;
        }

        public static void LoadAllAsync(Action<OperationResult> callback)
        {
            // The caller's callback runs first. Registered callbacks run afterwards, and only when
            // the result reports success.
            Action<OperationResult> action = result =>
            {
                callback?.Invoke(result);
                if (result.IsSuccess())
                    InvokeCallbacks();
            };
            BackgroundRunner.Run(() =>
            {
                using (TestCentreContext dbContext = new TestCentreContext())
                {
                    // The result's payload is this list, while the cache is rebuilt from a second
                    // read of the table.
                    List<CandidateTable> list = dbContext.CandidateTable.ToList();
                    OperationResult result = new OperationResult(true, StringTable.GetString53(), list);
                    RefreshCache(dbContext.CandidateTable.ToList());
                    return result;
                }
            }, action);
        }

        public static OperationResult AddCandidate(CandidateTable candidate)
        {
            return AddCandidates(new List<CandidateTable>() { candidate });
        }

        /// <summary>
        /// Inserts candidates whose Regno is new and merges the rest into the stored row. One
        /// SaveChanges commits the whole batch, and any exception reaches the caller.
        /// </summary>
        public static OperationResult AddCandidates(List<CandidateTable> candidates)
        {
            using (TestCentreContext dbContext = new TestCentreContext())
            {
                foreach (CandidateTable candidateTable in candidates)
                {
                    // Checking Local first finds rows this context already tracks, including
                    // candidates added earlier in this loop that are not yet saved. Without it, a
                    // Regno repeated in one batch would be added twice. For example, with "AB1"
                    // then "ab1", the first is added and the case-insensitive Local match copies
                    // the second's fields onto it. SingleOrDefault throws if the database holds
                    // more than one row for the Regno.
                    CandidateTable existing = dbContext.CandidateTable.Local.FirstOrDefault(candidate => string.Equals(candidate.Regno, candidateTable.Regno, StringComparison.OrdinalIgnoreCase))
                        ?? dbContext.CandidateTable.SingleOrDefault(candidate => candidate.Regno.Equals(candidateTable.Regno));
                    if (existing == null)
                    {
                        // Only new rows get an entry time. Merged rows keep their original
                        // EntryDate, because UpdateWith does not copy it.
                        candidateTable.EntryDate = (int)TimeConverter.PhpNowTimestamp();
                        dbContext.CandidateTable.Add(candidateTable);
                    }
                    else
                        existing.UpdateWith(candidateTable);
                }
                dbContext.SaveChanges();
                // The cache is rebuilt from the whole table, not patched with just this batch.
                RefreshCache(dbContext.CandidateTable.ToList());
                return new OperationResult(true, StringTable.CandidatesSavedMessage(), null);
            }
        }

        public static void AddCandidateAsync(CandidateTable candidate, Action<OperationResult> callback)
        {
            AddCandidatesAsync(new List<CandidateTable>() { candidate }, callback);
        }

        /// <summary>
        /// Uses the same callback wrapper as LoadAllAsync around the synchronous batch path.
        /// </summary>
        public static void AddCandidatesAsync(List<CandidateTable> candidates, Action<OperationResult> callback)
        {
            Action<OperationResult> action = result =>
            {
                callback?.Invoke(result);
                if (result.IsSuccess())
                    InvokeCallbacks();
            };
            BackgroundRunner.Run(() => AddCandidates(candidates), action);
        }

        /// <summary>
        /// Adds the candidate only when no row has its Regno. Otherwise it returns a failure naming
        /// the existing Regno, saves nothing and fires no registered callbacks.
        /// </summary>
        public static void UpsertCandidateAsync(CandidateTable candidate, Action<OperationResult> callback)
        {
            Action<OperationResult> action = result =>
            {
                callback?.Invoke(result);
                if (result.IsSuccess())
                    InvokeCallbacks();
            };
            BackgroundRunner.Run(() =>
            {
                using (TestCentreContext dbContext = new TestCentreContext())
                {
                    CandidateTable existing = dbContext.CandidateTable.SingleOrDefault(item => item.Regno.Equals(candidate.Regno));
                    if (existing != null)
                        return new OperationResult(false, StringTable.CandidateExistsPrefix() + existing.Regno + StringTable.CandidateExistsSuffix(), null);
                    candidate.EntryDate = (int)TimeConverter.PhpNowTimestamp();
                    dbContext.CandidateTable.Add(candidate);
                    dbContext.SaveChanges();
                    RefreshCache(dbContext.CandidateTable.ToList());
                    return new OperationResult(true, StringTable.CandidateAddedMessage(), null);
                }
            }, action);
        }

        /// <summary>
        /// Adds every candidate without checking for an existing Regno. Each is stamped before one
        /// AddRange and one SaveChanges.
        /// </summary>
        public static void InsertCandidatesAsync(List<CandidateTable> candidates, Action<OperationResult> callback)
        {
            Action<OperationResult> action = result =>
            {
                callback?.Invoke(result);
                if (result.IsSuccess())
                    InvokeCallbacks();
            };
            BackgroundRunner.Run(() =>
            {
                using (TestCentreContext dbContext = new TestCentreContext())
                {
                    foreach (CandidateTable candidateTable in candidates)
                        candidateTable.EntryDate = (int)TimeConverter.PhpNowTimestamp();
                    dbContext.CandidateTable.AddRange(candidates);
                    dbContext.SaveChanges();
                    RefreshCache(dbContext.CandidateTable.ToList());
                    return new OperationResult(true, StringTable.CandidatesSavedMessage(), null);
                }
            }, action);
        }

        /// <summary>
        /// Copies the incoming editable fields onto the stored row, so the incoming object is never
        /// attached. A missing Regno gives a failure naming that Regno.
        /// </summary>
        public static void UpdateCandidateAsync(CandidateTable candidate, Action<OperationResult> callback)
        {
            Action<OperationResult> action = result =>
            {
                callback?.Invoke(result);
                if (result.IsSuccess())
                    InvokeCallbacks();
            };
            BackgroundRunner.Run(() =>
            {
                using (TestCentreContext dbContext = new TestCentreContext())
                {
                    CandidateTable existing = dbContext.CandidateTable.SingleOrDefault(item => item.Regno.Equals(candidate.Regno));
                    if (existing == null)
                        return new OperationResult(false, StringTable.CandidateMissingPrefix() + candidate.Regno + StringTable.CandidateMissingSuffix(), null);
                    existing.UpdateWith(candidate);
                    dbContext.SaveChanges();
                    RefreshCache(dbContext.CandidateTable.ToList());
                    return new OperationResult(true, StringTable.CandidateUpdatedMessage(), null);
                }
            }, action);
        }

        /// <summary>
        /// The caller owns the context, which is neither created nor disposed here. The cache is
        /// emptied directly instead of re-read, and subscribers are not notified.
        /// </summary>
        public static void TruncateCandidates(TestCentreContext context)
        {
            context.Database.ExecuteSqlCommand(StringTable.TruncateCandidatesSql(), new object[0]);
            RefreshCache(new List<CandidateTable>());
        }
    }
}
