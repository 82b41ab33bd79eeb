/*
 * Builds and runs a results page. On first activation it creates a filter dropdown, sort, analyze
 * and export buttons with their popup menus, and a paged results list. Every filter action resets
 * the shared QueryParams dictionary, writes its own criteria into it, then calls LoadResults.
 * LoadResults hands the query to ResultProcessor and fills the list in a callback, sorted by the
 * current SortKey. Sort, analysis, send and export actions all work on whatever ResultsView holds
 * at that moment. ResetQuery must run before any LoadResults, because LoadResults always reads the
 * title key back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using App.Services;
using Lib;
using TestCentre;
using NiceViews;
using System.Drawing;
using System.IO;
using TestCentre.Properties;
using Support;
using Alerts;
using Charting;
using Svg.Elements;
using PageNavigator = Alerts.PageNavigator;
using ControlFactory = Charting.ControlFactory;
using CandidateRepository = App.Services.CandidateRepository;

namespace App.Views
{
    class ReportPage : PageItemBase
    {
        PageNavigator ResultsNavigator;
        RoundButton SortButton;
        RoundButton AnalyzeButton;
        RoundButton ExportButton;
        ContextMenuBuilder SortMenu;
        ContextMenuBuilder AnalyzeMenu;
        ContextMenuBuilder ExportMenu;
        DropdownPanel FilterDropdown;
        ResultsListView ResultsView;
        /// <summary>
        /// Holds the current query. It is reset as a whole by ResetQuery, then filled in by the
        /// filter handlers, and is read by every LoadResults call, including reloads on
        /// reactivation.
        /// </summary>
        Dictionary<string, object> QueryParams;
        /// <summary>
        /// This is the key of the last sort chosen. It is applied to every loaded result set as
        /// well as to the rows already shown.
        /// </summary>
        string SortKey;
        ToolTip HintToolTip;

        /// <summary>
        /// Only prepares the query dictionary and the default sort key. Controls are not created
        /// until OnActivated calls BuildPage, so itemControl is null until then.
        /// </summary>
        public ReportPage(string mlgLabel, Image icon) : base(mlgLabel, icon)
        {
            QueryParams = new Dictionary<string, object>();
            SortKey = StringTable.GetSortOption1Key();
        }


        /// <summary>
        /// Creates every control once and wires each menu entry to its handler. It ends with
        /// ResetQuery so that QueryParams holds the title key LoadResults reads. It does not load
        /// anything itself; OnActivated's Reload does that right after.
        /// </summary>
        void BuildPage()
        {
            itemControl = new Panel() { Width = 100, Height = 50 };
            HintToolTip = new ToolTip() { IsBalloon = true };
            // The 8 px value is used as the left and top offset of the dropdown and navigator, and
            // again as the right margin in the Resize handler.
            const int TOP_LEFT = 8;
            Padding commonTablePadding = new Padding(TOP_LEFT);
            SortButton = ControlFactory.CreateRoundButton(StringTable.GetSortText(), 100, 32, 0, 0, ThemeColors.ReplyColor, Resources.sort);
            AnalyzeButton = ControlFactory.CreateRoundButton(StringTable.GetAnalyzeText(), 152, 32, 0, 0, default(Color?), Resources.group_objects);
            ExportButton = ControlFactory.CreateRoundButton(StringTable.GetExportText(), 100, 32, 0, 0, ThemeColors.SendColor, Resources.export);
            SortMenu = new ContextMenuBuilder();
            // Each sort entry captures a key from StringTable. ApplySort stores that key as
            // SortKey, so the choice also governs every later load, not just the rows on screen.
            SortMenu.AddItem(StringTable.GetSortOption1Text(), Resources.descending_sorting, new Action(() => ApplySort(StringTable.GetSortOption1Key())), Keys.None);
            SortMenu.AddItem(StringTable.GetSortOption2Text(), Resources.descending_sorting, new Action(() => ApplySort(StringTable.GetSortOption2Key())), Keys.None);
            SortMenu.AddItem(StringTable.GetRegnoText(), Resources.ascending_sorting, new Action(() => ApplySort(StringTable.GetRegnoKey())), Keys.None);
            SortMenu.AddItem(StringTable.GetString336(), Resources.ascending_sorting, new Action(() => ApplySort(StringTable.GetSortOption4Key())), Keys.None);
            SortMenu.AddItem(StringTable.GetBatchText(), Resources.ascending_sorting, new Action(() => ApplySort(StringTable.GetBatchKey())), Keys.None);
            SortMenu.AddItem(StringTable.GetGroupText(), Resources.ascending_sorting, new Action(() => ApplySort(StringTable.GetGroupKey())), Keys.None);
            AnalyzeMenu = new ContextMenuBuilder();
            AnalyzeMenu.AddItem(StringTable.GetOverallAnalysisText(), Resources.analyze, new Action(ShowOverallAnalysis), Keys.None);
            AnalyzeMenu.AddItem(StringTable.GetSubjectAnalysisText(), Resources.analyze, new Action(ShowSubjectAnalysis), Keys.None);
            AnalyzeMenu.AddItem(StringTable.GetResultAnalysisText(), Resources.analyze, new Action(ShowResultAnalysis), Keys.None);
            AnalyzeMenu.AddSeparator();
            // The Send submenu is added after the separator, so it sits below the three analysis
            // entries.
            AddSendMenu();
            ExportMenu = new ContextMenuBuilder();
            ExportMenu.AddItem(StringTable.GetExcelExportText(), Resources.xls_export, new Action(() => ExportResults(StringTable.GetExcelExtension())), Keys.None);
            ExportMenu.AddItem(StringTable.GetCsvExportText(), Resources.csv_export, new Action(() => ExportResults(StringTable.GetCsvExtension())), Keys.None);
            ExportMenu.AddItem(StringTable.GetTableViewText(), Resources.table, new Action(ShowColumnSelection), Keys.None);
            ExportMenu.AddItem(StringTable.GetPdfFilesText(), Resources.pdf_export, new Action(ExportPdfFiles), Keys.None);
            ExportMenu.AddItem(StringTable.GetPdfPagesText(), Resources.pdf_export, new Action(ExportPdfPages), Keys.None);
            FilterDropdown = new DropdownPanel();
            FilterDropdown.Panel().Top = TOP_LEFT;
            FilterDropdown.Panel().Left = TOP_LEFT;
            FilterDropdown.MenuBuilder().AddItem(StringTable.GetRecentText(), Resources.recent, new Action(ShowRecent), Keys.None);
            FilterDropdown.MenuBuilder().AddItem(StringTable.GetByRegnoText(), Resources.password, new Action(SearchByRegno), Keys.None);
            FilterDropdown.MenuBuilder().AddItem(StringTable.GetByNameText(), Resources.candidate, new Action(SearchByName), Keys.None);
            FilterDropdown.MenuBuilder().AddItem(StringTable.GetByGroupText(), Resources.group, new Action(SearchByGroup), Keys.None);
            FilterDropdown.MenuBuilder().AddItem(StringTable.GetByBatchText(), Resources.batch, new Action(SearchByBatch), Keys.None);
            // DateRangeMenu inserts preset range entries between the batch search and the custom
            // date entry. Each preset calls LoadDateRange with a title and start and end times.
            DateRangeMenu.AddPresetItems(FilterDropdown.MenuBuilder(), null, StringTable.GetResultsText(), new Action<string, int, int>(LoadDateRange));
            FilterDropdown.MenuBuilder().AddItem(StringTable.GetCustomDateText(), Resources.custom_date, new Action(SearchByCustomDate), Keys.None);
            FilterDropdown.AddButton(ExportButton);
            FilterDropdown.AddButton(AnalyzeButton);
            FilterDropdown.AddButton(SortButton);
            HintToolTip.SetToolTip(FilterDropdown.ToggleButton(), StringTable.GetFilterHintText());
            // Places the menu so its right edge lines up with the button's right edge, just below
            // it. For example, a 100-wide button and a 180-wide menu give an offset of (-80, 32).
            ExportButton.Click += delegate (object p1, EventArgs p2)
            {
                ExportMenu.ShowAt(ExportButton, new Point(ExportButton.Width - ExportMenu.ContextMenu().Width, ExportButton.Height));
            };
            AnalyzeButton.Click += delegate (object p1, EventArgs p2)
            {
                AnalyzeMenu.ShowAt(AnalyzeButton, new Point(AnalyzeButton.Width - AnalyzeMenu.ContextMenu().Width, AnalyzeButton.Height));
            };
            SortButton.Click += delegate (object p1, EventArgs p2)
            {
                SortMenu.ShowAt(SortButton, new Point(SortButton.Width - SortMenu.ContextMenu().Width, SortButton.Height));
            };
            itemControl.Controls.Add(FilterDropdown.Panel());
            ResultsView = new ResultsListView();
            // The navigator starts 4 px below the dropdown panel. Its width and height set here
            // are placeholders that the Resize handler replaces.
            ResultsNavigator = new PageNavigator() { Width = 100, Height = 50, Top = FilterDropdown.Panel().Bottom + 4, Left = TOP_LEFT };
            ResultsNavigator.ItemDirection = FlowDirection.LeftToRight;
            ResultsNavigator.PageSize = 10;
            // The navigator pages through ResultsView ten items at a time, so SetResults on the
            // view is what changes what the navigator shows.
            ResultsNavigator.Source = ResultsView;
            itemControl.Controls.Add(ResultsNavigator);
            // Stretches the navigator to the panel's right edge minus the 8 px margin, and down to
            // the bottom. For example, a 600 by 400 panel with the navigator at Left 8 gives a
            // width of 584 and a height of 400 minus its Top.
            itemControl.Resize += delegate (object p1, EventArgs p2)
            {
                ResultsNavigator.Width = itemControl.Width - ResultsNavigator.Left - TOP_LEFT;
                ResultsNavigator.Height = itemControl.Height - ResultsNavigator.Top;
                FilterDropdown.SetWidth(itemControl.Width);
            };
            // Seeds QueryParams with the recent-results title and empty filters, so the first
            // Reload shows recent results.
            ResetQuery(StringTable.GetRecentTitle());
        }

        /// <summary>
        /// The dictionary keys are the visible labels. OnSendOptionSelected gets the chosen label
        /// back and compares it with the same StringTable texts. These labels must therefore
        /// differ, or one entry would overwrite another here.
        /// </summary>
        void AddSendMenu()
        {
            Dictionary<string, Image> menuDict = new Dictionary<string, Image>();
            menuDict[StringTable.GetSmsText()] = Resources.sms;
            menuDict[StringTable.GetEmailText()] = Resources.send_email;
            menuDict[StringTable.GetPrintText()] = Resources.link;
            AnalyzeMenu.AddSubmenuItem(StringTable.GetSendText(), Resources.send, menuDict, new Action<string>(OnSendOptionSelected));
        }

        /// <summary>
        /// Builds the page only on the first activation, but reloads on every activation with the
        /// current QueryParams. The last filter chosen therefore survives leaving and returning to
        /// the page.
        /// </summary>
        public override void OnActivated()
        {
            if (itemControl == null) BuildPage();
            Reload();
        }

        public void Reload()
        {
            // Passes true, so the load shows no status panel item and no failure dialog.
            LoadResults(true);
        }

        void ShowResultAnalysis()
        {
            // The form found from itemControl is passed in, so the analysis is tied to the page's
            // window.
            ResultAnalysis emailDistributionForm = new ResultAnalysis(ResultsView.GetResults(), itemControl.FindForm());
            emailDistributionForm.ShowAnalysis();
        }

        private void ShowOverallAnalysis()
        {
            ResultAnalysis2 rf = new ResultAnalysis2(ResultsView.GetResults(), StringTable.GetString11(), StringTable.GetOverallAnalysisText());
            rf.ShowAnalysis();
        }

        /// <summary>
        /// Gathers the distinct question keys from all shown results. With none, it shows a
        /// message. With exactly one, it analyses that one directly. Otherwise it asks the user to
        /// pick one from a sorted combo box.
        /// </summary>
        void ShowSubjectAnalysis()
        {
            List<String> subjects = new List<String>();
            SubmissionStore responseContainer = new SubmissionStore();
            foreach (ResultTable rt in ResultsView.GetResults())
            {
                // Each result is decoded separately. Running Distinct after every AddRange keeps
                // the list free of repeats as it grows.
                QuizSession subjectsFromResult = responseContainer.DecodeResult(rt);
                subjects.AddRange(subjectsFromResult.GetQuestionKeys());
                subjects = subjects.Distinct().ToList();
            }

            if (subjects.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetNoSubjectText(), StringTable.GetSubjectAnalysisText(), StringTable.GetString11(), null, null);
                return;
            }
            // Sorting makes the combo order stable and decides which subject is preselected or
            // chosen when only one remains.
            subjects.Sort();
            if (subjects.Count == 1)
            {
                String subject = subjects[0];
                string outputFileBaseName = subject + StringTable.GetSubjectAnalysisSuffix();
                ResultAnalysis2 rf = new ResultAnalysis2(ResultsView.GetResults(), subject, outputFileBaseName);
                rf.ShowAnalysis();
                return;
            }
            // This point is reached only with two or more subjects, so subjects[0] below always
            // exists.
            ModalForm fm = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            fm.Title = StringTable.GetSubjectAnalysisText();
            var singleSelectCtrl = fm.AddComboField(StringTable.GetSubjectText(), subjects, 1F, subjects[0], false, StringTable.GetString11(), null).AsComboBox();
            fm.AddCancelButton(StringTable.GetString138());
            fm.AnimateOnClose = false;
            fm.PrependButton(StringTable.GetAnalyzeActionText(), null, delegate (object p1, EventArgs p2)
            {
                // The selected text is read before Dismiss closes the form. The analysis output
                // name is then built from the subject plus the StringTable suffix.
                string selectedSubject = singleSelectCtrl.Text;
                string outputFileBaseName = selectedSubject + StringTable.GetSubjectAnalysisSuffix();
                fm.Dismiss();
                ResultAnalysis2 rfInner = new ResultAnalysis2(ResultsView.GetResults(), selectedSubject, outputFileBaseName);
                rfInner.ShowAnalysis();
            }, StringTable.GetString11(), StringTable.GetString11());
            fm.ShowDialog();
        }

        void SendSms()
        {
            // ResultActions gets the owning form and no completion callback here. The PDF exports
            // do the reverse: no form, and a callback that shows a notification.
            ResultActions fed = new ResultActions(this.itemControl.FindForm(), null);
            fed.SendSms(ResultsView.GetResults());
        }

        void SendEmails()
        {
            ResultActions fed = new ResultActions(this.itemControl.FindForm(), null);
            fed.SendEmails(ResultsView.GetResults());
        }

        void PrintResults()
        {
            ResultActions fed = new ResultActions(this.itemControl.FindForm(), null);
            fed.PrintResults(ResultsView.GetResults());
        }

        /// <summary>
        /// Exports the shown results to a file of the given extension through ExcelExporter. An
        /// empty list shows a message instead of a save dialog.
        /// </summary>
        private void ExportResults(string extension)
        {
            string title = StringTable.GetExportTitle();
            if (ResultsView.ItemCount() == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetNoResultsText(), title, StringTable.GetString11(), null, null);
                return;
            }

            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.FileName = StringTable.GetResultsFileName() + extension;
            fileDialog.DefaultExt = extension;
            fileDialog.Title = StringTable.GetSaveDialogTitle();

            System.Windows.Forms.DialogResult dr = fileDialog.ShowDialog();

            ResultProcessor studentResultFile = new ResultProcessor();
            // Both OK and Yes count as confirmation. Any other result, such as Cancel, skips the
            // export without a message.
            if (dr == System.Windows.Forms.DialogResult.OK || dr == System.Windows.Forms.DialogResult.Yes)
            {
                // Rebuilds the path in the chosen folder, so whatever extension the user typed is
                // replaced by the one tied to the menu entry.
                string outputFile = Path.Combine(Path.GetDirectoryName(fileDialog.FileName), Path.GetFileNameWithoutExtension(fileDialog.FileName) + extension);
                // Excel and CSV exports both go through SaveRecords with the rows from
                // BuildResultRows. A false return leads to the failure dialog instead of the
                // notification.
                bool isSuccess  = ExcelExporter.SaveRecords(outputFile, studentResultFile.BuildResultRows(ResultsView.GetResults()), StringTable.GetResultsFileName());
                if (isSuccess)
                {
                    Notifier.ShowNotification(title, StringTable.GetExportSuccessText(), null);
                }
                else
                {
                    ControlFactory.ShowMessageDialog(StringTable.GetExportFailedText(), title, StringTable.GetString11(), null, null);
                }
            }
        }

        /// <summary>
        /// Shows the result rows in a grid, together with a checklist of columns that narrows the
        /// grid live. The print button prints the grid as currently narrowed.
        /// </summary>
        void ShowColumnSelection()
        {
            string title = StringTable.GetExportTitle();
            if (ResultsView.ItemCount() == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetNoResultsToExportText(), title, StringTable.GetString11(), null, null);
                return;
            }
            DataGridView sampleResultData = ControlFactory.CreateGrid(200, 400);


            ResultProcessor studentResultFile = new ResultProcessor();
            List<Dictionary<String, object>> outputRenderParams = studentResultFile.BuildResultRows(ResultsView.GetResults());



            List<String> colList = new List<string>();

            List<int> checkedColIdx = new List<int>();

            CheckedListBox colSelectionCtrl = new CheckedListBox() { Font = AppFonts.BaseFont, HorizontalScrollbar = true, Height = 60, CheckOnClick=true, MultiColumn=true};
            colSelectionCtrl.Items.AddRange(colList.ToArray());
            // Column names come from the keys of the first row, and every column starts checked.
            // The regno column is left out of the checklist because the ItemCheck handler always
            // keeps it.
            if (outputRenderParams.Count > 0)
            {
                int idx = 0;
                foreach (string col in outputRenderParams[0].Keys)
                {
                    if (col.Equals(StringTable.GetRegnoText(), StringComparison.OrdinalIgnoreCase)) continue;

                    colList.Add(col);
                    colSelectionCtrl.Items.Add(col, true);

                    checkedColIdx.Add(idx);
                    idx++;
                }
            }

            // The grid first shows every column, regno included, matching the all-checked list.
            sampleResultData.DataSource = ExcelExporter.ToDataTable(outputRenderParams);


            // ItemCheck fires before the check state changes. CheckedIndices therefore still holds
            // the old state, and evt.CurrentValue is the state being left. The clicked item is
            // dropped if it was checked and added if it was unchecked. For example, with A and B
            // checked, clicking B yields regno and A.
            colSelectionCtrl.ItemCheck += delegate(object p1, ItemCheckEventArgs evt)
            {
                List<string> checkedColumns = new List<string>();
                checkedColumns.Add(StringTable.GetRegnoText());

                foreach (int i in colSelectionCtrl.CheckedIndices)
                {
                    if (i == evt.Index && evt.CurrentValue.Equals(CheckState.Checked)) continue;

                    checkedColumns.Add(colSelectionCtrl.Items[i].ToString());
                }

                if (evt.CurrentValue.Equals(CheckState.Unchecked))
                {
                    checkedColumns.Add(colSelectionCtrl.Items[evt.Index].ToString());
                }

                // Builds trimmed copies of each row that keep only the selected keys, in each
                // row's own key order. The rows in outputRenderParams stay whole, so checking a
                // column again brings its data back.
                List<Dictionary<string, object>> batchResultCopies = new List<Dictionary<string, object>>();
                foreach (Dictionary<string, object> batchresult in outputRenderParams)
                {
                    Dictionary<string, object> selectedCols = new Dictionary<string, object>();
                    foreach (string col in batchresult.Keys)
                    {
                        if (checkedColumns.Contains(col))
                        {
                            selectedCols[col] = batchresult[col];
                        }
                    }

                    batchResultCopies.Add(selectedCols);
                }

                sampleResultData.DataSource = ExcelExporter.ToDataTable(batchResultCopies);


            };

            ModalForm fm = ControlFactory.CreateModal(ModalSize.LARGE, ModalSize.LARGE);
            fm.AddControlSized(colSelectionCtrl,1,0.2f,false,StringTable.GetString11());
            fm.AddControlSized(sampleResultData, 1,0.8f,true,StringTable.GetString11());

            fm.AddCancelButton(StringTable.GetString217());
            // The print action prints sampleResultData as it is at click time, so unchecked
            // columns are left out.
            fm.PrependButton(StringTable.GetString7(), null, delegate (object p1, EventArgs p2) { ExcelExporter.PrintGrid(sampleResultData, StringTable.GetPrintTitle(), StringTable.GetString11()); }, StringTable.GetString11(), StringTable.GetString11());
            fm.Title = StringTable.GetResultsFileName();

            fm.ShowDialog(this.itemControl.FindForm());

        }


        void ExportPdfFiles()
        {
            string title = StringTable.GetPdfFilesTitle();
            // The results are copied into a list so they can be counted. The notification callback
            // below reports that count.
            List<ResultTable> results = new List<ResultTable>(ResultsView.GetResults());
            if (results.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetNoResultsToExportText(), title, StringTable.GetString11(), null, null);
                return;
            }

            // No owner form is given, and the callback shows how many results were passed on. When
            // the callback runs is up to ResultActions.
            ResultActions fed = new ResultActions(null, new Action(() => Notifier.ShowNotification(title, string.Format(StringTable.GetExportedCountFormat(), results.Count), null)));
            fed.ExportFilesToFolder(results);
        }

        void ExportPdfPages()
        {
            string title = StringTable.GetPdfPagesTitle();
            List<ResultTable> results = new List<ResultTable>(ResultsView.GetResults());
            if (results.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetNoResultsToExportText(), title, StringTable.GetString11(), null, null);
                return;
            }

            ResultActions fed = new ResultActions(null, new Action(() => Notifier.ShowNotification(title, string.Format(StringTable.GetExportedCountFormat(), results.Count), null)));
            fed.ExportPagesToFolder(results);
        }

        /// <summary>
        /// Runs the current query through ResultProcessor and fills the view in the callback. With
        /// reComputeFlag false, a status panel item is shown while loading, and a failure shows a
        /// dialog. With true, the load is silent. Only LoadDateRange passes false.
        /// </summary>
        void LoadResults(bool reComputeFlag = true)
        {
            // Requires ResetQuery to have run first, or the title key is missing and the lookup
            // throws. BuildPage calls it before the first OnActivated reload.
            string sessionTitle = QueryParams[StringTable.GetString139()].ToString();
            // While loading, the label shows the bare title; the count is added only on success.
            FilterDropdown.SelectedLabel().Text = sessionTitle;
            ResultProcessor processor = new ResultProcessor();
            // Clearing first means old rows never remain under a new title. On failure the list
            // stays empty.
            ResultsView.SetResults(new List<ResultTable>());

            string statusItem = StringTable.GetString11();

            if (!reComputeFlag)
            {
                statusItem = StatusPanel.GetInstance().AddItem(sessionTitle, Resources.filter_edit, ItemAlignment.Center, null);
            }
            // The callback removes the status item on both success and failure before anything
            // else, so the item does not stay on the panel.
            processor.ApplySubmissionData(QueryParams, new Action<OperationResult>(delegate (OperationResult result)
            {
                if (!reComputeFlag)
                {
                    StatusPanel.GetInstance().RemoveItem(statusItem);
                }
                if (result.IsSuccess())
                {
                    List<ResultTable> results = (List<ResultTable>)result.GetPayload();
                    // Sorts with the SortKey current when the callback runs, so a sort picked
                    // during a load still applies.
                    results = processor.SortResults(results, SortKey);
                    // The label becomes the title, the count prefix, the count formatted by
                    // StringTable, and a closing text.
                    FilterDropdown.SelectedLabel().Text = sessionTitle + StringTable.GetCountPrefix() + results.Count.ToString(StringTable.GetCountFormat()) + StringTable.GetString174();
                    ResultsView.SetResults(results);
                    return;
                }
                if (!reComputeFlag)
                {
                    ControlFactory.ShowMessageDialog(result.GetMessage(), StringTable.GetLoadFailedTitle(), StringTable.GetString11(), null, null);
                }
            }));
        }

        /// <summary>
        /// Overwrites the title and every filter key (regno, group, batch, start and end time), so
        /// no criterion from an earlier search carries into the next one. Callers then set only the
        /// keys their search needs.
        /// </summary>
        Dictionary<string, object> ResetQuery(string sessionTitle = "")
        {
            QueryParams[StringTable.GetString139()] = sessionTitle;
            QueryParams[StringTable.GetRegnoKey()] = StringTable.GetString11();
            QueryParams[StringTable.GetGroupKey()] = StringTable.GetString11();
            QueryParams[StringTable.GetBatchKey()] = StringTable.GetString11();
            QueryParams[StringTable.GetStartTimeKey()] = (int)0;
            QueryParams[StringTable.GetEndTimeKey()] = (int)0;

            return QueryParams;
        }

        /// <summary>
        /// Clears all filters under the recent-results title and reloads silently.
        /// </summary>
        void ShowRecent()
        {
            ResetQuery(StringTable.GetRecentTitle());
            LoadResults(true);
        }


        void SearchByRegno()
        {
            string title = StringTable.GetByRegnoTitle();
            ModalForm fm = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            // The validator is built from the regno keys known to CandidateRepository.
            // ValidateInputs below must pass before the form closes.
            FieldValidator allCandidatesCtrl = FieldValidator.CreateRegnoFromList(CandidateRepository.CandidatesByRegno.Keys.ToArray(), false, StringTable.GetUnknownRegnoText(), false);
            fm.AddTextField(StringTable.GetRegnoText(), 1F, StringTable.GetString11(), false, StringTable.GetRegnoKey(), allCandidatesCtrl);
            fm.Title = title;
            fm.AddCancelButton(StringTable.GetString138());
            fm.PrependButton(StringTable.GetSearchText(), null, delegate (object p1, EventArgs p2)
            {
                // Invalid input leaves the form open, so the user can correct it.
                if (!fm.ValidateInputs()) return;
                fm.Dismiss();
                Dictionary<string, string> values = fm.CollectValues();
                ResetQuery(title);
                QueryParams[StringTable.GetRegnoKey()] = values[StringTable.GetRegnoKey()];
                LoadResults(true);
            }, StringTable.GetString11(), StringTable.GetString11());
            fm.ShowDialog(itemControl.FindForm());
        }

        void SearchByName()
        {
            string title = StringTable.GetByNameTitle();
            ModalForm fm = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            // The name is later read straight from this text box rather than through
            // CollectValues.
            var nameElementCtrl = fm.AddTextField(StringTable.GetNameText(), 1F, StringTable.GetString11(), false, StringTable.GetString11(), null).InnerTextBox();

            // Autocomplete offers every candidate name held by CandidateRepository.
            AutoCompleteStringCollection studentNames = new AutoCompleteStringCollection();
            foreach (CandidateTable ri in CandidateRepository.CandidatesByRegno.Values)
            {
                studentNames.Add(ri.Name);
            }
            nameElementCtrl.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            nameElementCtrl.AutoCompleteSource = AutoCompleteSource.CustomSource;
            nameElementCtrl.AutoCompleteCustomSource = studentNames;

            fm.Title = title;
            fm.AddCancelButton(StringTable.GetString138());
            fm.PrependButton(StringTable.GetSearchText(), null, delegate (object p1, EventArgs p2)
            {
                string name = nameElementCtrl.Text.Trim();
                // A blank or whitespace-only name is ignored, and the form stays open.
                if (string.IsNullOrEmpty(name)) return;

                List<string> regnos = new List<string>();
                foreach (CandidateTable candidate in CandidateRepository.CandidatesByRegno.Values)
                {
                    // Names must match in full, ignoring case. Every candidate sharing the name
                    // adds a regno, and all of them are joined with a separator into the single
                    // regno filter below.
                    if (name.Equals(candidate.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        regnos.Add(candidate.Regno);
                    }
                }

                if (regnos.Count == 0)
                {
                    // With no match, the form closes without animation before the message dialog
                    // appears.
                    fm.AnimateOnClose = false;
                    fm.Dismiss();
                    ControlFactory.ShowMessageDialog(StringTable.GetNameNotFoundText(), title, StringTable.GetString11(), null, null);
                    return;
                }

                fm.Dismiss();
                ResetQuery(title);
                QueryParams[StringTable.GetRegnoKey()] = string.Join(StringTable.GetString33(), regnos);
                LoadResults(true);
            }, StringTable.GetString11(), StringTable.GetString11());
            fm.ShowDialog(itemControl.FindForm());
        }



        void SearchByGroup()
        {
            string title = StringTable.GetByGroupTitle();

            // With no group names from the sync service, only a message is shown, and no form is
            // opened.
            List<string> batches = ServiceLocator.GetSyncService().GetClassNames(false);

            if (batches.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetNoGroupsText(), title, StringTable.GetString11(), null, null);
                return;
            }

            ModalForm fm = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);

            fm.AddComboField(StringTable.GetGroupText(), batches, 1F, batches[0], false, StringTable.GetGroupKey(), null);
            fm.Title = title;
            fm.AddCancelButton(StringTable.GetString138());
            fm.PrependButton(StringTable.GetSearchText(), null, delegate (object p1, EventArgs p2)
            {
                // The combo box preselects the first group, so this read is normally non-empty. An
                // empty value keeps the form open.
                string group = fm.CollectValues()[StringTable.GetGroupKey()];
                if (string.IsNullOrEmpty(group)) return;
                fm.Dismiss();
                // The title wraps the group name in a prefix and suffix, so the dropdown label
                // names the group searched for.
                ResetQuery(StringTable.GetGroupTitlePrefix() + group + StringTable.GetGroupTitleSuffix());
                QueryParams[StringTable.GetGroupKey()] = group;
                LoadResults(true);
            }, StringTable.GetString11(), StringTable.GetString11());
            fm.ShowDialog(itemControl.FindForm());
        }


        void SearchByBatch()
        {
            string title = StringTable.GetByBatchTitle();
            ModalForm fm = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);

            fm.AddTextField(StringTable.GetBatchText(), 1F, StringTable.GetString11(), false, StringTable.GetBatchKey(), FieldValidator.CreateRegno(StringTable.GetBatchText(), false));

            fm.Title = title;
            fm.AddCancelButton(StringTable.GetString138());
            fm.PrependButton(StringTable.GetSearchText(), null, delegate (object p1, EventArgs p2)
            {
                if (!fm.ValidateInputs()) return;
                fm.Dismiss();
                Dictionary<string, string> values = fm.CollectValues();
                ResetQuery(title);
                // Only the batch filter is set; ResetQuery cleared the others.
                QueryParams[StringTable.GetBatchKey()] = values[StringTable.GetBatchKey()];
                LoadResults(true);
            }, StringTable.GetString11(), StringTable.GetString11());
            fm.ShowDialog(itemControl.FindForm());
        }


        /// <summary>
        /// Callback for the date presets. The given text becomes the title, and s and e become the
        /// start and end times. It loads with reComputeFlag false, so a status item and any failure
        /// dialog are shown.
        /// </summary>
        void LoadDateRange(string fn, int s, int e)
        {
            ResetQuery(fn);
            QueryParams[StringTable.GetStartTimeKey()] = s;
            QueryParams[StringTable.GetEndTimeKey()] = e;
            LoadResults(false);
        }

        /// <summary>
        /// Combines optional regno, group and batch fields with a date range in one query. The
        /// group combo box appears only when group names exist.
        /// </summary>
        void SearchByCustomDate()
        {
            ModalForm fm = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.LARGE);
            fm.AddTextField(StringTable.GetRegnoText(), 1F, StringTable.GetString11(), false, StringTable.GetRegnoKey(), null).Caption(StringTable.GetRegnoHintText());

            List<string> batches = ServiceLocator.GetSyncService().GetClassNames(false);
            if (batches.Count > 0)
            {
                fm.AddComboField(StringTable.GetGroupText(), batches, 1F, batches[0], false, StringTable.GetGroupKey(), null);
            }
            fm.AddTextField(StringTable.GetBatchText(), 1F, StringTable.GetString11(), false, StringTable.GetBatchKey(), FieldValidator.CreateRegno(StringTable.GetBatchText(), false));

            // The first picker is the start of the range and the second is the end, as used below.
            var datePickers = ControlFactory.AddDateRangeRows(fm);

            fm.Title = StringTable.GetCustomDateText();
            fm.AddCancelButton(StringTable.GetString138());
            fm.PrependButton(StringTable.GetSearchText(), null, delegate (object p1, EventArgs p2)
            {
                fm.Dismiss();
                // Each picked date is turned into whole seconds through Common.CSharpToPhPTime, so
                // 86400 below is one day.
                int startTime = (int)Common.CSharpToPhPTime(datePickers[0].Value.ToFileTime());
                int endTime = (int)Common.CSharpToPhPTime(datePickers[1].Value.ToFileTime());
                // Widens the range to whole days. The start is floored to a multiple of 86400, and
                // the end is moved to the last second of its day. For example, 100000 becomes
                // 86400 as a start and 172799 as an end. Integer division truncates toward zero,
                // so this holds for non-negative values.
                startTime = startTime / 86400 * 86400;
                endTime = endTime / 86400 * 86400 + 86399;
                Dictionary<string, string> values = fm.CollectValues();
                ResetQuery(StringTable.GetCustomDateTitle());
                // Copies each collected field over the reset values using the field keys (regno,
                // group if shown, batch). The times are set afterwards so that nothing collected
                // can override them.
                foreach (string key in values.Keys)
                {
                    QueryParams[key] = values[key];
                }
                QueryParams[StringTable.GetStartTimeKey()] = startTime;
                QueryParams[StringTable.GetEndTimeKey()] = endTime;
                LoadResults(true);
            }, StringTable.GetString11(), StringTable.GetString11());
            fm.ShowDialog(itemControl.FindForm());
        }

        /// <summary>
        /// Re-sorts the rows already shown without running a new query. Storing the key makes later
        /// loads use the same order.
        /// </summary>
        private void ApplySort(string v)
        {
            SortKey = v;
            ResultProcessor studentResultFile = new ResultProcessor();
            List<ResultTable> filtered_results = studentResultFile.SortResults(ResultsView.GetResults(), SortKey);
            ResultsView.SetResults(filtered_results);
        }

        public override string GetName()
        {
            return StringTable.GetResultsText();
        }

        /// <summary>
        /// Dispatches by comparing the chosen label with the texts used in AddSendMenu. A label
        /// matching none of them does nothing.
        /// </summary>
        void OnSendOptionSelected(string btnText)
        {
            if (btnText.Equals(StringTable.GetSmsText()))
            {
                SendSms();
                return;
            }

            if (btnText.Equals(StringTable.GetEmailText())){
                SendEmails();
                return;
            }

            if (btnText.Equals(StringTable.GetPrintText()))
            {
                PrintResults();
                return;
            }
        }
    }
}
