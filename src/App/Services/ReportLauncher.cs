/*
 * Walks the user through exporting results for one course: pick a course, tick the fields to
 * include, fetch that course's lecture tables, then enter registration numbers, an expiry choice
 * and a save location before the export runs in the background. Each step opens the next from a
 * button or selection callback, so control runs ShowCourseSelection, ShowModuleReport,
 * RequestLectureTables, ShowExportDialog and then SendResultsAsync. One title, set at
 * construction, captions every dialog, message and notification. The fetch and export steps each
 * show a status panel item, and their result handling removes it whether they succeed or fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Alerts;
using Charting;
using Support;
using Svg.Elements;
using TestCentre;
using ControlFactory = Charting.ControlFactory;

namespace App.Services
{
    internal class ReportLauncher
    {
        /// <summary>
        /// Caption for every dialog, message and notification this class shows; assigned once in
        /// the constructor.
        /// </summary>
        private string title;
        /// <summary>
        /// Parent window for the export dialog only; the other dialogs are shown without it.
        /// </summary>
        private Form ownerForm;

        public ReportLauncher(Form ownerForm)
        {
            this.ownerForm = ownerForm;
            this.title = StringTable.GetExportTitle();
        }

        /// <summary>
        /// First step: lists the courses that have parts and hands the chosen course code to
        /// ShowModuleReport. With no courses it shows a message and stops.
        /// </summary>
        public void ShowCourseSelection()
        {
            Dictionary<string, Subject> dictionary = ServiceLocator.GetApiService().GetEntriesWithParts();
            if (dictionary.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetNoSubjectsMessage(), this.title, StringTable.GetString11(), null, null);
                return;
            }
            ModalForm dialog = ControlFactory.CreateModal(NiceViews.ModalSize.MEDIUM, NiceViews.ModalSize.MEDIUM);
            // Indexing list[0] below is safe because the empty case returned above; the first key
            // becomes the preselected course.
            List<string> list = dictionary.Keys.ToList<string>();
            dialog.AddLabel(StringTable.GetSelectCourseLabel(), false, System.Drawing.ContentAlignment.TopLeft, 0f, 1f, false, StringTable.GetString11(), default(System.Nullable<System.Drawing.Color>));
            DropDownField courseSelector = dialog.AddComboField(StringTable.GetCourseCaption(), list, 1f, list[0], false, StringTable.GetString11(), null);
            dialog.Title = this.title;
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.AnimateOnClose = false;
            // Continue reads the selected code, closes this dialog and opens the field picker for
            // that code.
            dialog.PrependButton(StringTable.GetContinueText(), null, delegate (object sender, EventArgs e)
            {
                string moduleCode = courseSelector.Value();
                dialog.Dismiss();
                this.ShowModuleReport(moduleCode);
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.ShowDialog();
        }

        /// <summary>
        /// Second step: offers the folder names of the course's protected store as checkable
        /// fields, and confirming passes the ticked names on to RequestLectureTables.
        /// </summary>
        public void ShowModuleReport(string moduleCode)
        {
            Subject subject = ServiceLocator.GetApiService().Entries()[moduleCode];
            CheckListDialog checkListDialog = new CheckListDialog(StringTable.GetSelectFieldsTitle(), subject.ProtectedStore.GetFolderNames(), delegate (List<string> selectedFields)
            {
                this.RequestLectureTables(moduleCode, selectedFields);
            }, null);
            checkListDialog.ItemWeight = 0.5f;
            // Requires at least one ticked field, and Select All lets the user take every folder
            // at once.
            checkListDialog.MinSelections = 1;
            checkListDialog.ShowSelectAll = true;
            checkListDialog.ShowDialog(NiceViews.ModalSize.MEDIUM, NiceViews.ModalSize.LARGE);
        }

        /// <summary>
        /// Third step: fetches the course's lecture tables through a callback and keeps only the
        /// licensed ones before opening the export dialog.
        /// </summary>
        public void RequestLectureTables(string moduleCode, List<string> selectedFields)
        {
            // The returned key identifies this status item so the callback can remove it when the
            // request finishes, whether or not it succeeded.
            string cacheKey = StatusPanel.GetInstance().AddItem(this.title, TestCentre.Properties.Resources.content, Lib.ItemAlignment.Center, null);
            _ = ServiceLocator.GetApiService().Entries()[moduleCode];
            LectureRepository.ProcessFilteredRegnos(new List<string>(), moduleCode, true.ToString(), 0, 0, delegate (OperationResult result)
            {
                StatusPanel.GetInstance().RemoveItem(cacheKey);
                if (!result.IsSuccess())
                {
                    ControlFactory.ShowMessageDialog(result.GetMessage(), this.title, StringTable.GetString11(), null, null);
                    return;
                }
                List<LectureTable> lectures = (List<LectureTable>)result.GetPayload();
                // Drops tables that fail the licence check; if none remain, ShowExportDialog
                // reports that there are no lectures.
                lectures = lectures.Where((LectureTable lectureTable) => LectureRepository.IsLicenseValid(lectureTable)).ToList<LectureTable>();
                this.ShowExportDialog(moduleCode, selectedFields, lectures);
            });
        }

        /// <summary>
        /// Final step: runs ExportContent on a thread-pool thread and shows a status item
        /// meanwhile. sessionKey carries the save path chosen in ShowExportDialog.
        /// </summary>
        public async Task SendResultsAsync(string moduleCode, string sessionKey, List<string> columns, Dictionary<string, object> parameters)
        {
            ContentStore resultStore = ServiceLocator.GetApiService();
            string statusHandle = StatusPanel.GetInstance().AddItem(this.title, TestCentre.Properties.Resources.content, Lib.ItemAlignment.Center, null);
            try
            {
                await Task.Run(delegate ()
                {
                    // If ExportContent throws, the await rethrows and the catch below removes
                    // the status item and shows the error.
                    resultStore.ExportContent(moduleCode, sessionKey, columns, parameters);
                });
            }
            catch (Exception ex)
            {
                StatusPanel.GetInstance().RemoveItem(statusHandle);
                ControlFactory.ShowMessageDialog(ex.Message, this.title, StringTable.GetString11(), null, null);
                return;
            }
            // Reached only when the export did not throw; the item is cleared and a completion
            // notice is shown instead of a message box.
            StatusPanel.GetInstance().RemoveItem(statusHandle);
            Notifier.ShowNotification(this.title, StringTable.GetExportDoneMessage(), null);
        }

        /// <summary>
        /// Builds the form that collects registration numbers, an expiry choice and a save path;
        /// Continue validates them and assembles the parameter map for SendResultsAsync.
        /// </summary>
        public void ShowExportDialog(string moduleCode, List<string> fieldNames, List<LectureTable> lectures)
        {
            if (lectures.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetNoLecturesMessage(), this.title, StringTable.GetString11(), null, null);
                return;
            }
            ModalForm dialog = ControlFactory.CreateModal(NiceViews.ModalSize.MEDIUM, NiceViews.ModalSize.LARGE);
            dialog.Title = this.title;
            dialog.AddLabel(StringTable.GetRegnosLabel(), false, System.Drawing.ContentAlignment.TopLeft, 0f, 1f, false, StringTable.GetString11(), default(System.Nullable<System.Drawing.Color>));
            TextBox identifierInput = new TextBox
            {
                Multiline = true,
                Height = 200,
                ScrollBars = ScrollBars.Vertical,
                Font = AppFonts.BaseFont
            };
            dialog.AddControl(identifierInput, 1f, false, StringTable.GetString11());
            // Expiry choices: index 0 means no expiry, and the text of every later item must be an
            // integer day count because it is parsed with Convert.ToInt32.
            List<string> list = new List<string>
            {
                StringTable.GetExpiryOption1(),
                StringTable.GetString56(),
                StringTable.GetString161(),
                StringTable.GetExpiryOption4(),
                StringTable.GetExpiryOption5(),
                StringTable.GetExpiryOption6(),
                StringTable.GetExpiryOption7(),
                StringTable.GetExpiryOption8()
            };
            ComboBox expiryDaysBox = dialog.AddComboField(StringTable.GetExpiryCaption(), list, 1f, list[0], false, StringTable.GetString11(), null).AsComboBox();
            dialog.AddLabel(StringTable.GetSaveLocationLabel(), false, System.Drawing.ContentAlignment.TopLeft, 0f, 1f, false, StringTable.GetString11(), default(System.Nullable<System.Drawing.Color>));
            NiceViews.RoundButton roundButton = ControlFactory.CreateRoundButton(StringTable.GetString228(), 120, 40, 0, 0, new System.Drawing.Color?(ThemeColors.FooterColor), null);
            dialog.AddControl(roundButton, 0.3f, false, StringTable.GetString11());
            Label savePathLabel = dialog.AddLabel(StringTable.GetString11(), false, System.Drawing.ContentAlignment.TopLeft, 0f, 0.7f, false, StringTable.GetString11(), default(System.Nullable<System.Drawing.Color>));
            // The chosen file name plus the archive extension becomes the save path; cancelling
            // the file dialog leaves the label unchanged.
            roundButton.Click += delegate (object sender, EventArgs e)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    savePathLabel.Text = saveFileDialog.FileName + StringTable.GetArchiveExtension();
                }
            };
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetContinueText(), null, delegate (object sender, EventArgs e)
            {
                // Splits the trimmed text on the separator pattern; each piece is then checked in
                // turn, and the first invalid one stops here with a notification naming it while
                // the dialog stays open.
                string[] regnos = Regex.Split(identifierInput.Text.Trim(), StringTable.GetRegnoSeparatorPattern());
                if (regnos.Length == 0)
                {
                    return;
                }
                foreach (string regno in regnos)
                {
                    if (!ServerSetup.IsValidCode(regno))
                    {
                        Notifier.ShowNotification(this.title, StringTable.GetInvalidRegnoMessage() + regno, null);
                        return;
                    }
                }
                // The label text serves as the save path; if it is empty, no file was chosen and
                // the dialog stays open.
                string savePath = savePathLabel.Text;
                if (string.IsNullOrEmpty(savePath))
                {
                    return;
                }
                // Example: the first item gives 0, meaning no expiry; an item whose text is 30
                // gives 30 days.
                int expiryDays = (expiryDaysBox.SelectedIndex >= 1) ? Convert.ToInt32(expiryDaysBox.Text) : 0;
                dialog.Dismiss();
                Subject subject = ServiceLocator.GetApiService().Entries()[moduleCode];
                ServerSettings instance = ServerSettings.GetInstance();
                // Candidate records keyed by registration number; lectures that share a regno
                // write the same key, so each candidate appears once.
                Dictionary<string, CandidateTable> candidates = new Dictionary<string, CandidateTable>();
                foreach (LectureTable lectureTable in lectures)
                {
                    candidates[lectureTable.Regno] = CandidateRepository.CandidatesByRegno[lectureTable.Regno];
                }
                // Groups the lectures and converts each group to a key-value map for the parameter
                // set.
                List<CourseGroup> groups = CourseGroup.CreateGroups(lectures, true);
                List<Dictionary<string, object>> groupMaps = new List<Dictionary<string, object>>();
                foreach (CourseGroup group in groups)
                {
                    groupMaps.Add(group.ToMap());
                }
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters[StringTable.GetFieldsKey()] = fieldNames;
                // Expiry as a PHP-style timestamp: now plus expiryDays, taken through a UTC file
                // time and converted; 0 stands for no expiry.
                parameters[StringTable.GetExpiryKey()] = ((expiryDays != 0) ? TimeConverter.CSharpToPhPTime(DateTime.Now.AddDays((double)expiryDays).ToFileTimeUtc()) : 0L);
                parameters[StringTable.GetCentreIdKey()] = instance.GetCentreId();
                parameters[StringTable.GetCandidateTypeKey()] = moduleCode;
                parameters[StringTable.GetSubjectNameKey()] = subject.Name;
                parameters[StringTable.GetCandidatesKey()] = candidates;
                parameters[StringTable.GetGroupsKey()] = groupMaps;
                parameters[StringTable.GetRegnosKey()] = regnos;
                parameters[StringTable.GetCentreIdKey()] = instance.GetCentreId();
                parameters[StringTable.GetTimestampKey()] = TimeConverter.PhpNowTimestamp();
                // Starts the background export after this dialog has been dismissed; progress and
                // outcome are reported through the status panel, an error message or a
                // notification.
                this.SendResultsAsync(moduleCode, savePath, fieldNames, parameters);
            }, StringTable.GetString11(), StringTable.GetString11());
            // Shown over the form passed to the constructor.
            dialog.ShowDialog(this.ownerForm);
        }
    }
}
