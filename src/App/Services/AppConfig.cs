using System;
using System.IO;
using MySql.Data.MySqlClient;

namespace App.Services
{
    /// <summary>
    /// Folders and settings of the program. The database members: the server runs from this
    /// machine's MariaDB programs, on loopback, with its own data folder and ini file under DataRoot.
    /// </summary>
    internal static class AppConfig
    {
        public static string DataRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TestCentre");

        /// <summary>The database server program.</summary>
        public static string ServerExePath = "/usr/sbin/mariadbd";

        /// <summary>The folder of the server's client programs (mariadb-install-db).</summary>
        public static string ServerBinPath = "/usr/bin";

        public static string ServerDataPath
        {
            get { return Path.Combine(DataRoot, "Database"); }
        }

        /// <summary>The server's own ini file, written by ServerManager before each start.</summary>
        public static string ServerIniPath
        {
            get { return Path.Combine(DataRoot, "server.ini"); }
        }

        /// <summary>Not the system's default 3306, so a system server can run beside it.</summary>
        public static int ServerPort = 33061;

        public static string DatabaseName = "testcentre";

        /// <summary>
        /// The server's root account on loopback; DatabaseName left out gives the server itself.
        /// </summary>
        public static string ConnectionString(bool withDatabase = true)
        {
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
            builder.Server = "127.0.0.1";
            builder.Port = (uint)ServerPort;
            builder.UserID = "root";
            builder.Password = "";
            builder.Database = withDatabase ? DatabaseName : "";
            builder.CharacterSet = "utf8mb4";
            builder.SslMode = MySqlSslMode.None;
            return builder.ConnectionString;
        }

        public static void Initialize()
        {
            TestCentreContext.DefaultConnection = ConnectionString();
        }
    }
}
