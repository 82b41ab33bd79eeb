/*
 * Maps the candidate_info table and builds on BaseTable's reflection helpers. It adds field
 * copying for updates, presence checks for optional fields and a longer export exclusion list.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Support;

namespace TestCentre
{
    [Table("candidate_info")]
    internal class CandidateTable : BaseTable
    {
        public int Id { get; set; }
        public string Regno { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        [Column("entry_date")]
        public int EntryDate { get; set; }
        public string Photo { get; set; } = StringTable.GetString11();

        [Column("class_name")]
        public string ClassName { get; set; } = StringTable.GetString11();

        [Column("telegram_id")]
        public string TelegramId { get; set; } = StringTable.GetString11();

        /// <summary>
        /// Copies the editable fields but leaves Id, Regno and EntryDate alone, so updates keep a
        /// row's key and its first entry time. Null source fields overwrite with null.
        /// </summary>
        public void UpdateWith(CandidateTable anotherTable)
        {
            Name = anotherTable.Name;
            Email = anotherTable.Email;
            Phone = anotherTable.Phone;
            Photo = anotherTable.Photo;
            ClassName = anotherTable.ClassName;
            TelegramId = anotherTable.TelegramId;
        }

        public bool HasEmail() => !string.IsNullOrEmpty(Email);
        public bool HasPhone() => !string.IsNullOrEmpty(Phone);
        public bool HasClassName() => !string.IsNullOrEmpty(ClassName);
        public bool HasPhoto() => !string.IsNullOrEmpty(Photo);

        /// <summary>
        /// Extends the base list rather than replacing it. The base returns a new list on each
        /// call, so these additions never reach other tables.
        /// </summary>
        protected override List<string> ExcludedColumns()
        {
            var baseList = base.ExcludedColumns();
            baseList.Add(StringTable.CandidateExcludedColumn1());
            baseList.Add(StringTable.CandidateExcludedColumn2());
            return baseList;
        }
    }
}
