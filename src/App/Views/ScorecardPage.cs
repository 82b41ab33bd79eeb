/*
 * Runs a scorecard list page that filters, sorts, exports and reports on candidate scorecards. On
 * first activation, menuPanel builds the controls: a filter dropdown, sort, analyze and export
 * buttons, and a paged grid. Each filter action clears the shared reportOptions dictionary through
 * resetFilter, writes its own criteria into it, then calls showData. showData hands the criteria
 * to ScorecardService with a callback that sorts the result by currentFilter and fills the grid.
 * Sorting, export, report and messaging actions work on whatever scorecards the grid holds, so
 * they reflect the last load and sort. menuPanel must run before any load, because showData reads
 * controls and the title entry that it creates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NiceViews;
using Lib;
using TestCentre;
using TestCentre.Properties;
using Support;
using Alerts;
using Charting;
using App.Services;
using Svg.Elements;
using PageNavigator = Alerts.PageNavigator;
using ControlFactory = Charting.ControlFactory;
using CandidateRepository = App.Services.CandidateRepository;

namespace App.Views
{
    partial class ScorecardPage : PageItemBase
    {
        /// <summary>
        /// Starts with empty criteria; the title and filter keys are only seeded later, by
        /// resetFilter at the end of menuPanel. currentFilter starts at the first sort key, so the
        /// first load is ordered by it.
        /// </summary>
        public ScorecardPage(string title, Image icon) : base(title, icon)
        {
            reportOptions = new Dictionary<string, object>();
            currentFilter = StringTable.SortKey1();
        }

        /// <summary>
        /// Builds every control once; OnActivated calls it only while mainPanel is still null. The
        /// 100x50 starting size is replaced by the Resize handler below once the panel is laid out.
        /// </summary>
        private void menuPanel()
        {
            mainPanel = new Panel() { Width = 100, Height = 50 };

            toolTip = new ToolTip() { IsBalloon = true };

            // Shared spacing: the command bar is offset by it, the grid is inset by it on the left
            // and right, and the grid sits half of it (4) below the command bar.
            const int padding = 8;

            sortButton = ControlFactory.CreateRoundButton(StringTable.SortButtonText(), 100, 32, 0, 0, ThemeColors.ReplyColor, Resources.sort);

            // The analyze button is wider than the other two (152 against 100) and is given no
            // colour (null).
            groupButton = ControlFactory.CreateRoundButton(StringTable.AnalyzeButtonText(), 152, 32, 0, 0, null, Resources.group_objects);

            exportButton = ControlFactory.CreateRoundButton(StringTable.ExportButtonText(), 100, 32, 0, 0, ThemeColors.SendColor, Resources.export);

            sortMenu = new ContextMenuBuilder();

            // Each sort item only passes a key to sortScorecards. That key is stored in
            // currentFilter, so later reloads in showData keep the chosen order.
            sortMenu.AddItem(StringTable.SortOption1Text(), Resources.descending_sorting, () => sortScorecards(StringTable.SortKey1()), Keys.None);

            sortMenu.AddItem(StringTable.SortOption2Text(), Resources.descending_sorting, () => sortScorecards(StringTable.SortKey2()), Keys.None);

            sortMenu.AddItem(StringTable.RegnoLabel(), Resources.ascending_sorting, () => sortScorecards(StringTable.RegnoKey()), Keys.None);

            sortMenu.AddItem(StringTable.GetString336(), Resources.ascending_sorting, () => sortScorecards(StringTable.SortKey4()), Keys.None);

            sortMenu.AddItem(StringTable.BatchLabel(), Resources.ascending_sorting, () => sortScorecards(StringTable.BatchKey()), Keys.None);

            sortMenu.AddItem(StringTable.SessionLabel(), Resources.ascending_sorting, () => sortScorecards(StringTable.SessionKey()), Keys.None);

            analyzeMenu = new ContextMenuBuilder();

            analyzeMenu.AddItem(StringTable.ReportSettingsText(), Resources.analyze, () => showReportSettings(), Keys.None);

            analyzeMenu.AddSeparator();

            // The messaging submenu comes after the separator, so it must be added after the
            // report settings item.
            addCommunicationMenu();

            exportMenu = new ContextMenuBuilder();

            exportMenu.AddItem(StringTable.ExportXlsText(), Resources.xls_export, () => exportScores(StringTable.XlsExtension()), Keys.None);

            exportMenu.AddItem(StringTable.ExportCsvText(), Resources.csv_export, () => exportScores(StringTable.CsvExtension()), Keys.None);

            // Unlike the two items above, this one opens a column picker with a preview grid
            // instead of saving a file straight away.
            exportMenu.AddItem(StringTable.ExportColumnsText(), Resources.table, () => exportXls(), Keys.None);

            exportMenu.AddItem(StringTable.PrintReportsText(), Resources.pdf_export, () => exportPdf(), Keys.None);

            exportMenu.AddItem(StringTable.ExportReportsText(), Resources.pdf_export, () => batchPdf(), Keys.None);

            commandBar = new DropdownPanel();

            commandBar.Panel().Top = padding; commandBar.Panel().Left = padding;

            commandBar.MenuBuilder().AddItem(StringTable.FilterRecentText(), Resources.recent, () => filterRecently(), Keys.None);

            commandBar.MenuBuilder().AddItem(StringTable.FilterRegnoText(), Resources.password, () => filterPassword(), Keys.None);

            commandBar.MenuBuilder().AddItem(StringTable.FilterCandidateText(), Resources.candidate, () => filterCandidate(), Keys.None);

            commandBar.MenuBuilder().AddItem(StringTable.FilterSessionText(), Resources.group, () => filterGroup(), Keys.None);

            commandBar.MenuBuilder().AddItem(StringTable.FilterBatchText(), Resources.batch, () => filterBatch(), Keys.None);

            // Preset date ranges call applyDateRange with their title and integer start and end.
            // That is the only filter path that loads with silent set to false, so it is the only
            // one that shows a status item and an error dialog.
            DateRangeMenu.AddPresetItems(commandBar.MenuBuilder(), null, StringTable.PageTitle(), (title, start, end) => applyDateRange(title, start, end));

            commandBar.MenuBuilder().AddItem(StringTable.CustomDateText(), Resources.custom_date, () => filterTime(), Keys.None);

            commandBar.AddButton(exportButton);
            commandBar.AddButton(groupButton);
            commandBar.AddButton(sortButton);

            toolTip.SetToolTip(commandBar.ToggleButton(), StringTable.FilterTip());

            // The menu's x offset is the button width minus the menu width, so their right edges
            // line up and the menu opens just under the button. Example: a 100-wide button and a
            // 180-wide menu give x = -80.
            exportButton.Click += (paramSender, paramEvent) => { exportMenu.ShowAt(exportButton, new Point(exportButton.Width - exportMenu.ContextMenu().Width, exportButton.Height)); };

            groupButton.Click += (paramSender, paramEvent) => { analyzeMenu.ShowAt(groupButton, new Point(groupButton.Width - analyzeMenu.ContextMenu().Width, groupButton.Height)); };

            sortButton.Click += (paramSender, paramEvent) => { sortMenu.ShowAt(sortButton, new Point(sortButton.Width - sortMenu.ContextMenu().Width, sortButton.Height)); };

            mainPanel.Controls.Add(commandBar.Panel());

            // The grid is created here, and every later action reads its scorecards through
            // GetScorecards.
            scorecardGrid = new ScorecardListView();

            gridPanel = new PageNavigator() { Width = 100, Height = 50, Top = commandBar.Panel().Bottom + padding / 2, Left = padding };

            // The navigator pages the grid ten items at a time, laid out left to right. Setting
            // Source to scorecardGrid ties later SetScorecards calls to what it pages.
            gridPanel.ItemDirection = FlowDirection.LeftToRight; gridPanel.PageSize = 10;
            gridPanel.Source = scorecardGrid;

            mainPanel.Controls.Add(gridPanel);

            // Keeps the grid filling the panel. Example: at width 800 the grid is 800 - 8 - 8 =
            // 784 wide and reaches from its top down to the panel bottom. The command bar spans
            // the full width.
            mainPanel.Resize += (paramSender, paramEvent) =>
            {
                gridPanel.Width = mainPanel.Width - gridPanel.Left - padding;
                gridPanel.Height = mainPanel.Height - gridPanel.Top;
                commandBar.SetWidth(mainPanel.Width);
            };

            // Seeds every key that showData and the filters rely on. Without it, the first
            // showData lookup of the title key would throw KeyNotFoundException.
            resetFilter(StringTable.RecentFilterTitle());
        }

        private void addCommunicationMenu()
        {
            // Maps each submenu label to its icon. The callback receives the clicked label, and
            // onCommunicationMenu compares it with these same StringTable texts, so the two places
            // must stay in step.
            Dictionary<string, Image> imgMap = new Dictionary<string, Image>();
            imgMap[StringTable.SmsMenuText()] = Resources.sms;
            imgMap[StringTable.CopyLinkMenuText()] = Resources.link;
            analyzeMenu.AddSubmenuItem(StringTable.SendMenuText(), Resources.send, imgMap, (string paramMenu) => onCommunicationMenu(paramMenu));
        }

        /// <summary>
        /// Builds the UI lazily the first time the page is shown, then reloads on every activation
        /// with the current criteria.
        /// </summary>
        public override void OnActivated()
        {
            if (mainPanel == null)
            {
                menuPanel();
            }

            Refresh();
        }

        /// <summary>
        /// Reloads with silent set to true, so a failed load leaves the grid empty and shows no
        /// dialog.
        /// </summary>
        public void Refresh()
        {
            showData(true);
        }

        private void showReportSettings()
        {
            // Passes the scorecards currently in the grid and the owning form. Show opens the
            // dialog without blocking this page.
            ReportSettingsDialog settingsBox = new ReportSettingsDialog(scorecardGrid.GetScorecards(), mainPanel.FindForm());
            settingsBox.Show();
        }

        private void sendSms()
        {
            // The null second argument means no completion callback, unlike exportPdf and
            // batchPdf, which pass a notification.
            ScorecardDialogs scorecardDialogs = new ScorecardDialogs(mainPanel.FindForm(), null);
            scorecardDialogs.ComposeSmsForCandidates(scorecardGrid.GetScorecards());
        }

        private void printReports()
        {
            ScorecardDialogs scorecardDialogs = new ScorecardDialogs(mainPanel.FindForm(), null);
            // Hands over the current grid contents, so the report covers the active filter and
            // sort order.
            scorecardDialogs.PrintReports(scorecardGrid.GetScorecards());
        }

        /// <summary>
        /// paramExtension comes from the export menu, one of two StringTable extensions. An empty
        /// grid stops here with a message, before any file dialog opens.
        /// </summary>
        private void exportScores(string paramExtension)
        {
            string errMsg = StringTable.ScoreExportTitle();
            if (scorecardGrid.ItemCount() == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.NoRecordsMessage(), errMsg, StringTable.GetString11(), null, null);
                return;
            }

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = StringTable.ExportTitle() + paramExtension;
            dlg.DefaultExt = paramExtension;
            dlg.Title = StringTable.SaveDialogTitle();
            // Both OK and Yes are accepted below; any other result ends the method without writing
            // anything.
            DialogResult result = dlg.ShowDialog();//弹出保存路径选择窗口
            ScorecardService scorecardService = new ScorecardService();
            if (result == DialogResult.OK || result == DialogResult.Yes)//如果点击的确定
            {
                // Rebuilds the path from the chosen folder and the base name plus paramExtension,
                // so any extension typed in the dialog is replaced. Example: a typed name
                // "scores.txt" becomes "scores" followed by paramExtension.
                string path = Path.Combine(Path.GetDirectoryName(dlg.FileName), Path.GetFileNameWithoutExtension(dlg.FileName) + paramExtension);
                // SaveRecords reports success as a bool. Success raises a notification, and
                // failure shows a dialog under the same title.
                if (ExcelExporter.SaveRecords(path, scorecardService.BuildExportRows(scorecardGrid.GetScorecards()), StringTable.ExportTitle()))
                {
                    Notifier.ShowNotification(errMsg, StringTable.ExportDoneMessage(), null);
                }
                else
                {
                    ControlFactory.ShowMessageDialog(StringTable.ExportFailedMessage(), errMsg, StringTable.GetString11(), null, null);
                }
            }
        }

        /// <summary>
        /// Opens a modal with a column checklist above a preview grid. Toggling a column rebuilds
        /// the preview, and the export button prints whatever columns the preview shows at that
        /// moment.
        /// </summary>
        private void exportXls()
        {
            string errMsg = StringTable.ScoreExportTitle();

            if (scorecardGrid.ItemCount() == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.NoDataMessage(), errMsg, StringTable.GetString11(), null, null);
                return;
            }

            DataGridView dtForm = ControlFactory.CreateGrid(200, 400);
            ScorecardService scorecardService = new ScorecardService();
            // Each row is a dictionary keyed by column name, so the keys of the first row define
            // the available columns.
            var listDatasource = scorecardService.BuildExportRows(scorecardGrid.GetScorecards());

            List<string> listField = new List<string>();
            List<int> listFieldLimit = new List<int>();

            //将序号列设置为checkbox
            CheckedListBox checkedListBox = new CheckedListBox
            {
                Font = AppFonts.BaseFont,
                HorizontalScrollbar = true,
                Height = 60,
                CheckOnClick = true,
                MultiColumn = true
            };
            checkedListBox.Items.AddRange(listField.ToArray());

            // With no rows, the checklist stays empty and the preview is bound to an empty list.
            if (listDatasource.Count > 0)
            {
                int m = 0;
                foreach (string key in listDatasource[0].Keys)
                {
                    // The regno column is left out of the checklist because clickListField always
                    // adds it back, so it cannot be hidden.
                    if (key.Equals(StringTable.RegnoLabel(), StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    listField.Add(key);
                    checkedListBox.Items.Add(key, true);
                    listFieldLimit.Add(m);
                    m++;
                }
            }

            // The preview first shows every column, which matches every checklist item starting
            // checked.
            dtForm.DataSource = ExcelExporter.ToDataTable(listDatasource);

            // ItemCheck fires before the item's state changes, so e.CurrentValue is the old state.
            // A toggled item that is currently checked is being unchecked and is skipped; one that
            // is currently unchecked is being checked and is added after the loop. Example:
            // columns A, B and C are checked and B is unchecked, so the result is regno, A, C.
            void clickListField(object sender, ItemCheckEventArgs e)
            {
                List<string> listColumns = new List<string>();
                //将序号列加入，刷新之后第一列始终为序号列
                listColumns.Add(StringTable.RegnoLabel());

                foreach (int i in checkedListBox.CheckedIndices)
                {
                    // if case for when the user checks/unchecks the item at e.Index,
                    // since the checkedListBox1.CheckedIndices collection
                    // is not updated until AFTER the ItemCheck event is raised
                    if (i == e.Index)
                    {
                        if (e.CurrentValue.Equals(System.Windows.Forms.CheckState.Checked))
                        {
                            continue;
                        }
                    }
                    listColumns.Add(checkedListBox.Items[i].ToString());
                }
                if (e.CurrentValue.Equals(System.Windows.Forms.CheckState.Unchecked))
                {
                    listColumns.Add(checkedListBox.Items[e.Index].ToString());
                }
                // Each row keeps only the chosen keys. Column order follows the row's own key
                // order, not the order of listColumns.
                List<Dictionary<string, object>> IfiltList = new List<Dictionary<string, object>>();
                foreach (Dictionary<string, object> map in listDatasource)
                {
                    Dictionary<string, object> IfiltMap = new Dictionary<string, object>();
                    foreach (string key in map.Keys)
                    {
                        if (listColumns.Contains(key))
                        {
                            IfiltMap[key] = map[key];
                        }
                    }
                    IfiltList.Add(IfiltMap);
                }
                // Every toggle binds a fresh DataTable, replacing the previous preview.
                dtForm.DataSource = ExcelExporter.ToDataTable(IfiltList);

            }

            checkedListBox.ItemCheck += clickListField;

            // PrintGrid reads the grid at click time, so it exports exactly the columns left
            // checked.
            void handleExportClick(object sender, EventArgs e) { ExcelExporter.PrintGrid(dtForm, StringTable.ColumnExportTitle(), StringTable.GetString11()); }

            ModalForm formConfigDate = ControlFactory.CreateModal(ModalSize.LARGE, ModalSize.LARGE);
            // The checklist takes 20% of the modal height and the preview takes the remaining 80%.
            formConfigDate.AddControlSized(checkedListBox, 1f, 0.2f, false, StringTable.GetString11());
            formConfigDate.AddControlSized(dtForm, 1f, 0.8f, true, StringTable.GetString11());

            formConfigDate.AddCancelButton(StringTable.GetString217());

            formConfigDate.PrependButton(StringTable.GetString7(), null, handleExportClick, StringTable.GetString11(), StringTable.GetString11());

            formConfigDate.Title = StringTable.ExportTitle();
            // Runs modally over the main form, so the local handlers stay wired only while it is
            // open.
            formConfigDate.ShowDialog(mainPanel.FindForm());
        }

        /// <summary>
        /// Copies the grid scorecards into a new list; the completion callback reports that list's
        /// Count through ReportCountFormat. An empty list stops with a message.
        /// </summary>
        private void exportPdf()
        {
            String strName = StringTable.PrintReportsTitle();
            List<ScorecardTable> listScorecard = new List<ScorecardTable>(scorecardGrid.GetScorecards());
            if (listScorecard.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.NoDataMessage(), strName, StringTable.GetString11(), null, null);
                return;
            }
            ScorecardDialogs scorecardDialogs = new ScorecardDialogs(null, () =>
            {
                Notifier.ShowNotification(strName, String.Format(StringTable.ReportCountFormat(), listScorecard.Count), null);
            });
            // PickFolderAndPrint receives the same list whose count the notification reports.
            scorecardDialogs.PickFolderAndPrint(listScorecard);
        }

        /// <summary>
        /// Same flow as exportPdf, but it uses PickFolderAndExport and its own title.
        /// </summary>
        private void batchPdf()
        {
            String strName = StringTable.ExportReportsTitle();
            List<ScorecardTable> listScorecard = new List<ScorecardTable>(scorecardGrid.GetScorecards());
            if (listScorecard.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.NoDataMessage(), strName, StringTable.GetString11(), null, null);
                return;
            }
            ScorecardDialogs scorecardDialogs = new ScorecardDialogs(null, () =>
            {
                Notifier.ShowNotification(strName, String.Format(StringTable.ReportCountFormat(), listScorecard.Count), null);
            });
            scorecardDialogs.PickFolderAndExport(listScorecard);
        }

        /// <summary>
        /// Reads the title from reportOptions, so resetFilter must have run first. The grid is
        /// cleared before loading so rows from the old filter do not stay visible. With silent set
        /// to false, a status item shows during the load and a failure message is shown.
        /// </summary>
        private void showData(bool silent = true)
        {
            String filterTitle = reportOptions[StringTable.GetString139()].ToString();
            commandBar.SelectedLabel().Text = filterTitle;
            ScorecardService scorecardService = new ScorecardService();
            scorecardGrid.SetScorecards(new List<ScorecardTable>());
            // The placeholder is only replaced by the id that AddItem returns when silent is
            // false, and RemoveItem is only called in that same case, so the placeholder is never
            // removed.
            String statusItem = StringTable.GetString11();
            if (!silent)
            {
                statusItem = StatusPanel.GetInstance().AddItem(filterTitle, Resources.filter_edit, Lib.ItemAlignment.Center, null);
            }
            scorecardService.SaveResultsBatch(reportOptions, (OperationResult result) =>
            {
                if (!silent)
                {
                    StatusPanel.GetInstance().RemoveItem(statusItem);
                }
                if (result.IsSuccess())
                {
                    // The payload is cast to List<ScorecardTable>; a payload of another type would
                    // throw here.
                    List<ScorecardTable> listScorecard = (List<ScorecardTable>)result.GetPayload();
                    listScorecard = scorecardService.SortScorecards(listScorecard, currentFilter);
                    // The label becomes the title, a separator, the count formatted with
                    // CountFormat, and a suffix, all from StringTable.
                    commandBar.SelectedLabel().Text = filterTitle + StringTable.FilterCountSeparator() + listScorecard.Count.ToString(StringTable.CountFormat()) + StringTable.GetString174();
                    scorecardGrid.SetScorecards(listScorecard);
                    return;
                }
                if (!silent)
                {
                    ControlFactory.ShowMessageDialog(result.GetMessage(), StringTable.LoadErrorTitle(), StringTable.GetString11(), null, null);
                }
            });
        }

        /// <summary>
        /// Every filter calls this before writing its own criteria, so the regno, session, batch
        /// and time values from an earlier filter do not carry over; both times go back to 0. None
        /// of the shown callers use the returned dictionary.
        /// </summary>
        private Dictionary<string, object> resetFilter(string title = "")
        {
            reportOptions[StringTable.GetString139()] = title;
            reportOptions[StringTable.RegnoKey()] = StringTable.GetString11();
            reportOptions[StringTable.SessionKey()] = StringTable.GetString11();
            reportOptions[StringTable.BatchKey()] = StringTable.GetString11();
            reportOptions[StringTable.StartTimeKey()] = 0;
            reportOptions[StringTable.EndTimeKey()] = 0;
            return reportOptions;
        }

        private void filterRecently()
        {
            resetFilter(StringTable.RecentFilterTitle());
            showData(true);
        }

        /// <summary>
        /// The validator accepts only regnos that are keys of
        /// CandidateRepository.CandidatesByRegno. Invalid input keeps the form open and nothing
        /// loads.
        /// </summary>
        private void filterPassword()
        {
            String title = StringTable.RegnoFilterTitle();
            ModalForm form = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            FieldValidator validator = FieldValidator.CreateRegnoFromList(CandidateRepository.CandidatesByRegno.Keys.ToArray(), false, StringTable.RegnoFormat(), false);
            form.AddTextField(StringTable.RegnoLabel(), 1f, StringTable.GetString11(), false, StringTable.RegnoKey(), validator);
            form.Title = title;
            form.AddCancelButton(StringTable.GetString138());
            form.PrependButton(StringTable.SearchButtonText(), null, (paramSender, paramEvent) =>
            {
                if (!form.ValidateInputs())
                {
                    return;
                }
                form.Dismiss();
                // Values are read by field key, so RegnoKey here must match the key given to
                // AddTextField above.
                Dictionary<string, string> values = form.CollectValues();
                resetFilter(title);
                reportOptions[StringTable.RegnoKey()] = values[StringTable.RegnoKey()];
                showData(true);
            }, StringTable.GetString11(), StringTable.GetString11());
            form.ShowDialog(mainPanel.FindForm());
        }

        /// <summary>
        /// Suggests names from all known candidates. A search compares names case-insensitively and
        /// collects the regno of every match, so candidates that share a name all appear in the
        /// result.
        /// </summary>
        private void filterCandidate()
        {
            String title = StringTable.CandidateFilterTitle();
            ModalForm form = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            TextBox nameBox = form.AddTextField(StringTable.CandidateNameLabel(), 1f, StringTable.GetString11(), false, StringTable.GetString11(), null).InnerTextBox();
            AutoCompleteStringCollection names = new AutoCompleteStringCollection();
            foreach (CandidateTable candidate in CandidateRepository.CandidatesByRegno.Values)
            {
                names.Add(candidate.Name);
            }
            nameBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            nameBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            nameBox.AutoCompleteCustomSource = names;
            form.Title = title;
            form.AddCancelButton(StringTable.GetString138());
            form.PrependButton(StringTable.SearchButtonText(), null, (paramSender, paramEvent) =>
            {
                String name = nameBox.Text.Trim();
                if (String.IsNullOrEmpty(name))
                {
                    // A blank name does nothing and leaves the form open.
                    return;
                }
                List<string> regnos = new List<string>();
                foreach (CandidateTable candidate in CandidateRepository.CandidatesByRegno.Values)
                {
                    if (name.Equals(candidate.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        regnos.Add(candidate.Regno);
                    }
                }
                if (regnos.Count == 0)
                {
                    // No match closes the form without its close animation, then shows the
                    // not-found message; the criteria and grid stay as they were.
                    form.AnimateOnClose = false;
                    form.Dismiss();
                    ControlFactory.ShowMessageDialog(StringTable.CandidateNotFoundMessage(), title, StringTable.GetString11(), null, null);
                    return;
                }
                form.Dismiss();
                resetFilter(title);
                // Several regnos are joined with the StringTable separator into the single regno
                // entry. Example: two matching candidates give two regnos joined by that
                // separator.
                reportOptions[StringTable.RegnoKey()] = String.Join(StringTable.GetString33(), regnos);
                showData(true);
            }, StringTable.GetString11(), StringTable.GetString11());
            form.ShowDialog(mainPanel.FindForm());
        }

        /// <summary>
        /// Session names come from the sync service. With none available, a message is shown and no
        /// form opens. The combo preselects the first session.
        /// </summary>
        private void filterGroup()
        {
            String title = StringTable.SessionFilterTitle();
            List<string> sessions = ServiceLocator.GetSyncService().GetClassNames(false);
            if (sessions.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.NoSessionsMessage(), title, StringTable.GetString11(), null, null);
                return;
            }
            ModalForm form = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            form.AddComboField(StringTable.SessionLabel(), sessions, 1f, sessions[0], false, StringTable.SessionKey(), null);
            form.Title = title;
            form.AddCancelButton(StringTable.GetString138());
            form.PrependButton(StringTable.SearchButtonText(), null, (paramSender, paramEvent) =>
            {
                String session = form.CollectValues()[StringTable.SessionKey()];
                if (String.IsNullOrEmpty(session))
                {
                    return;
                }
                form.Dismiss();
                // The title is built from a prefix, the session name and a suffix, instead of
                // using a fixed filter title.
                resetFilter(StringTable.SessionTitlePrefix() + session + StringTable.SessionTitleSuffix());
                reportOptions[StringTable.SessionKey()] = session;
                showData(true);
            }, StringTable.GetString11(), StringTable.GetString11());
            form.ShowDialog(mainPanel.FindForm());
        }

        private void filterBatch()
        {
            String title = StringTable.BatchFilterTitle();
            ModalForm form = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            // The batch field uses the regno-style validator created with the batch label, and
            // ValidateInputs below enforces it.
            form.AddTextField(StringTable.BatchLabel(), 1f, StringTable.GetString11(), false, StringTable.BatchKey(), FieldValidator.CreateRegno(StringTable.BatchLabel(), false));
            form.Title = title;
            form.AddCancelButton(StringTable.GetString138());
            form.PrependButton(StringTable.SearchButtonText(), null, (paramSender, paramEvent) =>
            {
                if (!form.ValidateInputs())
                {
                    return;
                }
                form.Dismiss();
                Dictionary<string, string> values = form.CollectValues();
                resetFilter(title);
                reportOptions[StringTable.BatchKey()] = values[StringTable.BatchKey()];
                showData(true);
            }, StringTable.GetString11(), StringTable.GetString11());
            form.ShowDialog(mainPanel.FindForm());
        }

        /// <summary>
        /// Both bounds arrive as ints from the preset menu and replace the 0 values that
        /// resetFilter wrote. The load is not silent, so failures are shown.
        /// </summary>
        private void applyDateRange(string title, int start, int end)
        {
            resetFilter(title);
            reportOptions[StringTable.StartTimeKey()] = start;
            reportOptions[StringTable.EndTimeKey()] = end;
            showData(false);
        }

        /// <summary>
        /// Combines an optional regno, a session (the combo only appears when sessions exist), a
        /// batch and a date range into one query.
        /// </summary>
        private void filterTime()
        {
            ModalForm form = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.LARGE);
            form.AddTextField(StringTable.RegnoLabel(), 1f, StringTable.GetString11(), false, StringTable.RegnoKey(), null).Caption(StringTable.RegnoOptionalHint());
            List<string> sessions = ServiceLocator.GetSyncService().GetClassNames(false);
            if (sessions.Count > 0)
            {
                form.AddComboField(StringTable.SessionLabel(), sessions, 1f, sessions[0], false, StringTable.SessionKey(), null);
            }
            form.AddTextField(StringTable.BatchLabel(), 1f, StringTable.GetString11(), false, StringTable.BatchKey(), FieldValidator.CreateRegno(StringTable.BatchLabel(), false));
            var dateRange = ControlFactory.AddDateRangeRows(form);
            form.Title = StringTable.CustomDateText();
            form.AddCancelButton(StringTable.GetString138());
            form.PrependButton(StringTable.SearchButtonText(), null, (paramSender, paramEvent) =>
            {
                form.Dismiss();
                // Each picked date goes through ToFileTime, then Common.CSharpToPhPTime, and the
                // result is cast to int.
                int start = (int)Common.CSharpToPhPTime(dateRange[0].Value.ToFileTime());
                int end = (int)Common.CSharpToPhPTime(dateRange[1].Value.ToFileTime());
                // Integer division rounds both bounds down to a multiple of 86400, and the end is
                // then pushed to the last value of its block. Example: start 100000 becomes 86400,
                // and end 100000 becomes 86400 + 86399 = 172799.
                start = start / 86400 * 86400;
                end = end / 86400 * 86400 + 86399;
                Dictionary<string, string> values = form.CollectValues();
                resetFilter(StringTable.CustomDateTitle());
                // Each collected value overwrites the entry with the same key in reportOptions.
                // The time bounds are written after the loop, so they win over any collected entry
                // under those keys.
                foreach (string key in values.Keys)
                {
                    reportOptions[key] = values[key];
                }
                reportOptions[StringTable.StartTimeKey()] = start;
                reportOptions[StringTable.EndTimeKey()] = end;
                showData(true);
            }, StringTable.GetString11(), StringTable.GetString11());
            form.ShowDialog(mainPanel.FindForm());
        }

        /// <summary>
        /// Re-sorts only what the grid already holds, with no reload. The stored key makes later
        /// loads in showData use the same order.
        /// </summary>
        private void sortScorecards(string sortKey)
        {
            currentFilter = sortKey;
            ScorecardService scorecardService = new ScorecardService();
            List<ScorecardTable> listScorecard = scorecardService.SortScorecards(scorecardGrid.GetScorecards(), currentFilter);
            scorecardGrid.SetScorecards(listScorecard);
        }

        /// <summary>
        /// This title also labels the preset date items added in menuPanel.
        /// </summary>
        public override string GetName()
        {
            return StringTable.PageTitle();
        }

        /// <summary>
        /// Compares the clicked label with the texts used as keys in addCommunicationMenu; a label
        /// that matches neither does nothing.
        /// </summary>
        private void onCommunicationMenu(String paramMenu)
        {
            if (paramMenu.Equals(StringTable.SmsMenuText()))
            {
                sendSms();
            }
            else if (paramMenu.Equals(StringTable.CopyLinkMenuText()))
            {
                printReports();
            }
        }
    }
}
