using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;

namespace App.Services
{
    /// <summary>
    /// Where the program keeps its files on this machine (one data root under the user's
    /// application data), its logo, the first-run flag and the machine's name and addresses.
    /// Initialize runs once at start, before the first window.
    /// </summary>
    static class AppConfig
    {
        public static string AppRoot = Application.StartupPath;
        public static string DataRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TestCentre");
        /// <summary>
        /// A file: the device requests' error log (ApiRequest appends to it), which the menu opens.
        /// </summary>
        public static string PersonalFolder = Path.Combine(DataRoot, "Personal");
        public static string ConfigFolder = Path.Combine(DataRoot, "Files");
        public static string CacheFolder = Path.Combine(DataRoot, "Cache");
        public static string TempFolder = Path.Combine(DataRoot, "Temp");
        public static string LogFolder = Path.Combine(DataRoot, "Log");
        /// <summary>
        /// The files the centre serves and keeps beside its database: its logo, the client
        /// programs, the installed content.
        /// </summary>
        public static string ServerConfigPath = Path.Combine(DataRoot, "Server");
        /// <summary>
        /// The update helper that sits beside the program.
        /// </summary>
        public static string DefaultStyle = "Updater.exe";
        private static string FirstRunMarker = Path.Combine(DataRoot, "installed");

        public static Color AccentColor = Color.FromArgb(4, 120, 178);
        public static Image LogoImage;
        public static Icon LogoIcon;
        public static bool FirstRun;
        public static string MachineName = Environment.MachineName;
        public static List<string> LocalAddresses = new List<string>();
        private static Dictionary<string, string> countryNames;
        private static string hardwareHash;

        /// <summary>The database server program (this machine's MariaDB).</summary>
        public static string ServerExePath = "/usr/sbin/mariadbd";

        /// <summary>The folder of the server's client programs (mariadb-install-db).</summary>
        public static string ServerBinPath = "/usr/bin";

        /// <summary>
        /// The database files that ship beside the program, copied into ServerDataPath on first
        /// run. None ship here: ServerManager makes the data folder when it finds it empty.
        /// </summary>
        public static string ServerRoot = Path.Combine(AppRoot, "Server");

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
            foreach (string folder in new[] { DataRoot, ConfigFolder, CacheFolder, TempFolder, LogFolder, ServerConfigPath, Path.Combine(ServerConfigPath, Support.StringTable.ozs()), Path.Combine(ServerConfigPath, Support.StringTable.GetString1393()) })
                Directory.CreateDirectory(folder);
            // The first start on this machine is the one that finds no marker; the flag holds for
            // the whole of that run.
            FirstRun = !File.Exists(FirstRunMarker);
            if (FirstRun) File.WriteAllText(FirstRunMarker, DateTime.Now.ToString("o"));
            TestCentreContext.DefaultConnection = ConnectionString();
            ThemeColors.InitializeColors();
            LogoImage = TestCentre.Properties.Resources.logo;
            string logoPath = new TestCentre.ServerSettings(false).GetLogoFullPath();
            if (!File.Exists(logoPath)) LogoImage.Save(logoPath, System.Drawing.Imaging.ImageFormat.Png);
            LogoIcon = TestCentre.Properties.Resources.logo1;
            GetLocalIpAddress();
        }

        public static bool IsFirstRun()
        {
            return FirstRun;
        }

        public static Image GetLogoImage()
        {
            return LogoImage;
        }

        public static Icon GetLogoIcon()
        {
            return LogoIcon;
        }

        /// <summary>
        /// Refreshes LocalAddresses (the IPv4 addresses of the interfaces that are up, loopback
        /// last) and returns the first.
        /// </summary>
        public static string GetLocalIpAddress()
        {
            List<string> addresses = new List<string>();
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback) continue;
                foreach (UnicastIPAddressInformation address in nic.GetIPProperties().UnicastAddresses)
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                        addresses.Add(address.Address.ToString());
            }
            LocalAddresses = addresses.OrderBy(a => a.StartsWith("127.")).Distinct().ToList();
            return LocalAddresses.FirstOrDefault() ?? "127.0.0.1";
        }

        /// <summary>
        /// Country names by code, from the countries resource.
        /// </summary>
        public static Dictionary<string, string> CountryNames
        {
            get
            {
                if (countryNames == null)
                    countryNames = JsonConvert.DeserializeObject<Dictionary<string, string>>(TestCentre.Properties.Resources.countries ?? "") ?? new Dictionary<string, string>();
                return countryNames;
            }
        }

        /// <summary>
        /// This machine's identity: a SHA-1 of its name and its network cards' hardware addresses.
        /// </summary>
        public static string HardwareHash
        {
            get
            {
                if (hardwareHash == null)
                {
                    string macs = string.Join("", NetworkInterface.GetAllNetworkInterfaces()
                        .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                        .Select(n => n.GetPhysicalAddress().ToString()).OrderBy(m => m));
                    using (SHA1 sha = SHA1.Create())
                        hardwareHash = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(MachineName + macs))).Replace("-", "");
                }
                return hardwareHash;
            }
        }

        /// <summary>
        /// Asks, then removes everything under the data root, so the next start is a first run.
        /// </summary>
        public static void ConfirmAndReset()
        {
            if (MessageBox.Show("Remove all data of this program on this computer (" + DataRoot + ")?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;
            if (Directory.Exists(DataRoot))
                Directory.Delete(DataRoot, true);
        }
    }
}
