/*
 * Stores CacheEntry objects as one encrypted text file per key in a directory, named from the
 * lowercased key. GetEntry always returns an entry, even when nothing is stored, so callers check
 * HasValue rather than null. GetEntry and Save report failure through an empty entry or a false
 * result, not an exception.
 */
using Support;
using System.Collections.Generic;
using System.IO;

namespace Charting
{
    class FileCache
    {
        private const string FileExtension = ".txt";
        protected string CacheDirectory = StringTable.GetString11();
        public FileCache(string directory)
        {
            CacheDirectory = directory;
        }

        /// <summary>
        /// Virtual so a subclass can move the cache, since GetFilePath and Clear both go through
        /// it.
        /// </summary>
        public virtual string GetDirectory()
        {
            return CacheDirectory;
        }

        /// <summary>
        /// A missing or unreadable file gives a new entry with only the key set, whose HasValue is
        /// false.
        /// </summary>
        public virtual CacheEntry GetEntry(string key)
        {
            var entry = new CacheEntry(key);
            string path = GetFilePath(key);
            if (!File.Exists(path))
            {
                return entry;
            }
            try
            {
                entry.Deserialize(File.ReadAllText(path));
            }
            catch { }
            return entry;
        }

        public List<CacheEntry> GetEntries(List<string> keys)
        {
            var entries = new List<CacheEntry>();
            foreach (string key in keys)
            {
                entries.Add(GetEntry(key));
            }
            return entries;
        }

        public bool Exists(string key)
        {
            return File.Exists(GetFilePath(key));
        }

        public string GetFilePath(string key)
        {
            // Lowercasing means keys that differ only in case share one file.
            return Path.Combine(GetDirectory(), key.ToLower() + StringTable.GetCacheFileExtension());
        }

        /// <summary>
        /// Deletes only files directly in the directory, not subdirectories, and returns false if
        /// the directory is missing.
        /// </summary>
        public bool Clear()
        {
            string directory = GetDirectory();
            if (!Directory.Exists(directory))
            {
                return false;
            }
            var files = Directory.GetFiles(directory);
            foreach (var file in files)
            {
                File.Delete(file);
            }
            return true;
        }

        public bool Remove(string key)
        {
            string path = GetFilePath(key);
            if (File.Exists(path))
            {
                File.Delete(path);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Always returns true; keys with no file are skipped.
        /// </summary>
        public bool RemoveAll(List<string> keys)
        {
            foreach (var key in keys)
            {
                Remove(key);
            }
            return true;
        }

        /// <summary>
        /// Returns false if serializing or writing fails, including when the directory does not
        /// exist.
        /// </summary>
        public bool Save(CacheEntry entry)
        {
            try
            {
                string key = entry.Key();
                string data = entry.Serialize();
                File.WriteAllText(GetFilePath(key), data);
                return true;
            }
            catch { }
            return false;
        }
    }
}
