using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Services;
using Charting;
using Support;
using Svg.Elements;
using Xunit;

namespace TestCentre.Tests
{
    /// <summary>
    /// The main menu's jobs (File, Templates, Tools), each through the code its menu item calls,
    /// over the database that DatabaseFixture runs and a scratch folder for the program's files.
    /// </summary>
    [Collection("Database")]
    public class MenuTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "tc-menus-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        readonly string[] saved = { AppConfig.ServerConfigPath, AppConfig.CacheFolder, AppConfig.ConfigFolder, AppConfig.TempFolder, AppConfig.LogFolder };

        public MenuTests()
        {
            AppConfig.ServerConfigPath = Folder("server");
            AppConfig.CacheFolder = Folder("cache");
            AppConfig.ConfigFolder = Folder("files");
            AppConfig.TempFolder = Folder("temp");
            AppConfig.LogFolder = Folder("log");
        }

        public void Dispose()
        {
            AppConfig.ServerConfigPath = saved[0];
            AppConfig.CacheFolder = saved[1];
            AppConfig.ConfigFolder = saved[2];
            AppConfig.TempFolder = saved[3];
            AppConfig.LogFolder = saved[4];
            Directory.Delete(dir, true);
        }

        string Folder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(dir, name)).FullName;
        }

        static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c)) yield return d;
            }
        }

        /// <summary>
        /// While the action runs, each modal window that opens is answered by the next step (a
        /// window left without a step is closed); then the message loop runs until done holds.
        /// </summary>
        static void Answering(Action action, Func<bool> done, params Action<Form>[] steps)
        {
            var answered = new HashSet<Form>();
            var timer = new Timer { Interval = 200 };
            int next = 0;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !answered.Contains(f)).ToList())
                {
                    answered.Add(open);
                    if (next < steps.Length) steps[next++](open);
                    else open.Close();
                }
            };
            timer.Start();
            try
            {
                action();
                DateTime end = DateTime.Now.AddSeconds(30);
                while (!done() && DateTime.Now < end)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Assert.True(done());
            }
            finally
            {
                timer.Dispose();
            }
        }

        /// <summary>Answers Mono's file dialog with a path, as a user types it and presses OK.</summary>
        static Action<Form> FileAnswer(string path)
        {
            return dialog =>
            {
                ComboBox box = All(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                box.Text = path;
                dialog.AcceptButton.PerformClick();
            };
        }

        /// <summary>Ticks the check boxes of the given texts and presses the button of the given text.</summary>
        static Action<Form> Press(string button, params string[] ticks)
        {
            return dialog =>
            {
                foreach (CheckBox box in All(dialog).OfType<CheckBox>().Where(b => ticks.Contains(b.Text)))
                    box.Checked = true;
                All(dialog).OfType<Button>().First(b => b.Text == button).PerformClick();
            };
        }

        /// <summary>A toast or a dialog that shows the text.</summary>
        static bool Shown(string text)
        {
            return Application.OpenForms.Cast<Form>().Any(f => All(f).Any(c => c.Text == text));
        }

        [Fact]
        public void SaveClientCopiesTheInstallerAtItsConfiguredPathAndReportsAMissingOne()
        {
            string installer = new ServerSettings(true).GetClientFullPath();
            string target = Path.Combine(dir, "client");
            Answering(ClientFileSaver.SaveClient, () => Shown(StringTable.qrv()), FileAnswer(target));
            Assert.False(File.Exists(target + Path.GetExtension(installer)));

            File.WriteAllText(installer, "installer");
            Answering(ClientFileSaver.SaveClient, () => File.Exists(target + Path.GetExtension(installer)), FileAnswer(target));
            Assert.Equal("installer", File.ReadAllText(target + Path.GetExtension(installer)));
        }

        [Fact]
        public void CsvTemplateIsSavedUnderTheChosenName()
        {
            string target = Path.Combine(dir, "tests");
            Answering(TemplateExporter.SaveTestCsvTemplate, () => File.Exists(target + StringTable.CsvExtension()), FileAnswer(target));
            Assert.Equal(TestCentre.Properties.Resources.test_csv_template, File.ReadAllText(target + StringTable.CsvExtension()));
        }
    }
}
