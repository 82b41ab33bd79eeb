using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Alerts;
using Charting;
using App.Services;
using Support;
using Xunit;
using static TestCentre.Tests.Dialogs;

namespace TestCentre.Tests
{
    /// <summary>
    /// The Candidates, Tests, Scorecards and Lectures pages' jobs on the database. The pages load
    /// their lists through a filter written under other keys than their services read (a hidden
    /// text), so the lists are driven through the services the pages call.
    /// </summary>
    [Collection("Database")]
    public class PagesTests : IClassFixture<OnlineServiceFixture>
    {
        private static OperationResult Await(Action<Action<OperationResult>> call)
        {
            var done = new TaskCompletionSource<OperationResult>();
            var context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            try { call(result => done.TrySetResult(result)); }
            finally { System.Threading.SynchronizationContext.SetSynchronizationContext(context); }
            Assert.True(done.Task.Wait(30000));
            return done.Task.Result;
        }

        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }

        // The add form (regno, name, e-mail, phone, class) refuses an empty required name and a
        // regno under four characters, and lets the optional e-mail stay empty.
        [Fact]
        public void TheCandidateFormRefusesEmptyOrShortRequiredFields()
        {
            using (ModalForm form = CandidateDialogs.CreateCandidateDialog(null, null))
            {
                Func<string, BaseInputPanel> field = key => (BaseInputPanel)form.GetControl(key);
                field(StringTable.GetString1403()).Input.Text = "AB1";
                Assert.False(form.ValidateInputs());
                Assert.True(field(StringTable.GetString1403()).HasError());
                Assert.True(field(StringTable.GetString336()).HasError());
                Assert.False(field(StringTable.GetString1404()).HasError());
            }
        }

        // Import: rows are checked (a repeated regno is refused with its rows), their photos are
        // copied into the photo folder, then they are saved; the list is filtered by class and
        // exported to a workbook.
        [Fact]
        public void ImportedCandidatesAreCheckedSavedFilteredAndExported()
        {
            var repository = ServiceLocator.GetSyncService();
            string dir = Path.Combine(AppConfig.DataRoot, Unique("import"));
            Directory.CreateDirectory(dir);
            Directory.CreateDirectory(repository.GetPhotoFolder());
            using (var photo = new Bitmap(4, 4)) photo.Save(Path.Combine(dir, "a.png"));
            string cls = Unique("C"), a = Unique("A"), b = Unique("B");

            var twice = new List<CandidateTable> { new CandidateTable { Regno = a, Name = "Ada" }, new CandidateTable { Regno = a.ToLower(), Name = "Bo" } };
            Assert.False(repository.ImportCandidates(twice, dir).IsSuccess());
            Assert.False(repository.ImportCandidates(new List<CandidateTable>(), dir).IsSuccess());

            var rows = new List<CandidateTable>
            {
                new CandidateTable { Regno = a, Name = "Ada", ClassName = cls, Photo = "a.png" },
                new CandidateTable { Regno = b, Name = "Bo", ClassName = cls },
            };
            OperationResult checkedRows = repository.ImportCandidates(rows, dir);
            Assert.True(checkedRows.IsSuccess());
            Assert.True(File.Exists(repository.GetPhotoPath(rows[0])));
            Assert.Equal("", rows[1].Email);
            Assert.True(Await(cb => App.Services.CandidateRepository.AddCandidatesAsync((List<CandidateTable>)checkedRows.GetPayload(), cb)).IsSuccess());

            var filter = new Dictionary<string, object>
            {
                [StringTable.GetString1159()] = "", [StringTable.GetString1395()] = cls.ToLower(),
                [StringTable.GetString1396()] = 0, [StringTable.GetString1397()] = 0,
            };
            List<CandidateTable> inClass = repository.FindCandidates(filter);
            Assert.Equal(new[] { a, b }, inClass.Select(c => c.Regno).OrderBy(r => r));
            filter[StringTable.GetString1159()] = b + StringTable.GetString33();
            Assert.Equal(b, repository.FindCandidates(filter).Single().Regno);

            string book = Path.Combine(dir, "list.xlsx");
            Assert.True(ExcelExporter.SaveTables(book, inClass.ToArray(), "Sheet1"));
            var saved = MiniExcelLibs.MiniExcel.Query<CandidateTable>(book).ToList();
            Assert.Equal(inClass.Select(c => c.Name), saved.Select(c => c.Name));
            Assert.Equal(2, ExcelExporter.ToDataTable(inClass.ToArray()).Rows.Count);
        }

        // Scorecards are edited by code, searched by batch and deleted.
        [Fact]
        public void ScorecardsAreEditedSearchedAndDeleted()
        {
            string batch = Unique("SB");
            var cards = new List<ScorecardTable>
            {
                new ScorecardTable { Code = Unique("SC"), Regno = "R1", BatchNo = batch, ContentCode = "MATH", Subject = "Algebra", Status = "" },
                new ScorecardTable { Code = Unique("SC"), Regno = "R2", BatchNo = batch, ContentCode = "MATH", Subject = "Algebra", Status = "" },
            };
            Assert.True(Await(cb => ScorecardService2.AddScorecards(cards, cb)).IsSuccess());

            Assert.True(Await(cb => ScorecardService2.RunUpdateScorecard(new ScorecardTable { Code = cards[1].Code, Regno = "R2", BatchNo = batch, ContentCode = "MATH", Subject = "Geometry", Status = "" }, cb)).IsSuccess());
            Assert.False(Await(cb => ScorecardService2.RunUpdateScorecard(new ScorecardTable { Code = Unique("NONE") }, cb)).IsSuccess());
            var found = (List<ScorecardTable>)Await(cb => ScorecardService2.RunSearch(new List<string>(), null, batch.ToLower(), null, null, 0, 0, cb)).GetPayload();
            Assert.Equal(new[] { "Algebra", "Geometry" }, found.Select(s => s.Subject).OrderBy(s => s));

            Assert.True(Await(cb => ScorecardService2.RunDeleteScorecards(found, cb)).IsSuccess());
            Assert.Null(ScorecardService2.FindByCode(cards[0].Code));
            Assert.False(Await(cb => ScorecardService2.RunSearch(new List<string>(), null, batch, null, null, 0, 0, cb)).IsSuccess());
        }

        // The Lectures page deletes a candidate's course group: its unlicensed lectures go.
        [Fact]
        public void ACourseGroupsUnlicensedLecturesAreDeleted()
        {
            string regno = Unique("L");
            Assert.True(Await(cb => LectureRepository.ProcessCandidates(new List<LectureTable>
            {
                new LectureTable { Code = Unique("LC"), Regno = regno, ContentCode = "bio", Subject = "Cells" },
                new LectureTable { Code = Unique("LC"), Regno = regno, ContentCode = "bio", Subject = "Genes" },
            }, cb)).IsSuccess());
            var group = new CourseGroup(regno, "bio", "JSS1") { Lectures = LectureRepository.FindLecturesByRegno(regno) };

            List<LectureTable> locked = group.GetLockedLectures();
            Assert.Equal(2, locked.Count);
            Assert.True(Await(cb => LectureRepository.DeleteLectures(locked, cb)).IsSuccess());
            Assert.Empty(LectureRepository.FindLecturesByRegno(regno));
        }

        // Results are exported as PDF by a headless browser found under the data folder (this
        // machine's Chromium linked in where the program's browser download would put it).
        [Fact]
        public void AResultPageIsExportedAsPdf()
        {
            string chrome = Path.Combine(AppConfig.DataRoot, "Chrome", "Linux-1.0.0.0", "chrome-linux64");
            Directory.CreateDirectory(chrome);
            if (!File.Exists(Path.Combine(chrome, "chrome")))
                System.Diagnostics.Process.Start("ln", "-s /usr/bin/chromium " + Path.Combine(chrome, "chrome")).WaitForExit();

            string pdf = Path.Combine(AppConfig.DataRoot, Unique("result") + ".pdf");
            Assert.True(Svg.Elements.PdfExportJob.IsBrowserInstalled());
            Assert.True(Task.Run(() => Svg.Elements.PdfExportJob.ExportPdfAsync("<html><body><h1>Ada: 40/50</h1></body></html>", pdf)).Result);
            Assert.StartsWith("%PDF", File.ReadAllText(pdf).Substring(0, 8));
        }

        // A result grid is printed (here to a file, through this machine's CUPS printer).
        [Fact]
        public void AResultGridIsPrintedToAFile()
        {
            string target = Path.Combine(AppConfig.DataRoot, Unique("print"), "results");
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            using (var grid = new DataGridView())
            using (var host = new Form())
            {
                host.Controls.Add(grid);
                grid.Columns.Add("Name", "Name");
                grid.Columns.Add("Score", "Score");
                grid.Rows.Add("Ada", "40");
                // Mono's print dialog, then its save dialog for the file.
                Answering(() => ExcelExporter.PrintGrid(grid, "Results"), Steps(Press("OK", "Print to fil&e"), FileAnswer(target)), () => File.Exists(target));
            }
            string printed = File.ReadAllText(target);
            Assert.StartsWith("%!PS", printed);
            Assert.Contains("%%Pages: 1", printed);
        }

        // The Tests page's settings tab shows every field and Save, refuses an obtainable mark out
        // of its range and saves one in range to the settings the devices are given. (Reading them
        // back rests on hidden texts: the separators ServerSettings strips from each stored key.)
        [Fact]
        public void TheTestSettingsTabSavesAMarkInRange()
        {
            string key = new ServerSettings(false) { TestObtainableMark = 4242 }.ToArray().Single(kv => Equals(kv.Value, 4242)).Key;
            Func<string> stored = () => SettingsCache.CachedSettings.Where(s => s.Key == key).Select(s => s.Value).SingleOrDefault();
            Control tab = new App.Views.TestsTab().CreateItemControl(2);
            // Sized, then put in the shown window, as the navigator does.
            tab.Size = new Size(800, 600);
            using (var host = new Form { ClientSize = tab.Size })
            {
                host.Show();
                host.Controls.Add(tab);
                Application.DoEvents();
                // Every field and Save lie within the page's panel, and the page scrolls to them.
                Control fields = tab.Controls[0];
                Assert.All(fields.Controls.Cast<Control>(), c => Assert.True(fields.ClientRectangle.Contains(c.Bounds)));
                Assert.True(((ScrollableControl)tab).VerticalScroll.Visible);
                var mark = fields.Controls.OfType<Svg.Elements.TextInputPanel>().First();
                var save = fields.Controls.OfType<NiceViews.RoundButton>().Single();
                mark.Input.Text = "20000";
                save.PerformClick();
                Assert.True(mark.HasError());
                mark.Input.Text = "80";
                save.PerformClick();
                for (int i = 0; i < 100 && stored() != "80"; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
            }
            Assert.Equal("80", stored());
        }
    
        // Licences come from the online service, which refuses them here: the scorecards and
        // lectures sent for licensing stay unlicensed.
        [Fact]
        public void RefusedLicenceRequestsLeaveScorecardsAndLecturesUnlicensed()
        {
            var card = new ScorecardTable { Code = Unique("SC"), Regno = "R1", BatchNo = "B1", ContentCode = "MATH", Subject = "Algebra", Status = "" };
            var lecture = new LectureTable { Code = Unique("LC"), Regno = "R1", ContentCode = "bio", Subject = "Cells" };
            Assert.True(ScorecardService2.InsertScorecard(card).IsSuccess());
            Assert.True(Await(cb => LectureRepository.ProcessCandidates(new List<LectureTable> { lecture }, cb)).IsSuccess());

            Assert.False(Await(cb => ScorecardService.GetInstance().UploadScorecards(new List<ScorecardTable> { card }, "B1", cb)).IsSuccess());
            Assert.False(Await(cb => new LectureImporter().SaveToServer(new List<LectureTable> { lecture }, "JSS1", cb)).IsSuccess());
            Assert.True(string.IsNullOrEmpty(ScorecardService2.FindByCode(card.Code).License));
            Assert.False(LectureRepository.IsLicenseValid(LectureRepository.FindLectureByCode(lecture.Code)));
        }
    
        // The Tests page's editor deletes the chosen tests that have not been taken; a submitted
        // one stays.
        [Fact]
        public void TheTestEditorDeletesOnlyTestsNotTaken()
        {
            var tests = new List<TestTable>
            {
                new TestTable { Code = Unique("T"), Regno = "R1", BatchNo = "B1", ContentCode = "c1", Status = TestTable.PENDING_STATUS },
                new TestTable { Code = Unique("T"), Regno = "R2", BatchNo = "B1", ContentCode = "c1", Status = TestTable.SUBMITTED_STATUS },
            };
            Assert.True(Await(cb => TestTableRepository.AddTests(tests, cb)).IsSuccess());
            bool refreshed = false;

            using (var page = new Form())
                Answering(() => new Svg.Elements.TestScheduleEditor(page, () => refreshed = true).ConfirmDelete(tests), Press(StringTable.GetString1840()));
            for (int i = 0; i < 100 && !refreshed; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            Assert.Null(TestTableRepository.FindTestByCode(tests[0].Code));
            Assert.NotNull(TestTableRepository.FindTestByCode(tests[1].Code));
        }
    
        // A candidate's photo is saved under the regno's file name; handed out shrunk, a photo
        // over 256 pixels is scaled down on disk, keeping its shape.
        [Fact]
        public void ACandidatesPhotoIsSavedAndShrunkWhenHandedOut()
        {
            var repository = ServiceLocator.GetSyncService();
            Directory.CreateDirectory(repository.GetPhotoFolder());
            var candidate = new CandidateTable { Regno = Unique("P") };
            using (var photo = new Bitmap(600, 300))
            using (var stream = new MemoryStream())
            {
                photo.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                repository.SavePhotoFromStream(candidate, stream);
            }
            Assert.Equal(repository.GetPhotoFileName(candidate.Regno), candidate.Photo);

            string sent = repository.GetPhotoBase64(candidate, false, true);
            using (var image = Image.FromStream(new MemoryStream(Convert.FromBase64String(sent))))
                Assert.Equal(new Size(256, 128), image.Size);
            using (var stored = Image.FromFile(repository.GetPhotoPath(candidate)))
                Assert.Equal(new Size(256, 128), stored.Size);
        }
    
        // The scorecard results are sorted by score, highest first, and exported with each
        // candidate's name and score read from the encrypted result the device sent.
        [Fact]
        public void ScorecardResultsAreSortedByScoreAndExported()
        {
            Func<string, double, ScorecardTable> card = (regno, score) =>
            {
                string code = Unique("SCORECARD");
                string result = Newtonsoft.Json.JsonConvert.SerializeObject(new Dictionary<string, object>
                {
                    [StringTable.TitleKey()] = "Maths", [StringTable.NameKey()] = "Term 1", [StringTable.TagKey()] = "",
                    [StringTable.SummaryOwnerKey()] = "Algebra", [StringTable.SummaryTimestampKey()] = 0, [StringTable.ValueKey()] = 50,
                    [StringTable.SummaryScoreKey()] = score, [StringTable.ItemCountKey()] = 20, [StringTable.GroupsKey()] = new Dictionary<string, object>(),
                });
                return new ScorecardTable { Code = code, Regno = regno, BatchNo = "B1", Status = TestTable.SUBMITTED_STATUS, Result = CryptoHelper.EncryptAes(result, SubmissionStore.DeriveKey(code)) };
            };
            string a = Unique("SA"), b = Unique("SB");
            Assert.True(App.Services.CandidateRepository.AddCandidates(new List<CandidateTable> { new CandidateTable { Regno = a, Name = "Ada" }, new CandidateTable { Regno = b, Name = "Bo" } }).IsSuccess());
            var cards = new List<ScorecardTable> { card(a, 31.5), card(b, 44) };

            var service = ScorecardService.GetInstance();
            List<ScorecardTable> sorted = service.SortScorecards(cards, StringTable.GetObliviousOrder());
            Assert.Equal(new[] { b, a }, sorted.Select(c => c.Regno));
            List<Dictionary<string, object>> rows = service.BuildExportRows(sorted);
            Assert.Equal(new object[] { "Bo", "Ada" }, rows.Select(r => r[StringTable.GetString336()]));
            Assert.Equal(new object[] { 44, 31 }, rows.Select(r => r[StringTable.GetObservableScore()]));
            string book = Path.Combine(AppConfig.DataRoot, Unique("scores") + ".xlsx");
            Assert.True(ExcelExporter.SaveRecords(book, rows, "Sheet1"));
            Assert.Equal(2, MiniExcelLibs.MiniExcel.Query(book, true).Count());
        }
    }
}
