/*
 * Takes a one-time snapshot of a folder: its name, item count and pending count, plus totals taken
 * over a set of activity tables. Time values are summed and completion is averaged. Everything is
 * computed once in the constructor and exposed through read-only properties.
 */
using System.Collections.Generic;

using ZenteVia;
using TestCentre;
using Support;

namespace Charting
{
    class FolderStatistics
    {
        public FolderStatistics(TestFolder folder, Dictionary<string, LectureActivityTable> tables)
        {
            this.Load(folder, tables);
        }

        private string name = StringTable.GetString11();
        private int completionLevel, timeSpent, activeTimeSpent, itemCount, pendingCount;

        private string FolderName { get { return this.name; } }
        public int CompletionLevel { get { return this.completionLevel; } }
        public int TimeSpent { get { return this.timeSpent; } }
        public int ActiveTimeSpent { get { return this.activeTimeSpent; } }
        public int ItemCount { get { return this.itemCount; } }
        public int PendingCount { get { return this.pendingCount; } }

        #region Methodss
        private void Load(TestFolder folder, Dictionary<string, LectureActivityTable> tables)
        {
            this.name = folder.Name;
            this.itemCount = folder.ItemCount;
            this.pendingCount = folder.PendingCount();

            // Times are summed across tables. Completion levels are summed here and then divided
            // by the table count, giving an integer mean: tables at 50, 75 and 80 give 205 / 3 =
            // 68.
            foreach (LectureActivityTable lat in tables.Values) {
                this.completionLevel += lat.CompletionLevel;
                this.timeSpent += lat.TimeSpent;
                this.activeTimeSpent += lat.ActiveTimeSpent;
            }
            // With no tables the division is skipped, so the completion level stays 0.
            if (tables.Count > 0) { this.completionLevel /= tables.Count; }
        }
        #endregion
    }
}
