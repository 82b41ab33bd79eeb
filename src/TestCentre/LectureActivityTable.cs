using System.ComponentModel.DataAnnotations.Schema;
using App.Services;

namespace TestCentre
{
    class LectureActivityTable
    {
        public int Id { get; set; }

        public string Regno { get; set; }

        public string Subject { get; set; }

        public string LectureCode { get; set; }

        public string ContentCode { get; set; }

        public string MaterialCode { get; set; }

        public string MaterialType { get; set; }

        public int TimeSpent { get; set; } = 0;

        public int ActiveTimeSpent { get; set; } = 0;

        public int ViewCount { get; set; } = 0;

        public int CompletionLevel { get; set; } = 0;

        public string StateData { get;set; } = "";
        public long UpdateDate { get; set; }

        public long EntryDate { get; set; }


        public void UpdateWith(LectureActivityTable anotherTable)
        {
            // Both totals must be at least the stored ones, so an older or partial record never
            // rolls progress back. A tie passes: with TimeSpent 30 and ViewCount 2 stored, 30 and
            // 2 overwrite; 40 and 1 is dropped.
            if (anotherTable.TimeSpent < this.TimeSpent || anotherTable.ViewCount< this.ViewCount )
            {
                return;
            }
            // All five fields come from the one record, never merged, so ActiveTimeSpent and
            // CompletionLevel may fall.
            this.TimeSpent = anotherTable.TimeSpent;
            this.ActiveTimeSpent = anotherTable.ActiveTimeSpent;
            this.ViewCount = anotherTable.ViewCount;
            this.StateData = anotherTable.StateData;
            this.CompletionLevel = anotherTable.CompletionLevel;
            this.UpdateDate = TimeConverter.PhpNowTimestamp();
        }

        public bool IsCompleted()
        {
            // Levels above 100 also count as complete.
            return this.CompletionLevel >= 100;
        }

    }
}
