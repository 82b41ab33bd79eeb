using System;
using System.Collections.Generic;
using App.Services;
using Charting;
using Newtonsoft.Json;

namespace TestCentre
{
    /// <summary>
    /// A stored notification; Action holds its actions as a JSON list of string maps. Like
    /// LectureActivityTable it has no Table attribute, so the table takes the class name.
    /// </summary>
    class NotifyTable
    {
        public int Id { get; set; }

        public string Hash { get; set; }

        public string Title { get; set; }

        public string Body { get; set; }

        public string Category { get; set; }

        public string Action { get; set; }

        public int Read { get; set; } = 0;

        public long Deadline { get; set; } = 0;

        public long EntryDate { get; set; } = TimeConverter.PhpNowTimestamp();

        public bool IsRead()
        {
            return this.Read == 1;
        }

        public List<NotifyItem> GetActions()
        {
            List<NotifyItem> items = new List<NotifyItem>();
            if (string.IsNullOrEmpty(this.Action))
            {
                return items;
            }
            List<Dictionary<string, string>> maps = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(this.Action);
            for (int i = 0; i < maps.Count; i++)
            {
                items.Add(new NotifyItem(i, this, maps[i]));
            }
            return items;
        }

        /// <summary>
        /// Writes the item's map back into Action and stores the row.
        /// </summary>
        public void SaveAction(NotifyItem item)
        {
            List<Dictionary<string, string>> maps = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(this.Action);
            maps[item.Id()] = item.DataMap();
            this.Action = JsonConvert.SerializeObject(maps);
            using (TestCentreContext db = new TestCentreContext())
            {
                NotifyTable stored = db.NotifyTable.Find(this.Id);
                if (stored != null)
                {
                    stored.Action = this.Action;
                    db.SaveChanges();
                }
            }
        }

        public string FormattedEntryDate()
        {
            return DateTimeOffset.FromUnixTimeSeconds(this.EntryDate).LocalDateTime.ToString();
        }

        public bool HasPastDeadline()
        {
            return this.Deadline > 0 && this.Deadline < TimeConverter.PhpNowTimestamp();
        }
    }
}
