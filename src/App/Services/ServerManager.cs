using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using MySql.Data.MySqlClient;

namespace App.Services
{
    /// <summary>
    /// Runs the program's database server (AppConfig.ServerExePath) as a child process on
    /// loopback, with its own data folder and ini file. The folder is initialised on first run;
    /// the base schema (DatabaseSchema.sql, idempotent) is applied at every start. Listeners hear
    /// every change of state, including the server ending by itself.
    /// </summary>
    internal class ServerManager
    {
        private const int StartTimeout = 30000;
        private static ServerManager instance;

        private readonly string dataPath;
        private readonly List<Action> stateListeners = new List<Action>();
        private Process process;

        public ServerManager(string dataPath)
        {
            this.dataPath = dataPath;
        }

        public static ServerManager GetInstance()
        {
            if (instance == null)
            {
                instance = new ServerManager(AppConfig.ServerDataPath);
            }
            return instance;
        }

        /// <summary>
        /// Setting true starts the server and returns once it takes connections and has its
        /// schema; setting false stops it.
        /// </summary>
        public bool Running
        {
            get { return AreServersRunning(); }
            set
            {
                if (value)
                {
                    Start();
                }
                else
                {
                    Shutdown();
                }
            }
        }

        public void AddStateListener(Action listener)
        {
            stateListeners.Add(listener);
        }

        public bool AreServersRunning()
        {
            return process != null && !process.HasExited;
        }

        private void NotifyListeners()
        {
            foreach (Action listener in stateListeners.ToArray())
            {
                listener?.Invoke();
            }
        }

        private static bool IsRoot()
        {
            return Environment.UserName == "root";
        }

        private void Start()
        {
            if (AreServersRunning())
            {
                return;
            }
            Directory.CreateDirectory(dataPath);
            WriteIni();
            if (!Directory.Exists(Path.Combine(dataPath, "mysql")))
            {
                Run(Path.Combine(AppConfig.ServerBinPath, "mariadb-install-db"),
                    "--defaults-file=" + Quote(AppConfig.ServerIniPath) + " --auth-root-authentication-method=normal --skip-test-db" + (IsRoot() ? " --user=root" : ""));
            }

            process = new Process();
            process.StartInfo = new ProcessStartInfo(AppConfig.ServerExePath, "--defaults-file=" + Quote(AppConfig.ServerIniPath) + (IsRoot() ? " --user=root" : ""))
            {
                UseShellExecute = false,
                CreateNoWindow = true,
            };
            process.EnableRaisingEvents = true;
            process.Exited += (sender, e) => NotifyListeners();
            process.Start();

            WaitForPort();
            ApplySchema();
            NotifyListeners();
        }

        /// <summary>
        /// Stops the server through its own SHUTDOWN statement and waits for it to end.
        /// </summary>
        public void Shutdown()
        {
            if (!AreServersRunning())
            {
                return;
            }
            try
            {
                using (MySqlConnection connection = new MySqlConnection(AppConfig.ConnectionString(false)))
                using (MySqlCommand command = new MySqlCommand("SHUTDOWN", connection))
                {
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
            catch (MySqlException)
            {
            }
            if (!process.WaitForExit(StartTimeout))
            {
                process.Kill();
            }
            // Without a timeout the wait also lets the Exited listeners finish.
            process.WaitForExit();
        }

        private void WriteIni()
        {
            string root = Path.GetDirectoryName(Path.GetFullPath(AppConfig.ServerIniPath));
            Directory.CreateDirectory(root);
            File.WriteAllLines(AppConfig.ServerIniPath, new[]
            {
                "[mysqld]",
                "datadir=" + Path.GetFullPath(dataPath),
                "bind-address=127.0.0.1",
                "port=" + AppConfig.ServerPort,
                "socket=" + Path.Combine(root, "server.sock"),
                "pid-file=" + Path.Combine(root, "server.pid"),
                "log-error=" + Path.Combine(root, "server.log"),
                "character-set-server=utf8mb4",
                "collation-server=utf8mb4_general_ci",
            });
        }

        private void WaitForPort()
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect("127.0.0.1", AppConfig.ServerPort);
                        return;
                    }
                }
                catch (SocketException)
                {
                    if (process.HasExited || watch.ElapsedMilliseconds > StartTimeout)
                    {
                        throw new InvalidOperationException("The database server did not start; see " + Path.GetDirectoryName(AppConfig.ServerIniPath));
                    }
                    Thread.Sleep(100);
                }
            }
        }

        private static void ApplySchema()
        {
            string schema;
            using (Stream stream = typeof(ServerManager).Assembly.GetManifestResourceStream("App.Services.DatabaseSchema.sql"))
            using (StreamReader reader = new StreamReader(stream))
            {
                schema = reader.ReadToEnd();
            }
            using (MySqlConnection connection = new MySqlConnection(AppConfig.ConnectionString(false)))
            {
                connection.Open();
                new MySqlCommand("CREATE DATABASE IF NOT EXISTS `" + AppConfig.DatabaseName + "` CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci", connection).ExecuteNonQuery();
                connection.ChangeDatabase(AppConfig.DatabaseName);
                new MySqlCommand(schema, connection).ExecuteNonQuery();
            }
        }

        private static void Run(string file, string arguments)
        {
            using (Process setup = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, CreateNoWindow = true, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                setup.StandardOutput.ReadToEnd();
                string errors = setup.StandardError.ReadToEnd();
                setup.WaitForExit();
                if (setup.ExitCode != 0)
                {
                    throw new InvalidOperationException(errors);
                }
            }
        }

        private static string Quote(string path)
        {
            return "\"" + path + "\"";
        }
    }
}
