/*
 * Holds the display label text for the dashboard statistics as constants on DashboardStats. The
 * first ten are public, so code outside the class can use them. The rest are private and are
 * visible only inside DashboardStats, which includes its other partial files.
 */
namespace App.Services
{
    partial class DashboardStats
    {
        public const string LabelContent = "Content";
        public const string LabelCandidate = "Candidate";
        public const string LabelTest = "Test";
        public const string LabelScorecard = "Scorecard";
        public const string LabelVirtualClass = "Virtual Class";
        public const string LabelClient = "Client";
        public const string LabelSettings = "Settings";
        public const string LabelLicenseAccount = "License Account";
        public const string LabelConnected = "Connected";
        public const string LabelOngoingTest = "Ongoing Test";
        /// <summary>
        /// These constants have no access modifier, so they default to private. They can be read
        /// from any partial file of DashboardStats, but not from other classes.
        /// </summary>
        const string LabelTotal = "Total";
        const string LabelClassCount = "No. Class";
        const string LabelClass = "Class";
        const string LabelLicensed = "Licensed";
        const string LabelSubmitted = "Submitted";
        const string LabelPending = "Pending";
        const string LabelOngoing = "Ongoing";
        const string LabelBatchCount = "Batch Count";
        const string LabelServerCode = "Server Code";
        const string LabelCentreId = "Centre ID";
        const string LabelIpAddress = "IP Address";
        const string LabelPcName = "PC Name";
        const string LabelEmail = "Email";
        const string LabelName = "Name";
        const string LabelRefreshInterval = "Refresh Interval";
    }
}
