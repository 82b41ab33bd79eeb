/*
 * Entity mapped to device_info that holds a device's identity, network, seat, exam and timestamp
 * fields, together with helper checks. The repository finds rows by Code ignoring case and merges
 * upserts through UpdateWith. The dashboard statistics count devices using IsConnected and
 * IsTestOngoing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using App.Services;

namespace TestCentre
{
    [Table("device_info")]
    class DeviceTable : BaseTable
    {
        /// <summary>
        /// The Is* checks below compare against category text from the string table, not against
        /// these constants.
        /// </summary>
        public const string PC_CATEGORY = "PC";
        public const string ANDROID_CATEGORY = "ANDROID";
        public const string MAC_CATEGORY = "MAC";
        public const string IOS_CATEGORY = "IOS";
        public const string WEB_CATEGORY = "WEB";

        /// <summary>
        /// The string properties start from string-table values, so a new instance does not begin
        /// with null in them.
        /// </summary>
        public String Name { get; set; } = Support.StringTable.GetString11();

        [Column("unique_name")]
        public String UniqueName { get; set; } = Support.StringTable.GetString11();

        public String Category { get; set; } = Support.StringTable.GetPcCategory();

        [Column("seat_number")]
        public String SeatNumber { get; set; } = Support.StringTable.GetString11();

        /// <summary>
        /// Code is the key the repository uses to find an existing row, compared while ignoring
        /// case.
        /// </summary>
        public String Code { get; set; } = Support.StringTable.GetString11();

        public String Ip { get; set; } = Support.StringTable.GetString11();

        [Column("last_test_code")]
        public String LastTestCode { get; set; } = Support.StringTable.GetString11();

        [Column("last_regno")]
        public string LastRegno { get; set; } = Support.StringTable.GetString11();

        public int Id { get; set; }

        [Column("test_count")]
        public int TestCount { get; set; }
        public String Data { get; set; } = Support.StringTable.GetString11();
        public int Verified {get;set;}

        [Column("ongoing_exam")]
        public int OngoingExam { get; set; }

        [Column("update_date")]
        public int UpdateDate { get; set; }

        [Column("entry_date")]
        public int EntryDate { get; set; }

        /// <summary>
        /// Copies the incoming device's fields onto this tracked row and stamps UpdateDate with the
        /// current time. Id, Code and EntryDate are left as they are, so the row keeps its identity
        /// and creation time.
        /// </summary>
        public void UpdateWith(DeviceTable table)
        {
            Name = table.Name;
            UniqueName = table.UniqueName;
            Ip = table.Ip;
            SeatNumber = table.SeatNumber;
            LastTestCode = table.LastTestCode;
            Category = table.Category;
            TestCount = table.TestCount;
            Data = table.Data;
            Verified = table.Verified;
            OngoingExam = table.OngoingExam;
            UpdateDate = (int) TimeConverter.PhpNowTimestamp();
        }

        /// <summary>
        /// A device counts as connected when its last update is no older than twice the server
        /// refresh interval. With an interval of 30, an update 45 units ago counts as connected,
        /// while one 61 units ago does not. An UpdateDate ahead of now gives a negative gap and
        /// also counts as connected.
        /// </summary>
        public bool IsConnected()
        {
            var refreshInterval = ServerSettings.GetInstance().RefreshInterval * 2;
            return (int)TimeConverter.PhpNowTimestamp() - UpdateDate <= refreshInterval;
        }

        public bool IsDevicePC()
        {
            // Compares ignoring case, so "pc" and "PC" both match. A null Category would throw.
            return this.Category.Equals(Support.StringTable.GetPcCategory(), StringComparison.OrdinalIgnoreCase);
        }

        public bool IsDeviceWeb()
        {
            return this.Category.Equals(Support.StringTable.GetWebCategory(), StringComparison.OrdinalIgnoreCase);
        }

        public bool IsDeviceAndroid()
        {
            return this.Category.Equals(Support.StringTable.GetAndroidCategory(), StringComparison.OrdinalIgnoreCase);
        }
        public bool IsDeviceIOS()
        {
            return this.Category.Equals(Support.StringTable.GetIosCategory(), StringComparison.OrdinalIgnoreCase);
        }
        public bool IsDeviceMac()
        {
            return this.Category.Equals(Support.StringTable.GetMacCategory(), StringComparison.OrdinalIgnoreCase);
        }

        public bool IsTestOngoing()
        {
            // Only the value 1 means a test is ongoing, and any other number means none.
            return OngoingExam == 1;
        }

        public bool HasSeatNo()
        {
            // Null and empty seat numbers both count as having no seat.
            return !string.IsNullOrEmpty(this.SeatNumber);
        }

        public bool HasLastRegno()
        {
            return !string.IsNullOrEmpty(this.LastRegno);
        }

        /// <summary>
        /// Returns a dictionary of field values keyed by string-table names, and the numeric fields
        /// stay as boxed ints. Id and LastRegno are not included.
        /// </summary>
        public Dictionary<string, object> ToArray()
        {
            return new Dictionary<string, object>()
            {
                [Support.StringTable.GetNameKey()] = Name,
                [Support.StringTable.GetUniqueNameKey()] = UniqueName,
                [Support.StringTable.GetCategoryKey()] = Category,
                [Support.StringTable.GetCodeKey()] = Code,
                [Support.StringTable.GetIpKey()] = Ip,
                [Support.StringTable.GetSeatNumberKey()] = SeatNumber,
                [Support.StringTable.GetLastTestCodeKey()] = LastTestCode,
                [Support.StringTable.GetTestCountKey()] = TestCount,
                [Support.StringTable.GetDataKey()] = Data,
                [Support.StringTable.GetVerifiedKey()] = Verified,
                [Support.StringTable.GetOngoingExamKey()] = OngoingExam,
                [Support.StringTable.GetUpdateDateKey()] = UpdateDate,
                [Support.StringTable.GetEntryDateKey()] = EntryDate,
            };
        }
    }
}
