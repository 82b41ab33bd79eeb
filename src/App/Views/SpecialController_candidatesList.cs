/*
 * Shows registered candidates as cards and supplies the lookup, photo, import and dialog logic
 * behind them. CandidateListPanel builds one card per candidate on request through ItemCount and
 * GetItem. Each card's menu button stores its candidate in a shared field, and the edit, schedule
 * and SMS handlers then read that field. Charting.CandidateRepository filters candidates and
 * copies photos using the shared dictionary App.Services.CandidateRepository.CandidatesByRegno,
 * and it validates spreadsheet rows before passing them to asynchronous storage. CandidateDialogs
 * builds the modal edit form and a two-step SMS flow: choose a template with a live preview, then
 * confirm a route and key before posting every message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TestCentre;
using Alerts;
using App.Services;

namespace App.Views {
    /// <summary>
    /// Item source for a list view: the base class asks for ItemCount and then calls GetItem for
    /// each index, and each call builds a new card control.
    /// </summary>
    internal class CandidateListPanel : Alerts.PageSource {
        private const int CardWidth = 450;
        private const int CardHeight = 200;
        private const int LineHeight = 24;
        private const int HeaderHeight = 50;
        private const int Spacing = 8;
        private const int PhotoSize = 80;
        /// <summary>
        /// Replaced as a whole by SetCandidates. GetCandidates returns this same reference, not a
        /// copy.
        /// </summary>
        private List<CandidateTable> candidates = new List<CandidateTable>();
        /// <summary>
        /// selectedCandidate is set only when a card's menu button is clicked, and it keeps that
        /// value after the menu closes. All menu handlers act on it, so they follow the last card
        /// whose button was pressed.
        /// </summary>
        private Svg.Elements.ContextMenuBuilder menu; private CandidateTable selectedCandidate;
        /// <summary>
        /// Holds the card built most recently, whichever card that is. It is read only to find the
        /// owning form through FindForm, and it stays null until GetItem has run once.
        /// </summary>
        private Panel lastPanel;
        /// <summary>
        /// One tooltip component is shared by every card. SetCandidates clears it so tooltips for
        /// old labels do not pile up.
        /// </summary>
        private ToolTip toolTip;
        /// <summary>
        /// Builds the shared drop-down menu once. Its four items appear in the order they are
        /// added, and each is wired to a handler that reads selectedCandidate.
        /// </summary>
        public CandidateListPanel() {
            toolTip = new ToolTip();
            menu = new Svg.Elements.ContextMenuBuilder();
            menu.AddItem(Support.StringTable.GetString117(), TestCentre.Properties.Resources.edit, EditSelected, Keys.None);
            menu.AddItem(Support.StringTable.GetString2129(), TestCentre.Properties.Resources.test_result, ScheduleTests, Keys.None);
            menu.AddItem(Support.StringTable.GetString2328(), TestCentre.Properties.Resources.fingerprint, CaptureFingerprint, Keys.None);
            menu.AddItem(Support.StringTable.GetString1416(), TestCentre.Properties.Resources.sms, SendSmsToSelected, Keys.None);
        }
        public override int ItemCount() => candidates.Count();
        /// <summary>
        /// Builds a new card for the candidate at index. The index must lie between 0 and
        /// ItemCount() - 1, or the list indexer throws. The layout is an index tag at the top left,
        /// the photo below it, a details column to the right of the photo and a menu button in the
        /// top right.
        /// </summary>
        public override Control GetItem(int index) {
            CandidateTable candidate = candidates[index];
            Panel card = new Panel() {
                Width = 450, Height = 200, BackColor = App.Services.ThemeColors.PanelBackground
            };
            // The tag shows a 1-based position: index 0 is displayed with "1" appended to the
            // prefix text.
            Alerts.RoundedLabel indexTag = Charting.ControlFactory.CreateTag(Support.StringTable.GetString697() + (index + 1).ToString(), null, null);
            indexTag.Left = 8;
            indexTag.Top = 8;
            card.Controls.Add(indexTag);
            // Starts with the placeholder image. It is replaced only when the resolved photo path
            // exists on disk, so a missing or blank path keeps the placeholder.
            Image photo = TestCentre.Properties.Resources.user;
            var photoPath = App.Services.ServiceLocator.GetSyncService().GetPhotoPath(candidate);
            if (File.Exists(photoPath)) {
                photo = CustomGraphics.ImageFromFile(photoPath);
            }
            // The photo sits 8 pixels below the bottom of the index tag, and Zoom scaling keeps
            // its aspect ratio inside the 80 by 80 box.
            var photoBox = new PictureBox() {
                Width = 80,
                Height = 80,
                Left = 8,
                Top = 8 + indexTag.Bottom,
                SizeMode = PictureBoxSizeMode.Zoom,
                Image = photo
            };
            card.Controls.Add(photoBox);
            // A top-down auto-sizing column, so cards that have optional phone, class or email
            // lines grow taller inside the column instead of overlapping.
            var details = new FlowLayoutPanel() {
                FlowDirection = FlowDirection.TopDown,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Left = photoBox.Right + 8,
                Top = indexTag.Bottom
            };
            card.Controls.Add(details);
            // Only the registration label is bold. It also gets a hand cursor and a tooltip so it
            // reads as clickable.
            var regnoLabel = CreateInfoLabel(Support.StringTable.GetString1787(), candidate.Regno, true);
            details.Controls.Add(regnoLabel);
            details.Controls.Add(CreateInfoLabel(Support.StringTable.GetString336(), candidate.Name));
            regnoLabel.Cursor = Cursors.Hand;
            toolTip.SetToolTip(regnoLabel, Support.StringTable.GetString2329());
            // The lambda captures this card's candidate. A click copies that candidate's
            // registration number, not the selected one, and confirms the copy with a
            // notification.
            regnoLabel.Click += (sender, args) => {
                Common.CopyToClipboard(candidate.Regno);
                Svg.Elements.Notifier.ShowNotification(Support.StringTable.GetString1409(), candidate.Regno + Support.StringTable.GetString2917(), null);
            };
            // Each optional line is added only when the candidate has that value, so the number of
            // detail lines differs from card to card.
            if (candidate.HasClassName()) {
                details.Controls.Add(CreateInfoLabel(Support.StringTable.GetString1414(), candidate.ClassName));
            }
            if (candidate.HasPhone()) {
                details.Controls.Add(CreateInfoLabel(Support.StringTable.GetString1405(), candidate.Phone));
            }
            if (candidate.HasEmail()) {
                details.Controls.Add(CreateInfoLabel(Support.StringTable.GetString1404(), candidate.Email));
            }
            // Round button with the arrow-down image that opens the shared menu for this card.
            var expandButton = Charting.ControlFactory.CreateRoundButton(Support.StringTable.GetString11(), 40, 32, 0, 8, App.Services.ThemeColors.AddColor, TestCentre.Properties.Resources.arrow_down1);
            expandButton.ImageAlign = ContentAlignment.MiddleCenter;
            expandButton.Top = 8;
            // Pins the button to the right edge with an 8-pixel gap. A button 40 wide gets Left =
            // 450 - 40 - 8 = 402.
            expandButton.Left = 450 - expandButton.Width - 8;
            card.Controls.Add(expandButton);
            // Overwritten on every GetItem call, so after a page of cards is built it points at
            // the last card built.
            lastPanel = card;
            // The candidate is recorded before the menu is shown so the menu handlers act on this
            // card. The x offset, button width minus menu width, lines the menu's right edge up
            // with the button's right edge, and the menu opens just below the button.
            expandButton.Click += (sender, args) => {
                selectedCandidate = candidate;
                menu.ShowAt(expandButton, new Point(expandButton.Width - menu.ContextMenu().Width,
                    expandButton.Height));
            };
            return card;
        }
        /// <summary>
        /// Produces a label reading caption, a separator text, then value. The maximum width is 370
        /// - 2*4 - 16 = 346 pixels and the maximum height is 40. Longer text is cut short with an
        /// ellipsis instead of widening the card.
        /// </summary>
        private Control CreateInfoLabel(string caption, string value, bool bold = false) {
            var margin = new Padding(4);
            var label = Charting.ControlFactory.CreateCaptionLabel(caption + Support.StringTable.GetString83() + value, 0, 0, 0, 0, bold ? App.Services.AppFonts.BaseBoldFont : App.Services.AppFonts.BaseFont);
            label.Margin = margin;
            label.AutoSize = true;
            label.MaximumSize = new Size(370 - 2 * margin.Left - 16, 40);
            label.AutoEllipsis = true;
            return label;
        }
        /// <summary>
        /// Swaps in a new list and calls NotifyChanged so the base class can rebuild the cards.
        /// Tooltips are cleared first because the labels they belong to are about to be replaced.
        /// </summary>
        public void SetCandidates(List<CandidateTable> list) {
            toolTip.RemoveAll();
            // The previous list object is emptied before being replaced (unless the same list is
            // passed back), and any caller still holding the old list sees it empty.
            if (!ReferenceEquals(candidates, list))
            {
                candidates.Clear();
            }
            candidates = list;
            NotifyChanged();
        }
        public List<CandidateTable> GetCandidates() => candidates;
        /// <summary>
        /// Opens the edit dialog for the last candidate chosen through a card menu. It returns
        /// early if no menu has been opened yet. The dialog gets a null onSaved, so nothing here
        /// reacts after a save.
        /// </summary>
        private void EditSelected() {
            CandidateTable candidate = selectedCandidate;
            if (candidate == null) {
                return;
            }
            var dialog = Charting.CandidateDialogs.CreateCandidateDialog(candidate, null);
            dialog.ShowDialog(lastPanel.FindForm());
        }
        /// <summary>
        /// Opens the test schedule editor for the selected candidate, using the form that holds the
        /// last built card as its owner.
        /// </summary>
        private void ScheduleTests() {
            CandidateTable candidate = selectedCandidate;
            if (candidate == null) {
                return;
            }
            var editor = new Svg.Elements.TestScheduleEditor(lastPanel.FindForm(), null);
            editor.ScheduleForCandidate(candidate, 0, Support.StringTable.GetString11());
        }
        private void CaptureFingerprint() {
        }
        /// <summary>
        /// Wraps the selected candidate in a one-item list for the SMS composer, which itself drops
        /// candidates without a phone.
        /// </summary>
        private void SendSmsToSelected() {
            CandidateTable candidate = selectedCandidate;
            Charting.CandidateDialogs.ShowSmsComposer(new List<CandidateTable>() {
                candidate
            }, lastPanel.FindForm());
        }
    }
}
namespace Charting {
    /// <summary>
    /// Instance class that keeps its own root and photo folder paths, while all candidate data is
    /// read from the shared dictionary App.Services.CandidateRepository.CandidatesByRegno, keyed by
    /// registration number.
    /// </summary>
    internal class CandidateRepository {
        public const string AllClassesLabel = "ALL CLASSES";
        private const int MaxPhotoSize = 256;
        private const string PhotoFolderName = "Files\\Photo";
        public string GetRootPath() => rootPath;
        public string GetPhotoFolder() => photoFolder;
        private string rootPath = Support.StringTable.GetString11();
        private string photoFolder = Support.StringTable.GetString11();
        /// <summary>
        /// The photo folder is a fixed subfolder under the root given here. GetPhotoPath and both
        /// photo save methods resolve files against it.
        /// </summary>
        public CandidateRepository(string root) {
            rootPath = root;
            photoFolder = Path.Combine(root, Support.StringTable.GetString1393());
        }
        /// <summary>
        /// Gathers distinct non-empty class names and sorts them. The duplicate check is
        /// case-sensitive, so "a" and "A" are both kept. Class values {"B", "A", "B", ""} give
        /// ["A", "B"].
        /// </summary>
        public List<string> GetClassNames(bool includeAll = false) {
            var names = new List<string>();
            foreach (var candidate in App.Services.CandidateRepository.CandidatesByRegno.Values) {
                if (!string.IsNullOrEmpty(candidate.ClassName) && !names.Contains(candidate.ClassName)) {
                    names.Add(candidate.ClassName);
                }
            }
            names.Sort();
            // The all-classes entry is inserted after sorting, so it always stays first.
            if (includeAll) {
                names.Insert(0, Support.StringTable.GetString1394());
            }
            return names;
        }
        /// <summary>
        /// Returns a new list. Adding to it or removing from it does not change the shared
        /// dictionary.
        /// </summary>
        public List<CandidateTable> GetAllCandidates() => App.Services.CandidateRepository.CandidatesByRegno.Values.ToList();
        /// <summary>
        /// The filter must contain all four keys read below, or the dictionary indexer throws. The
        /// regno value is split on a separator, and each part is uppercased and trimmed. A
        /// candidate must pass every active criterion.
        /// </summary>
        public List<CandidateTable> FindCandidates(Dictionary<string, object> filter) {
            var result = new List<CandidateTable>();
            var regnos = filter[Support.StringTable.GetString1159()].ToString().Split(new string[] { Support.StringTable.GetString33() }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var wanted = new List<string>();
            foreach (var regno in regnos) {
                wanted.Add(regno.ToUpper().Trim());
            }
            var className = filter[Support.StringTable.GetString1395()].ToString();
            // A date must convert with Convert.ToInt32. A null value becomes 0.
            var fromDate = Convert.ToInt32(filter[Support.StringTable.GetString1396()]);
            var toDate = Convert.ToInt32(filter[Support.StringTable.GetString1397()]);
            var byRegno = wanted.Count > 0;
            var byClass = !string.IsNullOrEmpty(className);
            // An end date of 0 or less turns off the upper bound. The lower bound below is always
            // applied, so from = 100 and to = 0 keeps candidates with EntryDate >= 100.
            var byEndDate = toDate > 0;
            foreach (var candidate in App.Services.CandidateRepository.CandidatesByRegno.Values) {
                // The wanted list is uppercased, but the stored Regno is matched exactly and
                // case-sensitively. Class names, by contrast, are compared ignoring case.
                if (byRegno && !wanted.Contains(candidate.Regno)) {
                    continue;
                }
                if (byClass && !className.Equals(candidate.ClassName, StringComparison.OrdinalIgnoreCase)) {
                    continue;
                }
                if (byEndDate && candidate.EntryDate > toDate) {
                    continue;
                }
                if (candidate.EntryDate < fromDate) {
                    continue;
                }
                result.Add(candidate);
            }
            return result;
        }
        /// <summary>
        /// Normalises each input by uppercasing and trimming before the dictionary lookup. Unknown
        /// numbers are skipped. The output follows the input order, and a number given twice is
        /// returned twice.
        /// </summary>
        public List<CandidateTable> GetCandidatesByRegno(string[] regnos) {
            var result = new List<CandidateTable>();
            foreach (var regno in regnos) {
                var key = regno.ToUpper().Trim();
                if (App.Services.CandidateRepository.CandidatesByRegno.ContainsKey(key)) {
                    result.Add(App.Services.CandidateRepository.CandidatesByRegno[key]);
                }
            }
            return result;
        }
        /// <summary>
        /// Class names must match exactly, including case. Results come in the dictionary's
        /// enumeration order.
        /// </summary>
        public List<string> GetRegnosByClass(string[] classNames) {
            var result = new List<string>();
            foreach (var candidate in App.Services.CandidateRepository.CandidatesByRegno.Values) {
                if (classNames.Contains(candidate.ClassName)) {
                    result.Add(candidate.Regno);
                }
            }
            return result;
        }
        public List<CandidateTable> GetCandidatesByClass(string[] classNames) {
            var result = new List<CandidateTable>();
            foreach (var candidate in App.Services.CandidateRepository.CandidatesByRegno.Values) {
                if (classNames.Contains(candidate.ClassName)) {
                    result.Add(candidate);
                }
            }
            return result;
        }
        /// <summary>
        /// Both bounds are inclusive: from = 10 and to = 20 keeps entry dates 10 through 20.
        /// </summary>
        public List<CandidateTable> GetCandidatesByEntryDate(int fromDate, int toDate) {
            var result = new List<CandidateTable>();
            foreach (var candidate in App.Services.CandidateRepository.CandidatesByRegno.Values) {
                if (candidate.EntryDate >= fromDate && candidate.EntryDate <= toDate) {
                    result.Add(candidate);
                }
            }
            return result;
        }
        /// <summary>
        /// Sets only candidate.Photo and does not store the candidate. If the source exists, it is
        /// copied over any existing photo. If not, an existing photo under the derived name is
        /// kept. If neither exists, Photo is set to the blank value.
        /// </summary>
        public void SavePhotoFromFile(CandidateTable candidate, string sourcePath) {
            var fileName = GetPhotoFileName(candidate.Regno);
            var target = Path.Combine(GetPhotoFolder(), fileName);
            if (File.Exists(sourcePath)) {
                File.Copy(sourcePath, target, true);
                candidate.Photo = fileName;
            } else {
                if (File.Exists(target)) {
                    candidate.Photo = fileName;
                } else {
                    candidate.Photo = Support.StringTable.GetString11();
                }
            }
        }
        /// <summary>
        /// Decodes the stream as an image and writes it under the derived name. Any decode or save
        /// failure is swallowed, and Photo is set to the blank value.
        /// </summary>
        public void SavePhotoFromStream(CandidateTable candidate, System.IO.Stream stream) {
            var fileName = GetPhotoFileName(candidate.Regno);
            var target = Path.Combine(GetPhotoFolder(), fileName);
            try {
                var image = Image.FromStream(stream);
                image.Save(target);
                image.Dispose();
                candidate.Photo = fileName;
            } catch {
                candidate.Photo = Support.StringTable.GetString11();
            }
        }
        /// <summary>
        /// A given registration number always gives the same file name, so each new photo
        /// overwrites the old one. Numbers that differ only in case, or only in characters the
        /// pattern replaces, share one file.
        /// </summary>
        public string GetPhotoFileName(string regno)
            => Regex.Replace(regno, Support.StringTable.GetString1085(), Support.StringTable.GetString254()).ToLower() + Support.StringTable.GetString1398();
        /// <summary>
        /// A candidate without a photo gets the same string-table value used for blank fields
        /// elsewhere, not a path under the photo folder.
        /// </summary>
        public string GetPhotoPath(CandidateTable candidate) {
            if (!candidate.HasPhoto()) {
                return Support.StringTable.GetString11();
            }
            return Path.Combine(photoFolder, candidate.Photo);
        }
        /// <summary>
        /// Returns the photo file encoded as Base64, optionally with a header. It returns the blank
        /// value when there is no photo or the file is missing. Any failure is raised again as a
        /// plain Exception that carries only the original message.
        /// </summary>
        public string GetPhotoBase64(CandidateTable candidate, bool withHeader = false, bool shrink = false) {
            try
                {
                if (!candidate.HasPhoto()) {
                    return Support.StringTable.GetString11();
                }
                    var path = GetPhotoPath(candidate);
                    if (!File.Exists(path)) {
                        return Support.StringTable.GetString11();
                    }
                    // Shrinking changes the stored file itself. A photo larger than 256 on either
                    // side is resized to fit 256 by 256 and saved over the original before
                    // encoding, so later reads get the smaller image.
                    if (shrink) {
                        using (var image = CustomGraphics.ImageFromFile(path)) {
                            if (image.Width > MaxPhotoSize || image.Height > MaxPhotoSize) {
                            var resized = CustomGraphics.ResizeImage(image, new Size(MaxPhotoSize, MaxPhotoSize), true);
                            resized.Save(path);
                            resized.Dispose();
                        }
                    }
                }
                return CustomGraphics.Image2Base64String(path, withHeader);
            }
            catch (Exception ex) {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Checks rows in order and stops at the first failing row. Row numbers in messages are
        /// 1-based. On success the payload is the same list that was passed in, after its rows have
        /// been changed.
        /// </summary>
        public App.Services.OperationResult ImportCandidates(List<CandidateTable> candidates, string photoDirectory) {
            if (candidates.Count == 0) {
                return new App.Services.OperationResult(false, Support.StringTable.GetString1399(), null);
            }
            List<Alerts.FieldValidator> validators = GetValidators();
            int row = 0;
            var directory = photoDirectory;
            List<string> seen = new List<string>();
            foreach (var candidate in candidates) {
                row++;
                var error = candidate.ValidateAndFormatProperty(validators);
                // A non-empty error key means a field failed. The key, the value and the row
                // number fill the error message.
                if (!string.IsNullOrEmpty(error.Key)) {
                    return new App.Services.OperationResult(false, string.Format(Support.StringTable.GetString1400(), error.Key, error.Value, row), null);
                }
                var regno = candidate.Regno.ToUpper();
                // Duplicates are found after uppercasing, so "ab1" in row 1 and "AB1" in row 2
                // fail at row 2, and the message names row 1 as the first occurrence.
                var duplicateIndex = seen.IndexOf(regno);
                if (duplicateIndex >= 0) {
                    return new App.Services.OperationResult(false, string.Format(Support.StringTable.GetString1401(), candidate.Regno, duplicateIndex + 1, row), null);
                }
                seen.Add(regno);
                // The Photo column is read as a file name relative to the import folder. Photos
                // for rows already handled stay copied even if a later row stops the import.
                if (candidate.Photo != null && !string.IsNullOrEmpty(directory)) {
                    var photoPath = Path.Combine(directory, candidate.Photo);
                    SavePhotoFromFile(candidate, photoPath);
                }
                candidate.SetNullFieldEmpty();
            }
            return new App.Services.OperationResult(true, Support.StringTable.GetString1402(), candidates);
        }
        /// <summary>
        /// Reads the sheet from a fixed start cell on a background runner and drops rows with an
        /// empty registration number before validation, so row numbers in errors count only the
        /// kept rows. Photos are looked up in the spreadsheet's folder.
        /// </summary>
        public void ImportFromExcel(string path, Action<App.Services.OperationResult> callback) => Alerts.BackgroundRunner.RunInBackground(() => {
            var candidates = MiniExcelLibs.MiniExcel.Query<CandidateTable>(path, sheetName: null, excelType: MiniExcelLibs.ExcelType.UNKNOWN, startCell: Support.StringTable.GetString2330(), configuration: null).Where(candidate => !string.IsNullOrEmpty(candidate.Regno)).ToList();
            var directory = Path.GetDirectoryName(path);
            return ImportCandidates(candidates, directory);
        }, result => {
            // A failed import goes straight to the callback. A successful one passes its payload
            // to asynchronous storage along with the same callback, so the caller receives the
            // storage result instead. The callback may be null.
            if (!result.IsSuccess()) {
                callback?.Invoke(result);
                return;
            }
            App.Services.CandidateRepository.AddCandidatesAsync((List<CandidateTable>)result.GetPayload(), callback);
        });
        /// <summary>
        /// The same field rules that the edit dialog applies to registration number, name, email,
        /// phone and class.
        /// </summary>
        public List<Alerts.FieldValidator> GetValidators() => new List<Alerts.FieldValidator>() {Alerts.FieldValidator.CreateRegno(Support.StringTable.GetString1403(), false),Alerts.FieldValidator.CreateName(Support.StringTable.GetString336(), false),Alerts.FieldValidator.CreateEmailAddress(Support.StringTable.GetString1404(), true),Alerts.FieldValidator.CreatePhoneNumber(Support.StringTable.GetString1405(), true),
        Alerts.FieldValidator.CreateIdentifier(Support.StringTable.GetString1406(), true, true), };
    }
    /// <summary>
    /// Static builders for the candidate edit dialog and the SMS flow. Both wait for asynchronous
    /// results and report them through the status panel and notifications.
    /// </summary>
    internal static class CandidateDialogs {
        /// <summary>
        /// A null candidate means creating a new one, with a random six-character registration
        /// number and the current timestamp as its entry date. Saving validates the fields, hides
        /// the dialog, applies the values and calls upsert for a new candidate or update for an
        /// existing one. onSaved runs only when that call succeeds.
        /// </summary>
        public static Alerts.ModalForm CreateCandidateDialog(CandidateTable candidate, Action onSaved) {
            var isNew = false;
            var title = Support.StringTable.GetString1407();
            if (candidate == null)  {
                isNew = true;
                title = Support.StringTable.GetString1408();
                candidate = new CandidateTable {
                    Regno = Common.GetRandomCode(6),
                    Name = Support.StringTable.GetString11(),
                    Email = Support.StringTable.GetString11(),
                    Phone = Support.StringTable.GetString11(),
                    Photo = Support.StringTable.GetString11(),
                    ClassName = Support.StringTable.GetString11(),
                    EntryDate = (int)TimeConverter.PhpNowTimestamp()
                };
            }
            var dialog = ControlFactory.CreateModal(NiceViews.ModalSize.MEDIUM, NiceViews.ModalSize.LARGE);
            // The photo panel starts with the candidate's current photo path and shows the
            // placeholder when there is none.
            var photoPanel = new PhotoPanel(App.Services.ServiceLocator.GetSyncService().GetPhotoPath(candidate), TestCentre.Properties.Resources.user);
            dialog.AddControl(photoPanel.PanelView(), 1f, false, Support.StringTable.GetString11());
            var regnoField = dialog.AddTextField(Support.StringTable.GetString1409(), 0.5f, candidate.Regno, false, Support.StringTable.GetString1403(), Alerts.FieldValidator.CreateRegno(Support.StringTable.GetString1403(), false));
            // A candidate that already has a stored Id of 1 or more cannot have its registration
            // number changed.
            if (candidate.Id >= 1) {
                regnoField.InnerTextBox().Enabled = false;
            }
            dialog.AddTextField(Support.StringTable.GetString336(), 0.5f, candidate.Name, false, Support.StringTable.GetString336(), Alerts.FieldValidator.CreateName(Support.StringTable.GetString336(), false));
            dialog.AddControl(ControlFactory.CreateLineLabel(Support.StringTable.GetString1410(), 100, 0, 0), 1f, false, Support.StringTable.GetString11());
            dialog.AddTextField(Support.StringTable.GetString1411(), 0.5f, candidate.Email, false, Support.StringTable.GetString1404(), Alerts.FieldValidator.CreateEmailAddress(Support.StringTable.GetString1404(), true));
            dialog.AddTextField(Support.StringTable.GetString1412(), 0.5f, candidate.Phone, false, Support.StringTable.GetString1405(), Alerts.FieldValidator.CreatePhoneNumber(Support.StringTable.GetString1405(), true));
            dialog.AddTextField(Support.StringTable.GetString1413(), 1f, candidate.ClassName, false, Support.StringTable.GetString1414(), Alerts.FieldValidator.CreateIdentifier(Support.StringTable.GetString1414(), true, true));
            dialog.AddCancelButton(Support.StringTable.GetString138());
            dialog.PrependButton(Support.StringTable.GetString1415(), null, (sender, args) => {
                if (!dialog.ValidateInputs()) {
                    return;
                }
                // Hidden rather than dismissed, so the failure path can show the same dialog again
                // with the values already entered.
                dialog.Hide();
                var progressKey = Svg.Elements.StatusPanel.GetInstance().AddItem(title, TestCentre.Properties.Resources.candidate, Lib.ItemAlignment.Center, null);
                var values = dialog.CollectValues();
                // The candidate object is changed before the save result is known, so after a
                // failed save it still holds the edited values.
                candidate.SetProperty(values);
                // The photo is copied before the storage call and is not rolled back if that call
                // fails.
                if (photoPanel.HasImage()) {
                    App.Services.ServiceLocator.GetSyncService().SavePhotoFromFile(candidate, photoPanel.SelectedImagePath());
                }
                Action<App.Services.OperationResult> onResult = result => {
                    Svg.Elements.StatusPanel.GetInstance().RemoveItem(progressKey);
                        if (result.IsSuccess()) {
                            Svg.Elements.Notifier.ShowNotification(title, result.GetMessage(), CustomGraphics.Tint(TestCentre.Properties.Resources.candidate, App.Services.ThemeColors.AccentBase));
                            onSaved?.Invoke();
                        } else {
                            var messageDialog = ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.MEDIUM);
                            messageDialog.AddLabel(result.GetMessage(), false, ContentAlignment.MiddleCenter, 1f, 1f, false, Support.StringTable.GetString11(), null);
                            messageDialog.Title = title;
                            // One failure button closes both dialogs, turning off the close
                            // animation for the edit dialog that is already hidden. The other
                            // shows the edit form again so the user can correct it.
                            messageDialog.AppendButton(Support.StringTable.GetString217(), null, (retrySender, retryArgs) => {
                                messageDialog.Dismiss();
                                dialog.AnimateOnClose = false;
                                dialog.Dismiss();
                            }, Support.StringTable.GetString11(), Support.StringTable.GetString11());
                            messageDialog.PrependButton(Support.StringTable.GetString1703(), null, (backSender, backArgs) => {
                                messageDialog.Dismiss();
                                dialog.ShowDialog(Svg.Elements.PageNavigator.GetInstance().FindHostForm());
                            }, Support.StringTable.GetString11(), Support.StringTable.GetString11());
                            messageDialog.ShowDialog();
                        }
                    };
                // Only this flag, set when a null candidate came in, decides between upsert and
                // update. The Id check above affects only the registration field.
                if (isNew) {
                    App.Services.CandidateRepository.UpsertCandidateAsync(candidate, onResult);
                } else {
                    App.Services.CandidateRepository.UpdateCandidateAsync(candidate, onResult);
                }
            }, Support.StringTable.GetString11(), Support.StringTable.GetString11());
            dialog.Title = title;
            dialog.AnimateOnShow = true;
            dialog.AnimateOnClose = true;
            return dialog;
        }
        /// <summary>
        /// Keeps only candidates with a phone and stops with a message when none are left. With no
        /// templates, it offers a dialog that can navigate to template setup. Otherwise it lets the
        /// user choose a template and previews it filled in for the first candidate with a phone.
        /// </summary>
        public static void ShowSmsComposer(List<CandidateTable> candidates, Form owner) {
            List<CandidateTable> withPhone = new List<CandidateTable>();
            foreach (CandidateTable candidate in candidates) {
                if (candidate.HasPhone()) {
                    withPhone.Add(candidate);
                }
            }
            var title = Support.StringTable.GetString1416();
            if (withPhone.Count == 0) {
                ControlFactory.ShowMessageDialog(Support.StringTable.GetString1417(), title, Support.StringTable.GetString11(), null, null);
                return;
            }
            var templateNames = App.Services.SmsManager.SmsByName.Keys.ToList();
            if (templateNames.Count == 0) {
                var setupDialog = ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.SMALL);
                setupDialog.AddLabel(Support.StringTable.GetString1418(), false, ContentAlignment.MiddleCenter, 1f, 1f, false, Support.StringTable.GetString11(), null);
                setupDialog.AddCancelButton(Support.StringTable.GetString138());
                setupDialog.Title = title;
                setupDialog.PrependButton(Support.StringTable.GetString1419(), null, (sender, args) => {
                    setupDialog.Dismiss();
                    Svg.Elements.PageNavigator.GetInstance().NavigateTo(Support.StringTable.GetString973(), Support.StringTable.GetString2332(), true);
                }, Support.StringTable.GetString11(), Support.StringTable.GetString11());
                setupDialog.ShowDialog(owner);
                return;
            }
            var dialog = ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.MEDIUM);
            var selector = dialog.AddComboField(Support.StringTable.GetString1420(), templateNames, 1f, templateNames[0], false, Support.StringTable.GetString11(), null);
            selector.UseThickLine(false);
            selector.Height = 70;
            dialog.AddLabel(Support.StringTable.GetString1421(), false, ContentAlignment.TopLeft, 0f, 1f, false, Support.StringTable.GetString11(), null).Font = App.Services.AppFonts.BaseBoldFont;
            var previewLabel = dialog.AddLabel(Support.StringTable.GetString11(), true, ContentAlignment.TopLeft, 0f, 1f, true, Support.StringTable.GetString11(), null);
            var templater = App.Services.ServiceLocator.GetSmsPlaceholders();
            var firstCandidate = withPhone[0];
            var placeholders = new Dictionary<string, string>();
            // These placeholders serve only the preview. SendSmsMessages builds a fresh set for
            // each recipient.
            templater.PopulateServerSettings(placeholders, new TestCentre.ServerSettings(true));
            templater.PopulateCandidate(placeholders, firstCandidate);
            // Fills the chosen template with the first candidate's values. It does nothing when
            // the combo is empty and runs once right away so the first template's preview shows at
            // the start.
            Action refreshPreview = () => {
                if (string.IsNullOrEmpty(selector.Value())) {
                    return;
                }
                var sms = App.Services.SmsManager.SmsByName[selector.Value()];
                var preview = templater.FillTemplate(sms.Message, placeholders);
                previewLabel.Text = preview;
            };
            selector.AsComboBox().SelectedIndexChanged += (sender, args) => refreshPreview?.Invoke();
            refreshPreview?.Invoke();
            dialog.Title = title;
            dialog.AddCancelButton(Support.StringTable.GetString138());
            dialog.AnimateOnClose = false;
            dialog.PrependButton(Support.StringTable.GetString1422(), null, (sender, args) => {
                // The template name is read before the dialog is dismissed, and the already
                // filtered list is what gets sent.
                var templateName = selector.Value();
                dialog.Dismiss();
                SendSmsMessages(withPhone, App.Services.SmsManager.SmsByName[templateName], owner);
            }, Support.StringTable.GetString11(), Support.StringTable.GetString11());
            dialog.ShowDialog(owner);
        }
        /// <summary>
        /// First checks that the server account is active and, if not, offers to navigate to its
        /// settings. It then builds one message per candidate with a phone, holding the phone
        /// number, the filled text and the template's sender, and counts recipients and segments
        /// for a confirmation dialog.
        /// </summary>
        public static void SendSmsMessages(List<CandidateTable> candidates, SmsTable sms, Form owner) {
            var messages = new List<Dictionary<string, string>>();
            var recipientCount = 0;
            var segmentCount = 0;
            var templater = App.Services.ServiceLocator.GetSmsPlaceholders();
            var title = Support.StringTable.GetString1416();
            var settings = new TestCentre.ServerSettings(true);
            if (!settings.IsAccountActive()) {
                ControlFactory.ShowMessageDialog(Support.StringTable.GetString1423(), title, Support.StringTable.GetString1419(), messageDialog => Svg.Elements.PageNavigator.GetInstance().NavigateTo(Support.StringTable.GetString1677(), Support.StringTable.GetString2331(), true), null);
                return;
            }
            foreach (var candidate in candidates) {
                if (candidate.HasPhone()) {
                    var placeholders = new Dictionary<string, string>();
                    templater.PopulateServerSettings(placeholders, settings);
                    templater.PopulateCandidate(placeholders, candidate);
                    var message = new Dictionary<string, string>();
                    message[Support.StringTable.GetString1424()] = candidate.Phone;
                    var text = templater.FillTemplate(sms.Message, placeholders);
                    message[Support.StringTable.GetString50()] = text;
                    message[Support.StringTable.GetString1425()] = sms.Sender;
                    messages.Add(message);
                    // Segments are counted on each filled text, so longer names or values can
                    // raise the total. Three recipients with 1, 2 and 1 segments give 3 recipients
                    // and 4 segments.
                    var segments = templater.CountSmsSegments(text);
                    recipientCount++;
                    segmentCount += segments;
                }
            }
            // Reached only when no candidate in the list has a phone.
            if (recipientCount == 0) {
                ControlFactory.ShowMessageDialog(Support.StringTable.GetString1417(), title, Support.StringTable.GetString11(), null, null);
                return;
            }
            // The plural suffix is added only for counts above 1. The summary format receives
            // segmentCount twice, plus the second route label.
            var recipientSuffix = recipientCount > 1 ? Support.StringTable.GetString26() : Support.StringTable.GetString11();
            var segmentSuffix = segmentCount > 1 ? Support.StringTable.GetString26() : Support.StringTable.GetString11();
            var dialog = ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.LARGE);
            var routes = new List<string>() { Support.StringTable.GetString1426(), Support.StringTable.GetString1427() };
            dialog.AddLabel(string.Format(Support.StringTable.GetString1428(), recipientCount, recipientSuffix, segmentCount, segmentSuffix, segmentCount, Support.StringTable.GetString1427()), true, ContentAlignment.TopLeft, 0f, 1f, false, Support.StringTable.GetString11(), null);
            var routeSelector = dialog.AddComboField(Support.StringTable.GetString1429(), routes, 1f, routes[0], false, Support.StringTable.GetString11(), null);
            routeSelector.UseThickLine(false);
            // The value of this field is passed as the key for whichever post call is chosen
            // below.
            var passwordField = dialog.AddCheckField(Support.StringTable.GetString1430(), 1f, Support.StringTable.GetString11(), false, Support.StringTable.GetString1431(), Alerts.FieldValidator.CreateBoundedText());
            dialog.Title = title;
            dialog.AddCancelButton(Support.StringTable.GetString138());
            dialog.PrependButton(Support.StringTable.GetString1432(), null, (sender, args) => {
                if (!dialog.ValidateInputs()) {
                    return;
                }
                dialog.Dismiss();
                var api = new App.Services.ServerApi();
                var progressKey = Svg.Elements.StatusPanel.GetInstance().AddItem(title, TestCentre.Properties.Resources.sms, Lib.ItemAlignment.Center, null);
                Action<App.Services.ApiResponse> onSent = response => {
                        Svg.Elements.StatusPanel.GetInstance().RemoveItem(progressKey);
                        if (response.IsSuccess()) {
                            Svg.Elements.Notifier.ShowNotification(title, response.GetMessageText(), null);
                        } else {
                            ControlFactory.ShowMessageDialog(response.GetMessageText(), title, Support.StringTable.GetString11(), null, null);
                        }
                    };
                // The first route posts through PostListWithKeyDirect. Any other selection uses
                // PostListWithKey. Both report back through onSent, which removes the status item
                // and shows either a notification or an error dialog.
                if (routeSelector.AsComboBox().SelectedIndex == 0) {
                    api.PostListWithKeyDirect(messages, passwordField.Value(), onSent);
                }
                else {
                    api.PostListWithKey(messages, passwordField.Value(), onSent);
                }
            }, Support.StringTable.GetString11(), Support.StringTable.GetString11());
            dialog.ShowDialog(owner);
        }
    }
}
