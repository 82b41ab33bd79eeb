/*
 * Maps DeviceTestTable to the device_test_info table: a row per test-and-device pair with four
 * usage counters and integer entry and update stamps.
 */
using System.ComponentModel.DataAnnotations.Schema;
using App.Services;

namespace TestCentre
{
    [Table("device_test_info")]
    class DeviceTestTable : BaseTable
    {
        public int Id
        {
            get; set;
        }
        public string Code
        {
            get; set;
        }
        public string Regno
        {
            get; set;
        }
        /// <summary>
        /// Properties with a Column attribute map to snake_case column names. Id, Code and Regno
        /// carry none and use the default mapping.
        /// </summary>
        [Column("test_code")]
        public string TestCode
        {
            get; set;
        }
        [Column("device_code")]
        public string DeviceCode
        {
            get; set;
        }
        [Column("preview_count")]
        public int PreviewCount
        {
            get; set;
        }
        [Column("start_count")]
        public int StartCount
        {
            get; set;
        }
        [Column("logout_count")]
        public int LogoutCount
        {
            get; set;
        }
        [Column("submit_count")]
        public int SubmitCount
        {
            get; set;
        }
        [Column("update_date")]
        public int UpdateDate
        {
            get; set;
        }
        [Column("entry_date")]
        public int EntryDate
        {
            get; set;
        }

        /// <summary>
        /// Copies only the four counters from otherTable, leaving Code, Regno, the pair keys and
        /// EntryDate as they are. UpdateDate is set to the current time rather than copied from
        /// otherTable.
        /// </summary>
        public void UpdateWith(DeviceTestTable otherTable)
        {
            this.PreviewCount = otherTable.PreviewCount;
            this.StartCount = otherTable.StartCount;
            this.LogoutCount = otherTable.LogoutCount;
            this.SubmitCount = otherTable.SubmitCount;
            this.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
        }
    }
}
