using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using App.Services;
using System.Linq;
using Alerts;
using Charting;
using Newtonsoft.Json;
using Support;
using Xunit;

namespace TestCentre.Tests
{
    /// <summary>
    /// The Content page's model: a subject of an installed package, written here the way the
    /// package's writer does (settings DES-encrypted with the key derived from the catalogue
    /// entry, question sets as XML, parts AES-encrypted with the vault key); every key and file
    /// name comes from the same StringTable getters the reader uses.
    /// </summary>
    public class ContentTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "tc-content-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        private const string EntryValue = "subject-one";

        public void Dispose()
        {
            if (Directory.Exists(root)) Directory.Delete(root, true);
        }

        /// <summary>Writes one subject folder under root and returns its catalogue entry.</summary>
        internal static string WriteSubject(string root, bool withParts)
        {
            string folder = "s1";
            string subjectPath = Path.Combine(root, folder);
            Directory.CreateDirectory(subjectPath);
            string sep = StringTable.GetString33()[0].ToString();
            Func<string, string, string> el = (n, v) => "<" + n + ">" + v + "</" + n + ">";
            string question = string.Concat(
                el(StringTable.nur(), "Q-ALG"), el(StringTable.oio(), "alg1" + sep + "alg2"), el(StringTable.oip(), "10" + sep + "20"),
                el(StringTable.oiq(), "true"), el(StringTable.oir(), "alg"),
                "<" + StringTable.ois() + " " + StringTable.oit() + "=\"1\" " + StringTable.oiu() + "=\"0\"/>",
                el(StringTable.nty(), ""), el(StringTable.ohi(), "Algebra"), el(StringTable.oiv(), ""));
            string objective = "<set>" + el(StringTable.GetString1229(), "1") + el(StringTable.GetString1230(), "Objective")
                + el(StringTable.GetString1231(), "obj") + el(StringTable.GetString989(), "1")
                + el(StringTable.GetString1157(), question) + "</set>";

            var settings = new Dictionary<string, string>();
            foreach (Func<string> key in new Func<string>[] { StringTable.ohe, StringTable.ohf, StringTable.ohg, StringTable.ohh, StringTable.ohi, StringTable.ohq, StringTable.ohr, StringTable.ohu })
                settings[key()] = "x";
            settings[StringTable.ohd()] = "Mathematics";
            settings[StringTable.ohj()] = "2";
            settings[StringTable.ohk()] = "2";
            settings[StringTable.ohl()] = "0";
            foreach (Func<string> key in new Func<string>[] { StringTable.ohm, StringTable.ohn, StringTable.oho, StringTable.ohp, StringTable.ohs, StringTable.oht })
                settings[key()] = "false";
            settings[StringTable.ohy()] = objective;
            settings[StringTable.ohz()] = " ";
            if (withParts) settings[StringTable.oia()] = "";

            string plain = Path.Combine(root, "plain");
            File.WriteAllText(plain, JsonConvert.SerializeObject(settings));
            string key8 = CryptoHelper.HashInterleaved(EntryValue).Substring(0, Subject.KeyLength);
            // Its result is false even when the file is written: it flushes the target after the
            // cipher stream has closed it.
            CryptoHelper.EncryptFile(plain, Path.Combine(subjectPath, StringTable.ohb()), key8);

            if (withParts)
            {
                string vaultKey = CryptoHelper.Sha1Hex(EntryValue + EntryValue.ToUpper()).Substring(0, 32);
                var part = new Dictionary<string, object> { [StringTable.osa()] = 0, [StringTable.osl()] = "", [StringTable.ohi()] = "", [StringTable.ojn()] = "Week 1" };
                File.WriteAllText(Path.Combine(subjectPath, "Week1" + StringTable.osg()), CryptoHelper.EncryptAes(JsonConvert.SerializeObject(part), vaultKey));
            }
            return JsonConvert.SerializeObject(new Dictionary<string, string> { [StringTable.nxk()] = folder, [StringTable.ohc()] = EntryValue });
        }

        [Fact]
        public void InstalledSubjectListsItsQuestionSetsAndFiles()
        {
            var subject = new Subject(WriteSubject(root, false), root);

            Assert.Equal("Mathematics", subject.Name);
            Assert.True(subject.HasObjective());
            Assert.False(subject.HasTheory());
            Assert.Equal(new[] { "Q-ALG" }, subject.ObjectiveSet.QuestionCodes);
            // The page's details list: the files of the chosen question set, the current one first picked.
            QuestionSet set = subject.ObjectiveSet.FindQuestion("q-alg ");
            Assert.Equal(new[] { "alg1", "alg2" }, set.FileIds);
            Assert.Equal("alg2", set.CurrentId);
            Assert.Null(subject.ProtectedStore);
        }

        [Fact]
        public void SubjectWithPartsReadsItsFoldersFromTheVault()
        {
            var subject = new Subject(WriteSubject(root, true), root);

            Assert.Equal(new[] { "Week1" }, subject.ProtectedStore.GetFolderNames());
            TestFolder folder = subject.ProtectedStore.FindFolder("WEEK1");
            Assert.Equal("Week 1", folder.DisplayName);
        }

        [Fact]
        public void AFoldersItemsKeepTheirTagsAndDoneState()
        {
            Directory.CreateDirectory(root);
            string key = CryptoHelper.Sha1Hex("k").Substring(0, 32);
            Func<string, string, bool, string[], Dictionary<string, object>> item = (id, title, done, tags) => new Dictionary<string, object>
            {
                [StringTable.nur()] = id, [StringTable.ons()] = title, [StringTable.osh()] = id, ["completed"] = done, ["tags"] = tags,
            };
            var part = new Dictionary<string, object>
            {
                [StringTable.osa()] = 2, [StringTable.osl()] = "", [StringTable.ohi()] = "", [StringTable.ojn()] = "Week 1",
                [StringTable.osb()] = new[] { item("m1", "Cells", true, new[] { "bio", "intro" }), item("m2", "Genes", false, new[] { "bio" }) },
            };
            File.WriteAllText(Path.Combine(root, "Week1" + StringTable.osg()), CryptoHelper.EncryptAes(JsonConvert.SerializeObject(part), key));

            TestFolder folder = new SecureVault(root, key).FindFolder("Week1");
            Assert.Equal(new[] { "Cells", "Genes" }, folder.ItemNames());
            Assert.Equal(new[] { "bio", "intro" }, folder.GetAllTags());
            Assert.Single(folder.FindByTag("intro"));
            Assert.Equal(1, folder.CompletedCount());
            folder.ResetMatchingItems("cel");
            Assert.Equal(2, folder.PendingCount());
            Assert.Equal("m2", folder.FindItem("GENES").ID());
        }

        [Fact]
        public void PackageIsAllowedOnlyForListedCentres()
        {
            // A catalogue that fails to load keeps an empty allow-list, which lets every centre in.
            var catalog = new SubjectCatalog(root, "NONE");
            Assert.False(catalog.IsLoaded());
            Assert.True(catalog.IsAllowed("ANY"));
            catalog.AllowedTopics = "AB12,CD34";
            Assert.True(catalog.IsAllowed("cd34"));
            Assert.False(catalog.IsAllowed("EF56"));
        }

        [Fact]
        public void PackageThatDoesNotLoadUnderItsCodeIsRefusedAndRemoveDeletesContent()
        {
            Directory.CreateDirectory(Path.Combine(root, StringTable.ozs(), "OLD"));
            var store = new ContentStore(root);
            string package = Path.Combine(root, "pkg"), zip = package + StringTable.orq();
            Directory.CreateDirectory(Path.Combine(package, StringTable.oie()));
            File.WriteAllText(Path.Combine(package, StringTable.oie(), StringTable.oif()), "not a catalogue");
            ZipFile.CreateFromDirectory(package, zip);

            store.ImportContent(zip, "MATH");
            Assert.False(store.ContainsEntry("MATH"));
            Assert.False(Directory.Exists(store.GetContentPath("MATH")));

            store.RemoveContent("OLD");
            Assert.False(Directory.Exists(store.GetContentPath("OLD")));
        }
    
        // A finished session, stored and read back as a device's saved progress is, stays submitted
        // with its answers and pass mark.
        [Fact]
        public void ACompletedSessionReadsBackAsSubmitted()
        {
            Func<Dictionary<string, object>, Dictionary<string, object>> stored = d => JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(d));
            var question = new Dictionary<string, object>
            {
                [StringTable.okd()] = "1 + 1", [StringTable.oko()] = new List<string> { "1", "2" }, [StringTable.okf()] = "", [StringTable.okh()] = "", [StringTable.oke()] = "2",
                [StringTable.nty()] = "Q1", [StringTable.oks()] = true, [StringTable.okt()] = 0, [StringTable.oku()] = "2", [StringTable.okv()] = 1, [StringTable.okw()] = 1,
                [StringTable.okx()] = 0, [StringTable.oky()] = "", [StringTable.okz()] = 0, [StringTable.ola()] = "",
            };
            var section = new Quiz(stored(new Dictionary<string, object> { [StringTable.GetString659()] = "Maths", [StringTable.GetString640()] = "maths", [StringTable.GetString1237()] = 0, [StringTable.GetString1076()] = true, [StringTable.GetString1238()] = new List<Dictionary<string, object>> { question } }));
            var session = new ExamSession(new List<Quiz> { section }, 10) { PassPercent = 50 };
            Assert.True(session.TryComplete(stored(session.ToDictionary())));
            var restored = new ExamSession(stored(session.ToDictionary()));
            Assert.True(restored.Submitted);
            Assert.Equal(50, restored.PassPercent);
        }

        // A web address of a content package is taken for download; a folder is no address.
        [Fact]
        public void APackagesWebAddressIsTakenForDownload()
        {
            Assert.True(new UrlDownloader("http://example.com/pack." + StringTable.orq(), null).IsPackageUrl());
            Assert.False(Common.IsUrl("/root/content"));
        }
    }
}
