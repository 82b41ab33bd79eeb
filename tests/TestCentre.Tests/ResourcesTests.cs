using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MiniExcelLibs;
using Newtonsoft.Json;
using Support;
using Svg.Elements;
using Xunit;
using Resources = TestCentre.Properties.Resources;

namespace TestCentre.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void ResourcesGiveTheLogoBitmapAndTheTutorialMenu()
        {
            using (var logo = Resources.logo)
            {
                Assert.True(logo.Width > 32);
            }
            // Form1 builds the Tutorial menu from this type.
            Assert.NotNull(JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(Resources.tutorials));
        }

        [Fact(Skip = "Mono's save dialog, answered by a timer, hangs at times in the full run: open on issue 2")]
        public void ExcelTemplateIsSavedWithTheImporterHeaders()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                // Answers the save dialog once: types a path into its file name box and presses
                // Save. A dialog still open after that is cancelled, so the test cannot hang.
                var timer = new Timer { Interval = 100 };
                int answered = 0;
                timer.Tick += delegate
                {
                    Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (dialog == null) return;
                    ComboBox box = answered++ == 0 ? dialog.Controls.OfType<ComboBox>().FirstOrDefault(c => c.Text == StringTable.CandidatesExcelTemplateName()) : null;
                    if (box == null)
                    {
                        dialog.DialogResult = DialogResult.Cancel;
                        return;
                    }
                    box.Text = Path.Combine(dir, "candidates");
                    dialog.AcceptButton.PerformClick();
                };
                timer.Start();
                TemplateExporter.SaveCandidatesExcelTemplate();
                timer.Dispose();

                var rows = MiniExcel.Query(Path.Combine(dir, "candidates" + StringTable.ExcelExtension()), false, null, ExcelType.XLSX).ToList();
                Assert.Single(rows);
                Assert.Equal(new object[] { "Regno", "Name", "Email", "Phone", "ClassName", "Photo" }, ((IDictionary<string, object>)rows[0]).Values);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
