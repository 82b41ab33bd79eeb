using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using App.Services;

namespace TestCentre {
    /// <summary>
    /// Maps to the test_info table. Properties without a Column attribute use their own name as the
    /// column name.
    /// </summary>
    [Table("test_info")]
    class TestTable : BaseTable {
        public int Id { get; set; }
        public String Code { get; set; }
        public String Regno { get; set; }
        [Column("content_code")]
        public String ContentCode { get; set; }
        public String Subjects { get; set; }
        public String Seasons { get; set; }
        [Column("question_numbers")]
        public String QuestionNumbers { get; set; }
        public int Duration { get; set; }
        [Column("shuffle_question")]
        public int ShuffleQuestion { get; set; }
        [Column("shuffle_option")]
        public int ShuffleOption { get; set; }
        [Column("batch_no")]
        public String BatchNo { get; set; }
        [Column("start_date")]
        public int StartDate { get; set; }
        public int Deadline { get; set; }
        public String Status { get; set; }
        /// <summary>
        /// Defaults to empty, so a new record counts as unlicensed until a licence is set.
        /// </summary>
        public String License { get; set; } = "";
        public String Mode { get; set; } = Constants.OFFLINE_MODE;
        public String Accreditation { get; set; }
        public int Accredited { get; set; }
        [Column("posted_online")]
        public int PostedOnline { get; set; }
        [Column("last_device_code")]
        public String LastDeviceCode { get; set; } = "";
        [Column("update_date")]
        public int UpdateDate { get; set; }
        [Column("entry_date")]
        public int EntryDate { get; set; }

        //Local Status constants
        public static string NOT_LICENSED_STATUS = "Not Licensed";
        public static string PENDING_STATUS = "Pending";
        public static string ONGOING_STATUS = "On Going";
        public static string SUBMITTED_STATUS = "Submitted";

        //Local Accreditation constants
        public static string NONE_ACCREDITATION = "";
        public static string MANUAL_ACCREDITATION = "MANUAL";
        public static string BIOMETRICS_ACCREDITATION = "BIOMETRICS";

        /// <summary>
        /// Entity Framework needs a parameterless constructor to materialise rows.
        /// </summary>
        public TestTable() { }
        
        /*
         * Update the class with the data from the given object
         * @param otherTable the object to be used for update
         */
        public void UpdateWith(TestTable otherTable) {
            // Copies every scheduling, status and licence field from the other record. Id, Code,
            // Regno and EntryDate are left as they are, so this row keeps its identity.
            Subjects = otherTable.Subjects;
            Seasons = otherTable.Seasons;
            QuestionNumbers = otherTable.QuestionNumbers;
            ContentCode = otherTable.ContentCode;
            BatchNo = otherTable.BatchNo;
            ShuffleQuestion = otherTable.ShuffleQuestion;
            ShuffleOption = otherTable.ShuffleOption;
            Duration = otherTable.Duration;
            Mode = otherTable.Mode;
            StartDate = otherTable.StartDate;
            Deadline = otherTable.Deadline;
            Status = otherTable.Status;
            License = otherTable.License;
            Accreditation = otherTable.Accreditation;
            Accredited = otherTable.Accredited;
            PostedOnline = otherTable.PostedOnline;
            LastDeviceCode = otherTable.LastDeviceCode;
            // Stamped with the current time rather than copied, so any update moves UpdateDate
            // forward.
            UpdateDate = (int) TimeConverter.PhpNowTimestamp();
        }

        /*
         * Check if the test should be shuffled or not
         * @return true if the test should be shuffled, false if the test should not be shuffled
         */
        public bool IsShuffleQuestion() {
            // Only the value 1 turns shuffling on; 0 or any other value leaves it off.
            return ShuffleQuestion == 1;
        }

        /*
         * Check if the options should be shuffled or not
         * @return true if the options should be shuffled, false if the options should not be shuffled
         */
        public bool IsShuffleOption() {
            return ShuffleOption == 1;
        }

        /*
         * Get the subjects list
         * @return the subjects list
         */
        public string[] SubjectList() {
            // RemoveEmptyEntries drops empty pieces, so an empty Subjects gives an empty array and
            // doubled separators add no blank entries.
            return Subjects.Split(new string[] { Support.StringTable.GetString33() }, StringSplitOptions.RemoveEmptyEntries);
        }

        /*
         * Get the question numbers list
         * @return the question numbers list
         */
        public string[] QuestionNumberList() {
            return QuestionNumbers.Split(new string[] { Support.StringTable.GetString33() }, StringSplitOptions.RemoveEmptyEntries);
        }

        /*
         * Get the seasons list
         * @return the seasons list
         */
        public string[] SeasonList() {
            return Seasons.Split(new string[] { Support.StringTable.GetString33() }, StringSplitOptions.RemoveEmptyEntries);
        }

        /*
         * Check if the test can be edited or not
         * @return true if the test can be edited, false if the test cannot be edited
         */
        public bool CanEdit() {
            // Editing is blocked once the test is submitted or licensed. This Status match is
            // case-sensitive, unlike IsPending and the other Is checks.
            return !SUBMITTED_STATUS.Equals(Status) && !IsLicensed();
        }

        /*
         * Check if the test can be deleted or not
         * @return true if the test can be deleted, false if the test cannot be deleted
         */
        public bool CanDelete() {
            // Only Pending or On Going tests can be deleted, matched case-sensitively. A null
            // Status can never be deleted.
            return PENDING_STATUS.Equals(Status) || ONGOING_STATUS.Equals(Status);
        }

        /*
         * Check if the test is licensed or not
         * @return true if the test is licensed, false if the test is not licensed
         */
        public bool IsLicensed() {
            // Both null and empty mean unlicensed.
            return !String.IsNullOrEmpty(License);
        }

        /*
         * Check if the test is accredited or not
         * @return true if the test is accredited, false if the test is not accredited
         */
        public bool IsAccredited() {
            return Accredited == 1;
        }

        /*
         * Check if the test has a start date or not
         * @return true if the test has a start date, false if the test does not have a start date
         */
        public bool HasStartDate() {
            // Zero or a negative value means no start date is set, so no lower bound applies.
            return StartDate > 0;
        }

        /*
         * Check if the test has a deadline or not
         * @return true if the test has a deadline, false if the test does not have a deadline
         */
        public bool HasDeadline() {
            // Zero or a negative value means no deadline, so no upper bound applies.
            return Deadline > 0;
        }

        /*
         * Check if the test is Pending or not
         * @return true if the test is pending, false if the test is not pending
         */
        public bool IsPending() {
            // Case-insensitive match; a null Status returns false.
            return TestTable.PENDING_STATUS.Equals(Status, StringComparison.OrdinalIgnoreCase);
        }

        /*
         * Check if the test is Ongoing or not
         * @return true if the test is ongoing, false if the test is not ongoing
         */
        public bool IsOngoing() {
            return TestTable.ONGOING_STATUS.Equals(Status, StringComparison.OrdinalIgnoreCase);
        }

        /*
         * Check if the test is Submitted or not
         * @return true if the test is submitted, false if the test is not submitted
         */
        public bool HasSubmitted() {
            return TestTable.SUBMITTED_STATUS.Equals(Status, StringComparison.OrdinalIgnoreCase);
        }

        /*
         * Check if the test is Posted online or not
         * @return true if the test is posted online, false if the test is not posted online
         */
        public bool IsPostedOnline() {
            return PostedOnline == 1;
        }

        /*
         * Check if the test can start or not based on the current date against the dates
         * @return true if the test can start, false if the test cannot start
         */
        public bool CanStart() {
            //licensed
            if(!IsLicensed()) {
                // The checks run in order and the first failing one decides: licence, online
                // posting, submission, date window, accreditation.
                return false;
            }

            //posted online
            if (IsPostedOnline())
            {
                // Once posted online, a test cannot be started again on this device.
                return false;
            }

            //has not submitted
            if (TestTable.SUBMITTED_STATUS.Equals(Status, StringComparison.OrdinalIgnoreCase)) {
                return false;
            }

            //check start and deadline
            int now = (int) TimeConverter.PhpNowTimestamp();
            // Both bounds are inclusive. With StartDate 1000 and Deadline 2000, now values 1000
            // through 2000 can start, while 999 and 2001 cannot.
            if(HasStartDate() && now < StartDate) {
                return false;
            }
            if(HasDeadline() && now > Deadline) {
                return false;
            }
            
            //check accreditation
            if(!Accreditation.Equals(NONE_ACCREDITATION) && !IsAccredited()) {
                // Any accreditation type other than none needs Accredited to equal 1 before the
                // test can start.
                return false;
            }

            return true;
        }

        /*
         * Get the actual start date
         * @return the actual start date
         */
        public int ActualStartDate()
        {
            if (!HasStartDate())
            {
                // Without a start date, the entry date stands in, so undated tests still sort by
                // when they were created.
                return EntryDate;
            }
            return StartDate;
        }

        /*
         * Compare two objects based on status and then start date
         * @param otherTable the object to compare
         * @return the comparison result
         */
        public int CompareTo(TestTable otherTable)
        {
            //compare status
            if (!Status.Equals(otherTable.Status))
            {
                // Status is compared as text, so the order is alphabetical ("Not Licensed", "On
                // Going", "Pending", "Submitted") rather than workflow order.
                return Status.CompareTo(otherTable.Status);
            }

            //compare actual start dates
            return ActualStartDate().CompareTo(otherTable.ActualStartDate());
        }

        /*
         * Check if the test has accreditation or not
         * @return true if the test has accreditation, false if the test does not have accreditation
         */
        public bool HasAccreditation()
        {
            return !Accreditation.Equals(NONE_ACCREDITATION);
        }

        /*
         * Get the list of the columns that are not fetched on query
         * @return the list of the column names
         */
        protected override List<string> ExcludedColumns() {
            // Adds to the base exclusions the columns this model never reads, including the key.
            List<string> Columns = base.ExcludedColumns();
            Columns.Add("id");
            Columns.Add("number_of_copies");
            Columns.Add("instructions");
            Columns.Add("upload_id");
            Columns.Add("option_uploads");
            Columns.Add("last_upload_id");
            Columns.Add("last_option_uploads");
            return Columns;
        }

        /*
         * Get the excluded columns for view where test are imported (columns that are not fetched)
         * @return the list of column names to be excluded
         */
        public List<string> ImportExcludedColumns()
        {
            // Imported tests leave out the sync bookkeeping columns on top of the normal
            // exclusions.
            var columns = ExcludedColumns();
            columns.Add("synch");
            columns.Add("retries");
            return columns;
        }

    }
}
