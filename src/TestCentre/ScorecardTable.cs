/*
 * Entity for rows of scorecard_table, describing one test with its schedule, status and license.
 * Status strings are compared with constants on TestTable to decide whether a row can be edited,
 * deleted or started. A StartDate or Deadline of zero or less means no bound. ExcludedColumns
 * extends the base list with eight more names, and ImportExcludedColumns exposes that list
 * publicly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using App.Services;
using Support;
using App.Services;

namespace TestCentre
{
    [Table("scorecard_table")]
    internal class ScorecardTable : BaseTable
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Regno { get; set; }

        [Column("content_code")]
        public string ContentCode { get; set; }

        public string Subject { get; set; }

        public string Season { get; set; }

        [Column("batch_no")]
        public string BatchNo { get; set; }

        [Column("start_date")]
        public int StartDate { get; set; }

        public int Deadline { get; set; }

        public string Status { get; set; }

        [Column("update_date")]
        public int UpdateDate { get; set; }

        [Column("entry_date")]
        public int EntryDate { get; set; }

        [Column("class_name")]
        public string ClassName { get; set; } = StringTable.GetString11();

        public string License { get; set; } = StringTable.GetString11();

        /// <summary>
        /// New instances default to 1, so IsEncrypted is true until the value is set otherwise.
        /// </summary>
        public int Encrypted { get; set; } = 1;

        public string Result { get; set; } = StringTable.GetString11();

        /// <summary>
        /// Copies every field except Id, Code, Regno and EntryDate. UpdateDate is stamped with the
        /// current time rather than taken from the other row.
        /// </summary>
        public void UpdateWith(ScorecardTable otherTable)
        {
            Subject = otherTable.Subject;
            ClassName = otherTable.ClassName;
            Season = otherTable.Season;
            ContentCode = otherTable.ContentCode;
            BatchNo = otherTable.BatchNo;
            StartDate = otherTable.StartDate;
            Deadline = otherTable.Deadline;
            Status = otherTable.Status;
            License = otherTable.License;
            Encrypted = otherTable.Encrypted;
            Result = otherTable.Result;
            UpdateDate = (int)TimeConverter.PhpNowTimestamp();
        }

        public bool CanEdit()
        {
            // The status check here is case-sensitive, so only an exact match of the submitted
            // constant blocks editing. Any non-empty License also blocks it.
            return !TestTable.SUBMITTED_STATUS.Equals(Status) && !IsLicensed();
        }

        public bool CanDelete()
        {
            // Requires an exact, case-sensitive match on the pending constant, and a null Status
            // returns false.
            return TestTable.PENDING_STATUS.Equals(Status);
        }

        public bool IsLicensed()
        {
            return !string.IsNullOrEmpty(License);
        }

        public bool HasStartDate()
        {
            return StartDate > 0;
        }

        public bool HasDeadline()
        {
            return Deadline > 0;
        }

        public bool IsPending()
        {
            return TestTable.PENDING_STATUS.Equals(Status, StringComparison.OrdinalIgnoreCase);
        }

        public bool IsOngoing()
        {
            return TestTable.ONGOING_STATUS.Equals(Status, StringComparison.OrdinalIgnoreCase);
        }

        public bool HasSubmitted()
        {
            return TestTable.SUBMITTED_STATUS.Equals(Status, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Both bounds are inclusive. With StartDate 1000 and Deadline 2000, a current time of 1000
        /// or 2000 passes and 999 or 2001 fails. A value of 0 on either side removes that bound.
        /// </summary>
        public bool CanStart()
        {
            if (!IsLicensed())
                return false;
            if (TestTable.SUBMITTED_STATUS.Equals(Status, StringComparison.OrdinalIgnoreCase))
                return false;
            int now = (int)TimeConverter.PhpNowTimestamp();
            if (HasStartDate() && now < StartDate)
                return false;
            if (HasDeadline() && now > Deadline)
                return false;
            return true;
        }

        /// <summary>
        /// Falls back to EntryDate when no start date is set.
        /// </summary>
        public int ActualStartDate()
        {
            if (!HasStartDate())
                return EntryDate;
            return StartDate;
        }

        /// <summary>
        /// Orders by Status first, using culture-sensitive string comparison, then by the effective
        /// start date. A null Status on this row throws NullReferenceException.
        /// </summary>
        public int CompareTo(ScorecardTable otherTable)
        {
            if (!Status.Equals(otherTable.Status))
                return Status.CompareTo(otherTable.Status);
            return ActualStartDate().CompareTo(otherTable.ActualStartDate());
        }

        public bool IsEncrypted()
        {
            return Encrypted > 0;
        }

        protected override List<string> ExcludedColumns()
        {
            List<string> columns = base.ExcludedColumns();
            columns.Add(StringTable.ScorecardExcludedColumn1());
            columns.Add(StringTable.ScorecardExcludedColumn2());
            columns.Add(StringTable.ScorecardExcludedColumn3());
            columns.Add(StringTable.ScorecardExcludedColumn4());
            columns.Add(StringTable.ScorecardExcludedColumn5());
            columns.Add(StringTable.ScorecardExcludedColumn6());
            columns.Add(StringTable.ScorecardExcludedColumn7());
            columns.Add(StringTable.ScorecardExcludedColumn8());
            return columns;
        }

        /// <summary>
        /// A public wrapper so code outside the class hierarchy can read the protected column list.
        /// </summary>
        public List<string> ImportExcludedColumns()
        {
            return ExcludedColumns();
        }
    }
}
