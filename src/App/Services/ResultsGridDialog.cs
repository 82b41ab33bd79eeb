/*
 * Shows per-candidate result summaries for one subject at a time in a grid, with print, Excel and
 * CSV output. The constructor keeps only groups that have licensed lectures and builds a sorted,
 * duplicate-free subject list from them. Changing the subject in the selector runs
 * LoadResultsAsync, which builds one row per matching group on a background thread and then
 * replaces the rows field and the grid source together. Printing reads the grid, while both file
 * exports write the rows field, so they reflect the last completed load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Alerts;
using Charting;
using Support;
using Svg.Elements;
using ControlFactory = Charting.ControlFactory;

namespace App.Services
{
    internal class ResultsGridDialog
    {
        /// <summary>
        /// Sorted, distinct subject names offered in the selector; when empty, the results dialog
        /// is never opened.
        /// </summary>
        private List<string> subjects = new List<string>();

        private List<CourseGroup> groups;

        private DataGridView grid;

        private ComboBox subjectSelector;

        /// <summary>
        /// Rows from the last completed load, keyed by column name; the grid data and both file
        /// exports come from this list.
        /// </summary>
        private List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();

        /// <summary>
        /// Groups with no licensed lectures are skipped, so their subjects never appear. Example:
        /// groups unlocking Physics, Maths and Maths give the list Maths, Physics.
        /// </summary>
        public ResultsGridDialog(List<CourseGroup> lectures)
        {
            this.groups = new List<CourseGroup>();
            foreach (CourseGroup group in lectures)
            {
                if (group.CountLicensedLectures() != 0)
                {
                    this.groups.Add(group);
                    this.subjects.AddRange(group.GetUnlockedSubjects());
                }
            }
            this.subjects = this.subjects.Distinct<string>().ToList<string>();
            this.subjects.Sort();
        }

        public void ShowResultsGrid()
        {
            string text = StringTable.GetResultsTitle();
            if (this.subjects.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetNoResultsMessage(), text, StringTable.GetString11(), null, null);
                return;
            }
            ModalForm dialog = ControlFactory.CreateModal(NiceViews.ModalSize.LARGE, NiceViews.ModalSize.LARGE);
            this.subjectSelector = dialog.AddComboField(StringTable.GetSubjectCaption(), this.subjects, 0.5f, StringTable.GetString11(), false, StringTable.GetString11(), null).AsComboBox();
            this.grid = ControlFactory.CreateGrid(200, 400);
            dialog.AddControlSized(this.grid, 1f, 0.8f, false, StringTable.GetString11());
            dialog.AddCancelButton(StringTable.GetString217());
            dialog.Title = text;
            // Shared width for the three action buttons below.
            int buttonWidth = 140;
            dialog.PrependButton(StringTable.GetString7(), CustomGraphics.Tint(TestCentre.Properties.Resources.print, Color.White), new EventHandler(this.OnPrintClicked), ColorTranslator.ToHtml(ThemeColors.AddColor), StringTable.GetString11()).Width = buttonWidth;
            dialog.PrependButton(StringTable.GetExcelButtonText(), CustomGraphics.Tint(TestCentre.Properties.Resources.xls_export, Color.White), new EventHandler(this.OnExcelClicked), ColorTranslator.ToHtml(ThemeColors.SendColor), StringTable.GetString11()).Width = buttonWidth;
            dialog.PrependButton(StringTable.GetCsvButtonText(), CustomGraphics.Tint(TestCentre.Properties.Resources.csv_export, Color.White), new EventHandler(this.OnCsvClicked), ColorTranslator.ToHtml(ThemeColors.ReplyColor), StringTable.GetString11()).Width = buttonWidth;
            // The handler is attached before the index is set so that the assignment below can
            // trigger the first load.
            this.subjectSelector.SelectedIndexChanged += new EventHandler(this.OnSubjectChanged);
            this.subjectSelector.SelectedIndex = 0;
            dialog.ShowDialog();
        }

        /// <summary>
        /// Builds one row for each group that lists the selected subject, whose course is among the
        /// entries with parts, and whose store has a folder of that name; other groups are skipped.
        /// </summary>
        private async Task LoadResultsAsync()
        {
            string selectedColumn = this.subjectSelector.Text;
            if (string.IsNullOrEmpty(selectedColumn))
            {
                return;
            }
            ContentStore instance = ServiceLocator.GetApiService();
            Dictionary<string, Subject> modulesByCode = instance.GetEntriesWithParts();
            // The selector is disabled while loading so a second change cannot start another load
            // at the same time. Rows are built in a separate list and swapped in when done.
            this.subjectSelector.Enabled = false;
            List<Dictionary<string, object>> loaded = new List<Dictionary<string, object>>();
            await Task.Run(delegate ()
            {
                foreach (CourseGroup group in this.groups)
                {
                    if (group.GetSubjects().Contains(selectedColumn) && modulesByCode.ContainsKey(group.ContentCode))
                    {
                        TestFolder folder = modulesByCode[group.ContentCode].ProtectedStore.FindFolder(selectedColumn);
                        if (folder != null)
                        {
                            // Each row starts with regno, candidate name, course name and subject,
                            // then copies every summary entry; a summary key equal to one of those
                            // names overwrites it.
                            ResultStatistics statistics = LectureActivityRepository.BuildSummary(group.Key, folder);
                            Dictionary<string, object> dictionary = new Dictionary<string, object>();
                            dictionary[StringTable.GetRegnoKey()] = group.Regno;
                            dictionary[StringTable.GetNameKey()] = CandidateRepository.CandidatesByRegno[group.Regno].Name;
                            dictionary[StringTable.GetCourseKey()] = group.Name;
                            dictionary[StringTable.GetSubjectCaption()] = selectedColumn;
                            Dictionary<string, object> summary = statistics.ToDictionary();
                            foreach (string text in summary.Keys)
                            {
                                dictionary[text] = summary[text];
                            }
                            loaded.Add(dictionary);
                        }
                    }
                }
            });
            // After the await the method resumes on the UI thread, where the grid and selector can
            // be updated.
            this.rows = loaded;
            this.grid.DataSource = ExcelExporter.ToDataTable(this.rows);
            this.subjectSelector.Enabled = true;
        }

        /// <summary>
        /// fileType both names the default file and replaces whatever extension the user typed; for
        /// example, a chosen path ending in report.txt is saved in the same folder as report
        /// followed by fileType.
        /// </summary>
        private void ExportToFile(string fileType)
        {
            string text = StringTable.GetResultsTitle();
            if (this.rows.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetNothingToExportMessage(), text, StringTable.GetString11(), null, null);
                return;
            }
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = text + fileType;
            saveFileDialog.DefaultExt = fileType;
            saveFileDialog.Title = StringTable.GetSaveTitlePrefix() + text + StringTable.GetSaveTitleSuffix();
            DialogResult dialogResult = saveFileDialog.ShowDialog();
            // Yes is accepted alongside OK; any other result leaves without saving.
            if (dialogResult == DialogResult.OK || dialogResult == DialogResult.Yes)
            {
                if (ExcelExporter.SaveRecords(Path.Combine(Path.GetDirectoryName(saveFileDialog.FileName), Path.GetFileNameWithoutExtension(saveFileDialog.FileName) + fileType), this.rows, text))
                {
                    Notifier.ShowNotification(text, StringTable.GetSavedMessage(), null);
                    return;
                }
                ControlFactory.ShowMessageDialog(StringTable.GetSaveFailedMessage(), text, StringTable.GetString11(), null, null);
            }
        }

        private void OnPrintClicked(object sender, EventArgs e)
        {
            // Prints what the grid currently shows, titled with the selected subject.
            ExcelExporter.PrintGrid(this.grid, this.subjectSelector.Text + StringTable.GetPrintTitleSuffix(), StringTable.GetString11());
        }

        private void OnExcelClicked(object sender, EventArgs e)
        {
            this.ExportToFile(StringTable.GetXlsxExtension());
        }

        private void OnCsvClicked(object sender, EventArgs e)
        {
            this.ExportToFile(StringTable.GetCsvExtension());
        }

        /// <summary>
        /// Being async void as an event handler, nothing awaits it, so its exceptions are caught
        /// here rather than propagating.
        /// </summary>
        private async void OnSubjectChanged(object sender, EventArgs e)
        {
            // A failed load re-enables the selector, empties the grid and shows the error.
            try
            {
                await this.LoadResultsAsync();
            }
            catch (Exception ex)
            {
                this.subjectSelector.Enabled = true;
                this.rows = new List<Dictionary<string, object>>();
                this.grid.DataSource = ExcelExporter.ToDataTable(this.rows);
                ControlFactory.ShowMessageDialog(ex.Message, StringTable.GetResultsTitle(), StringTable.GetString11(), null, null);
            }
        }
    }
}
