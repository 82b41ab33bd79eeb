using Lib;
using System;
using System.IO;
using System.Windows.Forms;
using TestCentre;
using Svg.Elements;
using Support;
using Alerts;

namespace App.Services
{
    /// <summary>
    /// Copies installer files kept by the server settings to a place the user picks.
    /// </summary>
    internal class ClientFileSaver
    {
        public const string ClientKey = "client";
        public const string ContentEditorKey = "content_editor";

        public static void SaveClient()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = StringTable.pjv();
            sfd.Title = StringTable.pjw();
            DialogResult dr = sfd.ShowDialog();
            // Any other dialog result, such as Cancel, leaves the file uncopied.
            if (dr == DialogResult.OK || dr == DialogResult.Yes)
            {
                ServerSettings setting = new ServerSettings(true);
                CopyFile(setting.GetClientFullPath(), sfd.FileName);
            }
        }

        public static void SaveAndroidClient()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = StringTable.pjx();
            sfd.Title = StringTable.pjy();
            DialogResult dr = sfd.ShowDialog();
            if (dr == DialogResult.OK || dr == DialogResult.Yes)
            {
                ServerSettings setting = new ServerSettings(true);
                CopyFile(setting.GetAndroidClientFullPath(), sfd.FileName);
            }
        }

        public static void SaveBulkSmsApp()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = StringTable.pjz();
            sfd.Title = StringTable.pka();
            DialogResult dr = sfd.ShowDialog();
            if (dr == DialogResult.OK || dr == DialogResult.Yes)
            {
                ServerSettings setting = new ServerSettings(true);
                CopyFile(setting.GetBulkSmsSenderAppFullPath(), sfd.FileName);
            }
        }

        private static void CopyFile(string sourceFile, string targetFile)
        {
            string fromFile = sourceFile;
            // The source file's extension is appended to the chosen name, so a name that already
            // has the extension ends up with it twice.
            string toFile = targetFile + Path.GetExtension(fromFile);
            string msgWait = StatusPanel.GetInstance().AddItem(StringTable.pkb(), null, ItemAlignment.Center, null);
            // The copy runs off the UI thread; the second delegate receives the result and clears
            // the wait message whether the copy succeeded or failed.
            BackgroundRunner.RunInBackground(() =>
            {
                try
                {
                    // Overwrites an existing target file; any exception is reported only as a
                    // failure notification.
                    File.Copy(fromFile, toFile, true);
                    return true;
                }
                catch
                {
                }
                return false;
            }, (isSuccessful) =>
            {
                StatusPanel.GetInstance().RemoveItem(msgWait);
                if (isSuccessful)
                {
                    Notifier.ShowNotification(StringTable.qml(), StringTable.qru(), null);
                }
                else
                {
                    Notifier.ShowNotification(StringTable.qml(), StringTable.qrv(), null);
                }
            });
        }

        public static void SaveContentEditor()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = StringTable.pkc();
            sfd.Title = StringTable.pkd();
            DialogResult dr = sfd.ShowDialog();
            if (dr == DialogResult.OK || dr == DialogResult.Yes)
            {
                ServerSettings setting = new ServerSettings(true);
                CopyFile(setting.GetContentEditorFullPath(), sfd.FileName);
            }
        }

        public static void SaveMicrosoftDist()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = StringTable.pke();
            sfd.Title = StringTable.pkf();
            DialogResult dr = sfd.ShowDialog();
            if (dr == DialogResult.OK || dr == DialogResult.Yes)
            {
                ServerSettings setting = new ServerSettings(true);
                CopyFile(setting.GetMicrosoftDistFullPath(), sfd.FileName);
            }
        }

        /// <summary>
        /// Tags are compared without regard to case; a tag that matches neither does nothing.
        /// </summary>
        public static void SaveByName(string exportTag)
        {
            if (exportTag.Equals(StringTable.pkg(), StringComparison.OrdinalIgnoreCase))
            {
                SaveClient();
                return;
            }

            if (exportTag.Equals(StringTable.pkh(), StringComparison.OrdinalIgnoreCase))
            {
                SaveContentEditor();
                return;
            }
        }
    }
}
