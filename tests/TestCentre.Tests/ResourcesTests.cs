using System.Collections.Generic;
using System.IO;
using System.Linq;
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

        [Fact]
        public void ExcelTemplateIsSavedWithTheImporterHeaders()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                Dialogs.Answering(TemplateExporter.SaveCandidatesExcelTemplate, Dialogs.Steps(Dialogs.FileAnswer(Path.Combine(dir, "candidates"))));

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
