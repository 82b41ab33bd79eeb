/*
 * Keeps an in-memory index of content packages, each stored as a subfolder of a content directory
 * under the root path, and adds or deletes those folders on disk. Reload rebuilds the index from
 * the folders and keeps only catalogs allowed for this centre; ImportContent and RemoveContent
 * call it after changing the disk so the index follows it. The link, parts and archive methods all
 * read that index. CheckDevice instead works against the database through TestCentreContext.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;

using Newtonsoft.Json;
using System.IO.Compression;
using RestSharp;

namespace App.Services
{
    class ContentStore
    {
        private const string ContentFolder = "Files\\Content";
        public string RootPath() { return rootPath; }
        public string ContentPath() { return contentPath; }
        public Dictionary<string, Charting.Subject> Entries() { return entries; }
        public bool HasEntries() { return entries.Count > 0; }

        private string rootPath = Support.StringTable.GetString11();
        private string contentPath = Support.StringTable.GetString11();
        /// <summary>
        /// Maps each content folder name to the first subject of its catalog. Only Reload fills it,
        /// and it clears it first.
        /// </summary>
        private Dictionary<string, Charting.Subject> entries;

        /// <summary>
        /// The content folder is root combined with StringTable.ozs(). It must already exist:
        /// Reload runs at once, and Directory.EnumerateDirectories throws
        /// DirectoryNotFoundException for a missing folder.
        /// </summary>
        public ContentStore(string root)
        {
            rootPath = root;
            contentPath = Path.Combine(root, Support.StringTable.ozs());
            this.entries = new Dictionary<string, Charting.Subject>();
            this.Reload();
        }

        // Parses the contents folder and gets all content which is allowed for this centre
        public void Reload()
        {
            // The folder list is read before Clear, so if enumeration throws, the previous index
            // is left as it was.
            var dirs = Directory.EnumerateDirectories(this.contentPath).ToList();
            entries.Clear();
            TestCentre.ServerSettings tc = TestCentre.ServerSettings.GetInstance();

            if (dirs.Count == 0) return;

            foreach (var dir in dirs)
            {
                // An exception while loading one folder skips only that folder. The folder is then
                // absent from the index, which is how ImportContent rejects a package.
                try
                {
                    var name = Path.GetFileNameWithoutExtension(dir);
                    Charting.SubjectCatalog catalog = new Charting.SubjectCatalog(this.contentPath, name, false);

                    // A catalog is kept when it allows either this centre's id or the server code;
                    // otherwise its folder stays on disk but is not indexed.
                    if (!(catalog.IsAllowed(tc.GetCentreId()) || catalog.IsAllowed(tc.ServerCode)))
                        continue;

                    this.entries[name] = catalog.GetFirstSubject();
                }
                catch { }
            }
        }

        /// <summary>
        /// Deletes any existing folder for the code, extracts the zip into a fresh one and reloads.
        /// If the code is then missing from the index, the new folder is deleted too, so the old
        /// package is gone either way. Callers learn the outcome only through ContainsEntry.
        /// </summary>
        public void ImportContent(string zipPath, string contentCode)
        {
            String folder = Path.Combine(this.contentPath, contentCode);

            if (Directory.Exists(folder))
                Directory.Delete(folder, true);

            Directory.CreateDirectory(folder);
            ZipFile.ExtractToDirectory(zipPath, folder);
            this.Reload();

            if (!entries.ContainsKey(contentCode))
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        public string GetContentPath(string code)
        {
            string dir = Path.Combine(this.contentPath, code);
            return dir;
        }

        public void RemoveContent(string code) // Removes content from local cache
        {
            var folder = Path.Combine(this.contentPath, code);

            if (Directory.Exists(folder))
                Directory.Delete(folder, true);

            // Reloading after the delete makes ContainsEntry and the link methods stop reporting
            // the removed code.
            this.Reload();
        }

        // returns a dictionary of link name => subject set
        public Dictionary<string, Charting.Subject2> GetAllLinks()
        {
            // Each entry gives up to two keys: its name plus StringTable.ozt() for the objective
            // set, and its name plus StringTable.ozu() for the theory set. An entry with both
            // yields two links; one with neither yields none.
            Dictionary<string, Charting.Subject2> lst = new Dictionary<string, Charting.Subject2>();

            foreach (var p in this.entries.Keys)
            {
                Charting.Subject ld = entries[p];

                if (ld.HasObjective())
                    lst[p + Support.StringTable.ozt()] = ld.ObjectiveSet;

                if (ld.HasTheory())
                    lst[p + Support.StringTable.ozu()] = ld.TheorySet;
            }

            return lst;
        }

        public Dictionary<string, Charting.Subject2> GetPrimaryLinks()
        {
            Dictionary<string, Charting.Subject2> lst = new Dictionary<string, Charting.Subject2>();

            foreach (var p in this.entries.Keys)
            {
                Charting.Subject ld = entries[p];

                if (ld.HasObjective())
                    lst[p + Support.StringTable.ozt()] = ld.ObjectiveSet;
            }

            return lst;
        }

        public Dictionary<string, Charting.Subject2> GetSecondaryLinks()
        {
            Dictionary<string, Charting.Subject2> lst = new Dictionary<string, Charting.Subject2>();
            
            foreach (var p in this.entries.Keys)
            {
                Charting.Subject ld = entries[p];

                if (ld.HasTheory())
                    lst[p + Support.StringTable.ozu()] = ld.TheorySet;
            }

            return lst;
        }

        public Charting.Subject2 FindLink(string name)
        {
            Dictionary<string, Charting.Subject2> links = this.GetAllLinks();

            if (links.Count == 0) return null;
            // A name without StringTable.GetString8() is treated as a bare entry name and gets the
            // ozt() suffix, so it resolves to that entry's objective set. An unmatched name
            // returns null rather than throwing.
            if (!name.Contains(Support.StringTable.GetString8()))
                name += Support.StringTable.ozt();

            if (!links.ContainsKey(name)) return null;
            return links[name];
        }

        public bool ContainsEntry(string code)
        {
            return this.entries.ContainsKey(code);
        }

        /// <summary>
        /// Whether a device with this code is registered. When it is, the payload is the device with
        /// the commands that the Devices page queued for it (DeviceManager) and that have not
        /// expired, under RequestKeys.Command: each is handed on once.
        /// </summary>
        public OperationResult CheckDevice(string code)
        {
            var device = DeviceRepository.FindDeviceByCode(code);
            if (device == null) return new OperationResult(false, Support.StringTable.GetDeviceResultMessage(), null);
            Dictionary<string, object> status = device.ToArray();
            using (TestCentreContext db = new TestCentreContext())
            {
                // Expiry is compared with an integer timestamp. With now at 1000 and commands
                // expiring at 999, 1000 and 1001, only the last one's task name is returned, yet
                // RemoveRange deletes all three rows.
                int now = (int)TimeConverter.PhpNowTimestamp();
                List<TestCentre.CommandTable> queued = db.CommandTable.Where(c => c.DeviceId == device.Id).ToList();
                status[RequestKeys.Command] = queued.Where(c => c.ExpiryDate > now).Select(c => c.TaskName).ToList();
                db.CommandTable.RemoveRange(queued);
                db.SaveChanges();
            }
            return new OperationResult(true, Support.StringTable.GetString53(), status);
        }

        public Dictionary<string, Charting.Subject> GetEntriesWithParts()
        {
            Dictionary<string, Charting.Subject> lst = new Dictionary<string, Charting.Subject>();

            foreach (string prop in entries.Keys)
            {
                var ld = entries[prop];
                if (ld.ProtectedStore != null && ld.ProtectedStore.Folders.Count != 0)
                    lst[prop] = ld;
            }

            return lst;
        }

        public bool HasParts()
        {
            return (this.GetEntriesWithParts().Count > 0);
        }

        /// <summary>
        /// An unknown code fails without touching the disk. An archive already in the content
        /// folder is reused as is, because ZipFile.Open in Create mode uses FileMode.CreateNew and
        /// would throw on an existing file. Both branches return the same four values.
        /// </summary>
        public OperationResult BuildArchive(string code)
        {
            if (!this.Entries().ContainsKey(code)) return new OperationResult(false, Support.StringTable.ozv(), null);
            var cd = this.Entries()[code];
            String folder = this.GetContentPath(code);
            String fileName = code.ToLower() + Support.StringTable.orq();
            String archivePath = Path.Combine(folder, fileName);

            Dictionary<string, Object> info = new Dictionary<string, object>();
            long size = 0;

            if (File.Exists(archivePath))
            {
                size = new FileInfo(archivePath).Length;
                info[Support.StringTable.ozw()] = (code + Support.StringTable.GetString17() + fileName);
                info[Support.StringTable.ozx()] = (archivePath);
                info[Support.StringTable.ozy()] = (size);
                // The ozz() value is a SHA-1 hex digest of the size written as decimal text, not
                // of the file bytes: a 2048-byte archive hashes the string "2048".
                info[Support.StringTable.ozz()] = Alerts.CryptoHelper.Sha1Hex(size.ToString());
                return new OperationResult(true, Support.StringTable.paa(), info);
            }

            var skippedExtension = Support.StringTable.osg();
            // Each file path has every GetString18() replaced with GetString17(), and the folder
            // is normalised the same way here. That lets the loop's Replace swap the folder prefix
            // for GetString11(). The resulting name still includes the oie() subfolder, and its
            // first character is cut when it starts with GetString17().
            var normalizedFolder = folder.Replace(Support.StringTable.GetString18(), Support.StringTable.GetString17());
            using (ZipArchive file = ZipFile.Open(archivePath, ZipArchiveMode.Create))
            {
                // Files come recursively from the oie() subfolder only, matching the pab()
                // pattern. Any file with the osg() extension is left out of this archive.
                foreach (var path in Directory.GetFiles(Path.Combine(folder, Support.StringTable.oie()), Support.StringTable.pab(), SearchOption.AllDirectories))
                {
                    var extension = Path.GetExtension(path);

                    if (extension == skippedExtension) continue;
                    var entryName = path.Replace(Support.StringTable.GetString18(), Support.StringTable.GetString17()).Replace(normalizedFolder, Support.StringTable.GetString11());
                    if (entryName.StartsWith(Support.StringTable.GetString17()))
                        entryName = entryName.Substring(1);
                    file.CreateEntryFromFile(path, entryName);
                }
            }

            size = new FileInfo(archivePath).Length;
            info[Support.StringTable.ozw()] = (code + Support.StringTable.GetString17() + fileName);
            info[Support.StringTable.ozx()] = (archivePath);
            info[Support.StringTable.ozy()] = (size);
            info[Support.StringTable.ozz()] = Alerts.CryptoHelper.Sha1Hex(size.ToString());
            return new OperationResult(true, Support.StringTable.paa(), info);
        }

        /// <summary>
        /// Writes a zip at targetPath that must not already exist. The zip holds the AES-encrypted
        /// JSON of data under the entry name pad(), followed by the package files. The code must be
        /// in the index with its ProtectedStore set, or the lookups below throw before the zip is
        /// opened.
        /// </summary>
        public void ExportContent(string code, string targetPath, List<string> selection, Dictionary<string, Object> data)
        {
            var tc = TestCentre.ServerSettings.GetInstance();

            // The payload is staged in a uniquely named temp file because CreateEntryFromFile
            // reads from disk. It is deleted once the zip is closed.
            string teStat = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + Support.StringTable.pac());
            var serializedData = JsonConvert.SerializeObject(data);
            serializedData = Alerts.CryptoHelper.EncryptAes(serializedData, tc.GetExportContentCipherKey());
            File.WriteAllText(teStat, serializedData);

            Charting.Subject cd = this.Entries()[code];
            string folder = this.GetContentPath(code);
            string archivePath = targetPath;
            List<string> itemFiles = new List<string>();

            // Item files of the protected folders are gathered first so the extension filter below
            // can let them through.
            foreach (Charting.TestFolder testFolder in cd.ProtectedStore.Folders)
    	        itemFiles.AddRange(testFolder.GetItemFiles());
            
            var skippedExtension = Support.StringTable.osg();
            var normalizedFolder = folder.Replace(Support.StringTable.GetString18(), Support.StringTable.GetString17());

            using (ZipArchive file = ZipFile.Open(archivePath, ZipArchiveMode.Create))
            {
                file.CreateEntryFromFile(
                    teStat,
                    Support.StringTable.pad()
                );

                foreach (var path in Directory.GetFiles(Path.Combine(folder, Support.StringTable.oie()), Support.StringTable.pab(), SearchOption.AllDirectories))
                {
                    var extension = Path.GetExtension(path);

                    // Unlike BuildArchive, an osg() file is kept when it is one of those item
                    // files. The match is an exact string comparison, so GetItemFiles must return
                    // paths in the same form Directory.GetFiles builds.
                    if (extension == skippedExtension && !itemFiles.Contains(path)) continue;
                    var entryName = path.Replace(Support.StringTable.GetString18(), Support.StringTable.GetString17()).Replace(normalizedFolder, Support.StringTable.GetString11());

                    if (entryName.StartsWith(Support.StringTable.GetString17()))
                        entryName = entryName.Substring(1);
                    file.CreateEntryFromFile(path, entryName);
                }
            }

            File.Delete(teStat);
        }
    }
}
