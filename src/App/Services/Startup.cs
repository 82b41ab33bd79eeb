/*
 * Program entry point. It handles two command-line modes, relaunches itself elevated when it is
 * not running as administrator, and uses a named mutex so only one elevated instance runs. It runs
 * the splash form, starting an online service object before the message loop and stopping it
 * after.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Support;

namespace App.Services
{
    internal static class Startup
    {
        private static readonly string MutexName = StringTable.GetMutexName();

        [STAThread]
        private static void Main(string[] args = null)
        {
            // The reset command runs the confirmed reset and ends the process. The delete-file
            // command needs exactly one path after it. It deletes that file if it exists, ignores
            // any error, and then continues with normal start-up.
            if (args != null && args.Length != 0)
            {
                string command = args[0];
                if (command != null)
                {
                    if (command.Equals(StringTable.GetResetArgument()))
                    {
                        AppConfig.ConfirmAndReset();
                        return;
                    }
                    if (command.Equals(StringTable.GetDeleteFileArgument()) && args.Length == 2)
                    {
                        string path = args[1];
                        if (!string.IsNullOrEmpty(path) && File.Exists(path))
                        {
                            try
                            {
                                File.Delete(path);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            // Relaunches the same executable with the StringTable run-as verb, then returns in
            // every case. The new process gets no arguments. A refused prompt or a failed start is
            // swallowed, so nothing runs at all.
            if (!Common.IsAdministrator())
            {
                var startInfo = new ProcessStartInfo(Application.ExecutablePath);
                startInfo.Verb = StringTable.GetRunAsVerb();
                try
                {
                    Process.Start(startInfo);
                }
                catch
                {
                }
                return;
            }

            bool createdNew;
            // The mutex is requested already owned. If createdNew is false, another process holds
            // the name, so this one reports that and quits. The using block holds the mutex for
            // the whole run and releases it when Main ends.
            using (var mutex = new Mutex(true, MutexName, out createdNew))
            {
                if (!createdNew)
                {
                    MessageBox.Show(StringTable.GetAlreadyRunningMessage(), StringTable.GetAlreadyRunningTitle(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // The stand-in of the online service (stubs/OnlineService.cs) serves ServerApi for the run.
                var onlineService = new Stubs.OnlineService(ServerApi.ServiceUrl, StringTable.GetSuccessKey(), StringTable.GetString50(), StringTable.GetDataKey());
                // Stop runs only after Application.Run returns, which is when the splash form's
                // message loop ends.
                onlineService.Start();
                Application.Run(new TestCentre.SplashForm());
                onlineService.Stop();
            }
        }
    }
}
