using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Newtonsoft.Json;
using Support;

namespace Charting
{
    /// <summary>
    /// The protected part of a subject: its study folders. Each folder is one file in the
    /// subject's directory with the protected-file extension (the one ContentStore keeps out of
    /// the device archive), named after the folder and holding its data as JSON encrypted with
    /// the subject's vault key (CryptoHelper.EncryptAes text), read by TestFolder.LoadFromData.
    /// </summary>
    class SecureVault
    {
        private string path;
        private string key;

        public List<TestFolder> Folders = new List<TestFolder>();

        /// <summary>
        /// A file that fails to decrypt or load is skipped.
        /// </summary>
        public SecureVault(string path, string key)
        {
            this.path = path;
            this.key = key;
            foreach (string file in Directory.GetFiles(path, "*" + StringTable.osg()).OrderBy(f => f))
            {
                string json = Alerts.CryptoHelper.DecryptAes(File.ReadAllText(file), key);
                if (json == null) continue;
                string name = Path.GetFileName(file);
                TestFolder folder = new TestFolder(name.Substring(0, name.Length - StringTable.osg().Length), this);
                if (folder.LoadFromData(JsonConvert.DeserializeObject<Dictionary<string, object>>(json)))
                    Folders.Add(folder);
            }
        }

        /// <summary>
        /// The directory the folders' files live in; each folder keeps its items and attachments
        /// in its own directory under it.
        /// </summary>
        public string GetPath()
        {
            return path;
        }

        /// <summary>
        /// Takes the folder out of the vault and removes its file.
        /// </summary>
        public void DeleteFolder(TestFolder folder)
        {
            RemoveFolder(folder);
            string file = Path.Combine(path, folder.Name + StringTable.osg());
            if (File.Exists(file)) File.Delete(file);
        }

        /// <summary>
        /// Takes the folder out of the vault only; its file stays.
        /// </summary>
        public void RemoveFolder(TestFolder folder)
        {
            Folders.Remove(folder);
        }

        /// <summary>
        /// Case-insensitive match on the folder name; null when none matches.
        /// </summary>
        public TestFolder FindFolder(string name)
        {
            return Folders.FirstOrDefault(f => f.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        public List<string> GetFolderNames()
        {
            return Folders.Select(f => f.Name).ToList();
        }
    }
}
