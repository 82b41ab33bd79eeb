/*
 * Models a named folder of lecture items that belongs to a parent library. It keeps an ordered
 * item list, a current-item index and text metadata. It maps the folder to a directory under the
 * library path, with subdirectories for items and attachments and a path for an image file.
 * ReorderItems and MoveItemTo look up the previously current item again after changing the order,
 * so the selection follows the item rather than its position. LoadFromData adds items and metadata
 * from a parsed key-value map, and Delete and Detach pass removal on to the library.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;

using ZenteVia;
using Support;
using Alerts;

namespace Charting
{
    class TestFolder
    {
        public const string IconFileName = "icon.png";
        public const string ImageExtension = ".png";
        private string name = StringTable.GetString11();
        private string category = StringTable.GetString56();
        private string displayName = StringTable.GetString11();
        public List<LectureMaterial> items = new List<LectureMaterial>();
        private SecureVault library;
        private string summary = StringTable.GetString11();
        /// <summary>
        /// Index into items. After a clamp it is -1 for an empty list and otherwise a valid
        /// position.
        /// </summary>
        private int currentIndex;

        #region Properties
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        public string Category
        {
            get { return this.category; }
            set { this.category = value; }
        }
        public string DisplayName
        {
            get
            {
                // An empty display name falls back to Name and is stored, so later reads keep
                // returning that value even if Name changes.
                if (string.IsNullOrEmpty(this.displayName)) { this.displayName = this.Name; }
                return this.displayName;
            }
            set { this.displayName = value; }
        }
        public SecureVault Library { get { return this.library; } }
        public string Summary { get { return this.summary; } set { this.summary = value; } }
        public int ItemCount { get { return this.items.Count; } }
        public int CurrentIndex
        {
            get
            {
                // Reading clamps first: a stored 7 with 5 items reads as 4, and an empty list
                // reads as -1.
                this.ClampCurrentIndex();
                return this.currentIndex;
            }
            set
            {
                // The setter caps only the upper end. A negative value is stored and then fixed by
                // the next read's clamp, so setting -1 on a non-empty list reads back as 0.
                if (value >= this.items.Count) { this.currentIndex = (this.items.Count - 1); }
                else { this.currentIndex = value; }
            }
        }
        #endregion

        #region Constructor
        public TestFolder(string name, SecureVault parent)
        {
            this.Name = name;
            this.library = parent;
        }
        #endregion

        #region Methods

        public LectureMaterial AddItem(string id, string title, string path)
        {
            // The new item is given this folder as its owner and is appended after the existing
            // items.
            LectureMaterial bank = new LectureMaterial(id, title, path, this);
            this.items.Add(bank);
            return bank;
        }

        public string SafeName()
        {
            // All folder paths below are built from this normalized form rather than from Name
            // itself.
            return TextHelper.NormalizeLower(this.Name);
        }

        /// <summary>
        /// Bank Directory
        /// </summary>
        public string FolderPath()
        {
            // The path is recomputed from the current Name each time, so renaming has to go
            // through Rename for the directory to follow.
            return Path.Combine(this.Library.GetPath(), this.SafeName());
        }
        public string ItemsDirectory(){
            return System.IO.Path.Combine(this.FolderPath(), StringTable.osn());
        }
        public List<string> GetItemFiles() {
            // Directory.GetFiles throws if the directory does not exist; nothing checks for that
            // here.
            return Directory.GetFiles(this.ItemsDirectory()).ToList();
        }
        public void ImportItemFiles(List<string> files) {
            string tdir = this.ItemsDirectory();
            foreach (string f in files) {
                FileInfo fi = new FileInfo(f);
                // Only the file name is kept and existing files are overwritten, so with two
                // sources that share a name, the last one copied wins.
                string fin = Path.Combine(tdir, Path.GetFileName(f));
                fi.CopyTo(fin, true);
            }
        }

        public string AttachmentsDirectory()
        {
            return Path.Combine(this.FolderPath(), StringTable.oso());
        }
        public List<string> GetAttachmentFiles()
        {
            return Directory.GetFiles(this.AttachmentsDirectory()).ToList();
        }
        public void AddAttachments(List<string> files)
        {
            string tdir = this.AttachmentsDirectory();
            foreach (string f in files) {
                FileInfo fi = new FileInfo(f);
                string fin = Path.Combine(tdir, Path.GetFileName(f));
                fi.CopyTo(fin, true);
            }
        }
        public bool TryAddAttachment(string sourcePath, string fileName)
        {
            try
            {
                // Unlike the list-based copy helpers, the caller chooses the target name here, and
                // any exception is caught and reported as false.
                string target = Path.Combine(this.AttachmentsDirectory(), fileName);
                FileInfo fi = new FileInfo(sourcePath);
                fi.CopyTo(target, true);
                return true;
            }
            catch { return false; }
        }
        public bool ContainsItem(LectureMaterial item)
        {
            return this.items.Contains(item);
        }
        public bool IsOrphaned()
        {
            // The check is by instance: the folder counts as orphaned when the library's Folders
            // collection does not contain this object.
            return !this.Library.Folders.Contains(this);
        }
        public bool TryAddItemFile(string sourcePath, string fileName)
        {
            try
            {
                string target = Path.Combine(this.ItemsDirectory(), fileName);
                FileInfo fi = new FileInfo(sourcePath);
                fi.CopyTo(target, true);
                return true;
            }
            catch { return false; }
        }
        public void ForEachItem(Action<LectureMaterial> action)
        {
            foreach (LectureMaterial item in this.items) {
                // A null action is checked for each item, so the loop still runs but does nothing.
                if (action != null) { action(item); }
            }
        }
        public void RemoveItem(LectureMaterial item)
        {
            this.items.Remove(item);
        }
        public LectureMaterial FindItem(string itemName)
        {
            foreach (LectureMaterial item in this.items) {
                // Returns the first item whose title matches, ignoring case. itemName must not be
                // null, because Equals is called on it.
                if (itemName.Equals(item.Title(), StringComparison.OrdinalIgnoreCase)) { return item; }
            }
            return null;
        }
        public List<LectureMaterial> FindItems(string query)
        {
            List<LectureMaterial> found = new List<LectureMaterial>();
            foreach (LectureMaterial item in this.items) {
                if (item.Matches(query)) { found.Add(item); }
            }
            return found;
        }
        public void Rename(string newName)
        {
            // The old path must be taken before Name changes, because FolderPath is built from
            // Name. A change of case only returns early, and no move happens if both names give
            // the same path.
            string oldPath = this.FolderPath();
            if (this.Name.Equals(newName, StringComparison.OrdinalIgnoreCase)) { return; }
            this.Name = newName;
            string newPath = this.FolderPath();
            if (!oldPath.Equals(newPath)) { Directory.Move(oldPath, newPath); }
        }
        public void ClampCurrentIndex()
        {
            // Order matters: an empty list forces -1 before the negative check could reset the
            // index to 0.
            if (this.items.Count == 0) { this.currentIndex = -1; return; }
            if (this.currentIndex < 0) { this.currentIndex = 0; return; }
            if (this.currentIndex >= this.items.Count) { this.currentIndex = this.items.Count - 1; }
        }
        public LectureMaterial CurrentItem()
        {
            int index = this.CurrentIndex;
            // Returns null when the folder has no items.
            if (index < 0) { return null; }
            return this.items[index];
        }
        public void Delete()
        {
            // Library removal comes first. The directory path still comes from the unchanged name,
            // and the directory is deleted with all its contents if it exists.
            this.Library.DeleteFolder(this);
            string dir = this.FolderPath();
            if (Directory.Exists(dir)) { Directory.Delete(dir, true); }
        }
        public void ResetMatchingItems(string query)
        {
            foreach (LectureMaterial item in this.FindItems(query)) { item.ResetCompleted(); }
        }
        public void SelectItem(LectureMaterial item)
        {
            // An item that is not in the list gives -1, which the setter stores; later reads clamp
            // it.
            this.CurrentIndex = this.items.IndexOf(item);
        }
        public Dictionary<string, LectureMaterial> ItemsByName()
        {
            int count = this.ItemCount;
            Dictionary<string, LectureMaterial> map = new Dictionary<string, LectureMaterial>();
            for (int i = 0; i < count; i++) {
                LectureMaterial item = this.items[i];
                // Duplicate titles overwrite earlier entries, so only the last item with a given
                // title can be reached by name.
                map[item.Title()] = item;
            }
            return map;
        }
        public void ReorderItems(List<string> names)
        {
            // The current item is captured before the list is cleared so its index can be found
            // again afterwards. Names that match no title are skipped, and items whose titles are
            // missing from names are dropped: [A, B, C] with names [C, A] becomes [C, A].
            LectureMaterial current = this.CurrentItem();
            Dictionary<string, LectureMaterial> map = this.ItemsByName();
            List<LectureMaterial> ordered = new List<LectureMaterial>();
            foreach (string n in names) {
                if (map.ContainsKey(n)) { ordered.Add(map[n]); }
            }
            this.items.Clear();
            this.items.AddRange(ordered);
            if (current != null) { this.currentIndex = this.items.IndexOf(current); }
        }
        public List<string> ItemNames()
        {
            List<string> names = new List<string>();
            foreach (LectureMaterial item in this.items) { names.Add(item.Title()); }
            return names;
        }
        public void MoveItem(LectureMaterial item, int offset)
        {
            int index = this.items.IndexOf(item);
            if (index < 0) { return; }
            // The offset is relative, so -1 moves an item one place up. A target outside the list
            // is ignored by MoveItemTo.
            this.MoveItemTo(item, index + offset);
        }
        public void MoveItemTo(LectureMaterial item, int index)
        {
            int count = this.ItemCount;
            if (count <= 1) { return; }
            int oldIndex = this.items.IndexOf(item);
            if (oldIndex < 0) { return; }
            // The current item is captured before removal and insertion shift positions. Moving
            // index 0 to 2 in [A, B, C] with B current gives [B, C, A] and a current index of 0.
            LectureMaterial current = this.CurrentItem();
            // A target out of range, or equal to the old index, leaves the list unchanged.
            if (index < 0 || index >= count || index == oldIndex) { return; }
            this.items.RemoveAt(oldIndex);
            this.items.Insert(index, item);
            if (current != null) { this.currentIndex = this.items.IndexOf(current); }
        }
        public void MoveItemToEnd(LectureMaterial item)
        {
            this.MoveItemTo(item, this.ItemCount - 1);
        }
        public string GetName()
        {
            return this.Name;
        }
        public string ImagePath()
        {
            // The image sits in a subdirectory of the folder directory, and its file name is the
            // normalized folder name plus a suffix string.
            return Path.Combine(this.FolderPath(), StringTable.ohw(), this.SafeName() + StringTable.GetString72());
        }
        public bool HasImage()
        {
            return File.Exists(this.ImagePath());
        }
        public Image LoadImage()
        {
            // Returns null instead of throwing when the image file does not exist.
            if (!this.HasImage()) { return null; }
            return CustomGraphics.ImageFromFile(this.ImagePath());
        }
        public int CompletedCount()
        {
            int count = 0;
            foreach (LectureMaterial item in this.items) {
                if (item.IsCompleted()) { count++; }
            }
            return count;
        }
        /// <summary>
        /// Counts the items CompletedCount leaves out, so together the two counts cover every item
        /// once.
        /// </summary>
        public int PendingCount()
        {
            int count = 0;
            foreach (LectureMaterial item in this.items) {
                if (!item.IsCompleted()) { count++; }
            }
            return count;
        }
        public bool LoadFromData(Dictionary<string, object> data)
        {
            try
            {
                // Items are read only when the count field is positive. Each entry needs id, title
                // and path keys, and new items are appended after any already present.
                if (Convert.ToInt32(data[StringTable.osa()]) > 0) {
                    foreach (Dictionary<string, object> entry in JsonListHelper.ParseList<Dictionary<string, object>>(data, StringTable.osb())) {
                        string id = entry[StringTable.nur()].ToString();
                        string title = entry[StringTable.ons()].ToString();
                        string path = entry[StringTable.osh()].ToString();
                        LectureMaterial item = new LectureMaterial(id, title, path, this);
                        item.LoadEntry(entry);
                        this.items.Add(item);
                    }
                }
                // Metadata is read after the items. A missing key or a bad value jumps to the
                // catch and returns false, but the items added so far stay in the list.
                this.Summary = data[StringTable.osl()].ToString();
                this.Category = data[StringTable.ohi()].ToString();
                this.DisplayName = data[StringTable.ojn()].ToString();
                return true;
            }
            catch { return false; }
        }
        public void Detach()
        {
            this.Library.RemoveFolder(this);
        }
        public List<string> GetAllTags()
        {
            List<string> tags = new List<string>();
            foreach (LectureMaterial item in this.items) { tags.AddRange(item.Tags); }
            // Distinct removes tags repeated across items.
            tags = tags.Distinct().ToList();
            return tags;
        }
        public List<LectureMaterial> FindByTag(string tag)
        {
            List<LectureMaterial> found = new List<LectureMaterial>();
            foreach (LectureMaterial item in this.items) {
                // A null or empty tag matches every item.
                if (string.IsNullOrEmpty(tag) || item.Tags.Contains(tag)) { found.Add(item); }
            }
            return found;
        }
        #endregion
    }
}
