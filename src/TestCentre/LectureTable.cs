/*
 * Represents one row of the lecture_info table, mapped through Table and Column attributes, whose
 * license fields can be refreshed from another row. Its excluded-column list extends the base one
 * with the two date columns and Id, and is exposed publicly for imports.
 */
namespace TestCentre
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;
    using App.Services;


    [Table("lecture_info")]
    class LectureTable : BaseTable
    {
        public string Code { get; set; } = string.Empty;

        public string Regno { get; set; } = string.Empty;

        [Column("content_code")]
        public string ContentCode { get; set; } = string.Empty;

        public string Subject { get; set; } = string.Empty;

        public int Id { get; set; }        

        public string License { get; set; } = string.Empty;

        [Column("soft_license")]
        public string SoftLicense { get; set; } = string.Empty;

        [Column("update_date")]
        public int UpdateDate { get; set; } = 0;

        [Column("entry_date")]
        public int EntryDate { get; set; } = 0;

        /// <summary>
        /// Copies only the two license fields; Code, Regno, ContentCode, Subject, Id and EntryDate
        /// keep their values, and UpdateDate gets the current timestamp.
        /// </summary>
        public void UpdateWith(LectureTable otherTable)
        {
            License = otherTable.License;
            SoftLicense = otherTable.SoftLicense;
            UpdateDate = (int)TimeConverter.PhpNowTimestamp();
        }

        public bool IsLicensed()
        {
            return !string.IsNullOrEmpty(License);
        }

        public bool IsSoftLicensed()
        {
            return !string.IsNullOrEmpty(SoftLicense);
        }

        public string GetClassCode()
        {
            // Lowercases both parts and joins them with no separator, e.g. Regno "AB1" and
            // ContentCode "X2" give "ab1x2".
            return Regno.ToLower() + ContentCode.ToLower();
        }

        protected override List<string> ExcludedColumns()
        {
            // Adds to the base class's list, so its exclusions still apply.
            var exception = base.ExcludedColumns();
            exception.Add(TableColumn.UpdateDate);
            exception.Add(TableColumn.EntryDate);
            exception.Add(TableColumn.Id);
            return exception;
        }

        public List<string> ImportExcludedColumns()
        {
            return ExcludedColumns();
        }
    }
}
