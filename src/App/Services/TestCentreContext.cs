/*
 * Defines the Entity Framework 6 context for the test-centre database, configured for MySQL
 * through the DbConfigurationType attribute. It exposes one DbSet per entity class and keeps table
 * names unpluralized. CreateMissingTables checks for several tables and one result column, joins
 * the stored SQL script for each missing piece, and runs the combined text once through DbHelper.
 * The nested migrations configuration turns on automatic migrations for this context.
 */
namespace App.Services
{
    using MySql.Data.EntityFramework;
    using System.Data.Common;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.ModelConfiguration.Conventions;
    using Support;
    using TestCentre;
    using TestCentre.Properties;

    [DbConfigurationType(typeof(MySqlEFConfiguration))]
    internal class TestCentreContext : DbContext
    {
        /// <summary>
        /// The parameterless constructor reads this field each time a context is built, so a change
        /// affects only contexts created afterwards. EF6 treats the string as a connection string
        /// or a connection-string name.
        /// </summary>
        public static string DefaultConnection = StringTable.GetString11();
        /// <summary>
        /// These fields back the public DbSet properties below. DbContext assigns those properties
        /// through their setters when a context is constructed.
        /// </summary>
        private DbSet<AccreditationTable> accreditationTable;
        private DbSet<BiometricsTable> biometricsTable;
        private DbSet<CandidateTable> candidateTable;
        private DbSet<CommandTable> commandTable;
        private DbSet<DeviceTable> deviceTable;
        private DbSet<DeviceTestTable> deviceTestTable;
        private DbSet<ResultTable> resultTable;
        private DbSet<SettingsTable> settingsTable;
        private DbSet<TestTable> testTable;
        private DbSet<LectureTable> lectureTable;
        private DbSet<LectureActivityTable> lectureActivityTable;
        private DbSet<LectureTestTable> lectureTestTable;
        private DbSet<SmsTable> smsTable;
        private DbSet<NotifyTable> notifyTable;
        private DbSet<ScorecardTable> scorecardTable;

        public TestCentreContext() : base(DefaultConnection)
        {
        }

        /// <summary>
        /// When contextOwnsConnection is true, disposing the context also disposes the supplied
        /// connection.
        /// </summary>
        public TestCentreContext(DbConnection connection, bool contextOwnsConnection) : base(connection, contextOwnsConnection)
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without this line, EF would map an unattributed class such as SettingsTable to a
            // table named SettingsTables. Classes with a Table attribute use that name either way.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            base.OnModelCreating(modelBuilder);
        }

        /// <summary>
        /// Each check is independent, so any mix of missing objects yields a single script. The
        /// lecture-table script is appended directly to the starting text, while each later script
        /// is preceded by the separator from StringTable.GetString79().
        /// </summary>
        public void CreateMissingTables()
        {
            string sql = StringTable.GetString11();
            if (!DbHelper.TableExists(StringTable.LectureTableName()))
            {
                sql += Resources.lecture_info_sql_table;
            }
            if (!DbHelper.TableExists(StringTable.LectureActivityTableName()))
            {
                sql = sql + StringTable.GetString79() + Resources.lectureactivitytable_sql_table;
            }
            if (!DbHelper.TableExists(StringTable.LectureTestTableName()))
            {
                sql = sql + StringTable.GetString79() + Resources.lecturetesttable_sql_table;
            }
            if (!DbHelper.TableExists(StringTable.NotifyTableName()))
            {
                sql = sql + StringTable.GetString79() + Resources.notify_sql_table;
            }
            if (!DbHelper.TableExists(StringTable.ScorecardTableName()))
            {
                sql = sql + StringTable.GetString79() + Resources.scorecard_sql_table;
            }
            // This check looks for one column in the result table, and its script adds columns to
            // that table.
            if (!DbHelper.ColumnExists(StringTable.ResultTableName(), StringTable.ResultColumnName()))
            {
                sql = sql + StringTable.GetString79() + Resources.result_sql_table_new_columns;
            }
            // Runs through DbHelper rather than this context's connection, and only when the
            // accumulated text is neither null nor empty.
            if (!string.IsNullOrEmpty(sql))
            {
                DbHelper.ExecuteSql(sql, null);
            }
        }

        public DbSet<AccreditationTable> AccreditationTable
        {
            get { return accreditationTable; }
            set { accreditationTable = value; }
        }

        public DbSet<BiometricsTable> BiometricsTable
        {
            get { return biometricsTable; }
            set { biometricsTable = value; }
        }

        public DbSet<CandidateTable> CandidateTable
        {
            get { return candidateTable; }
            set { candidateTable = value; }
        }

        public DbSet<CommandTable> CommandTable
        {
            get { return commandTable; }
            set { commandTable = value; }
        }

        public DbSet<DeviceTable> DeviceTable
        {
            get { return deviceTable; }
            set { deviceTable = value; }
        }

        public DbSet<DeviceTestTable> DeviceTestTable
        {
            get { return deviceTestTable; }
            set { deviceTestTable = value; }
        }

        public DbSet<ResultTable> ResultTable
        {
            get { return resultTable; }
            set { resultTable = value; }
        }

        public DbSet<SettingsTable> SettingsTable
        {
            get { return settingsTable; }
            set { settingsTable = value; }
        }

        public DbSet<TestTable> TestTable
        {
            get { return testTable; }
            set { testTable = value; }
        }

        public DbSet<LectureTable> LectureTable
        {
            get { return lectureTable; }
            set { lectureTable = value; }
        }

        public DbSet<LectureActivityTable> LectureActivityTable
        {
            get { return lectureActivityTable; }
            set { lectureActivityTable = value; }
        }

        public DbSet<LectureTestTable> LectureTestTable
        {
            get { return lectureTestTable; }
            set { lectureTestTable = value; }
        }

        public DbSet<SmsTable> SmsTable
        {
            get { return smsTable; }
            set { smsTable = value; }
        }

        public DbSet<NotifyTable> NotifyTable
        {
            get { return notifyTable; }
            set { notifyTable = value; }
        }

        public DbSet<ScorecardTable> ScorecardTable
        {
            get { return scorecardTable; }
            set { scorecardTable = value; }
        }

        /// <summary>
        /// Allows EF to apply model changes to the schema without hand-written migration classes
        /// wherever this configuration is used.
        /// </summary>
        internal sealed class AppDbMigrationsConfiguration : DbMigrationsConfiguration<TestCentreContext>
        {
            public AppDbMigrationsConfiguration()
            {
                AutomaticMigrationsEnabled = true;
            }
        }

    }

}
