/*
 * A candidate management page that builds its controls on first show, then lets the user add, look
 * up, filter, import and export the candidates listed in a table. Every filter action goes through
 * the shared FormValues dictionary. It first resets the dictionary with SetupFilter, then
 * overrides one or two entries, then calls RefreshPanel, which passes the whole dictionary to the
 * data service's Search and loads the result into the table view. Imports run through the data
 * service behind a loading form and end in a completion callback. Exports read whatever the table
 * currently holds. A candidate cache subscription schedules a delayed reload on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Linq;
using a;
using b;
using c;
using d;
using Lib;
using TestCentre;
using TestCentre.Properties;
using Widgets;

namespace CandidateForms
{
	/// <summary>
	/// A page whose controls are created lazily. mainPanel stays null until the first OnShow, and
	/// OnShow uses that null check to decide whether InitPanel must run.
	/// </summary>
	class CandidateView : PageBase
	{
        private ButtonFlowPanel tableLayout;
        private ButtonMenu importMenu;
        private ButtonMenu smsMenu;
        private ButtonMenu exportMenu;
        private ActionToolbar actionBar;
        private CandidateTableView tableView;
        private ToolButton sendButton;
        private ToolButton exportButton;
        private CandidateGrid candidateGrid;
        /// <summary>
        /// Current search criteria: display text, filter value, filter type and a min/max marks
        /// range. RefreshPanel reads the text entry with the indexer, so SetupFilter must have
        /// filled the keys before the first refresh.
        /// </summary>
        private Dictionary<string, object> FormValues;
        private ToolTip tooltip;

        /// <summary>
        /// Only the filter dictionary is created here. Controls wait until the page is first shown.
        /// </summary>
        public CandidateView(string name, Image icon) : base(name, icon)
		{
			FormValues = new Dictionary<string, object>();
		}

		/// <summary>
		/// Builds the whole page once, in order: toolbar buttons, action bar with filter menu and
		/// search field, send/export buttons, then the table. Later positions depend on earlier
		/// ones, because tops are computed from the Bottom of controls already placed.
		/// </summary>
		private void InitPanel()
		{
            mainPanel = new Panel { Width = 100, Height = 50 };

            // Spacing unit: buttons get margin / 2 = 8 px of right padding, the toolbar row is at
            // least 32 + 16 / 8 = 34 px high, and the action bar is indented 16 + 8 = 24 px.
            int margin = 16;

            var ctrlContainer = new FlowLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                FlowDirection = FlowDirection.LeftToRight,
                Left = 32,
                Top = margin,
            };
            tooltip = new ToolTip();
            tooltip.IsBalloon = true;

            mainPanel.Controls.Add(ctrlContainer);

            var height = 32;
            var space = new Padding(0, 0, margin / 2, 0);
            ToolButton addButton = DialogFactory.MakeButton(AppStrings.TextAdd(), 100, height, 0, 0,
                ButtonColors.Primary, Resources.add);
            addButton.Margin = space;
            addButton.Click += delegate { ShowNewCandidateForm(); };
                
            ctrlContainer.Controls.Add(addButton);

            // The manual-entry grid gets one column per key of an empty candidate's export data.
            // Every column is typed as string, so typed values reach ImportManuallyEnter as text.
            var fieldTypes = new Dictionary<string, Type>();
            foreach (var key in (new CandidateTable()).ToExportData(null).Keys)
            {
                fieldTypes[key] = typeof(string);
            }

            // The grid hands its entered rows to ImportManuallyEnter. That method reopens or
            // closes this same grid depending on the save result.
            candidateGrid = new CandidateGrid(fieldTypes, AppStrings.TextAddCandidate(), ImportManuallyEnter, AppStrings.TextOk());

            ToolButton importButton = DialogFactory.MakeButton(AppStrings.TextImport(), 120, height, 0, 0,
                ButtonColors.Highlight, Resources.import);
            importButton.Margin = space;
            importButton.ConfigArrow(8);

            importMenu = new ButtonMenu();
            importMenu.Add(AppStrings.TextExcelFile(), Resources.xls_import,
                ImportExcelFile, Keys.None);

            importMenu.Add(AppStrings.TextCsv(), Resources.csv_import,
                ImportCsvFile, Keys.None);

            importMenu.Add(AppStrings.TextManualEnter(), Resources.table,
                () => candidateGrid.Open(mainPanel.FindForm()), Keys.None);

            importMenu.Add(AppStrings.TextSyncDataBase(), Resources.link,
                ImportFromDatabase, Keys.None);

            // The menu opens just below the button: the point is relative to the button, at x = 0
            // and y = its height.
            importButton.Click += delegate
            {
                importMenu
                .Show(importButton, new Point(0, importButton.Height));
            };
            ctrlContainer.Controls.Add(importButton);

            ToolButton editButton = DialogFactory.MakeButton(AppStrings.TextEdit(), 100, height, 0, 0,
                ButtonColors.Secondary, Resources.edit);
            editButton.ConfigArrow(8);
            editButton.Margin = space;
            editButton.Click += delegate { CheckCandidate(); };
            ctrlContainer.Controls.Add(editButton);

            ctrlContainer.MinimumSize = new Size(0, height + margin / 8);

            actionBar = new ActionToolbar();
            actionBar.GetGrid().Top = ctrlContainer.Bottom + margin;
            actionBar.GetGrid().Left = margin + margin / 2;
            mainPanel.Controls.Add(actionBar.GetGrid());

            actionBar.GetMenu().Add(AppStrings.TextCandidateStatus(), Resources.candidate,
                ShowAllCandidates, Keys.None);

            actionBar.GetMenu().Add(AppStrings.TextPasswordStatus(), Resources.password,
                ShowPasswordFilter, Keys.None);

            actionBar.GetMenu().Add(AppStrings.TextRegistration(), Resources.candidate,
                ShowNameSearch, Keys.None);

            actionBar.GetMenu().Add(AppStrings.TextCandidateGroup(), Resources.group,
                ShowGroupFilter, Keys.None);

            LabelHelper.MakeTextField(actionBar.GetMenu(), null, AppStrings.TextSearch(), SearchChanged);

            sendButton = DialogFactory.MakeButton(AppStrings.TextSendStudentCredential(), 100, 32, 0, 0,
                null, Resources.send);
            smsMenu = new ButtonMenu();
            smsMenu.Add(AppStrings.TextExportToSms(), Resources.sms,
                () => CandidateEditorService.ShowTable(tableView.GetData(), mainPanel.FindForm()), Keys.None);
            // The menu's right edge lines up with the button's right edge. With a 100 px button
            // and a 160 px strip, x = 100 - 160 = -60.
            sendButton.Click += delegate
            {
                smsMenu.Show(sendButton,
                    new Point(sendButton.Width - smsMenu.GetStrip().Width, sendButton.Height));
            };
            tooltip.SetToolTip(actionBar.GetContentPanel(), AppStrings.TextSendCredentialTip());

            exportButton = DialogFactory.MakeButton(AppStrings.TextExport(), 100, 32, 0, 0,
               ButtonColors.Highlight, Resources.export);
            exportButton.ConfigArrow(8);
            exportButton.Font = ButtonFonts.SmallBold;
            actionBar.AddButton(exportButton);
            actionBar.AddButton(sendButton);

            exportMenu = new ButtonMenu();
            exportMenu.Add(AppStrings.TextExportExcel(), Resources.xls_import,
                () => ExportFile(AppStrings.TextExcelExtension()), Keys.None);

            exportMenu.Add(AppStrings.TextExportCsv(), Resources.csv_import,
                () => ExportFile(AppStrings.TextCsvExtension()), Keys.None);

            exportMenu.Add(AppStrings.TextBrowserView(), Resources.table,
                ExportAsBrowser, Keys.None);

            exportButton.Click += delegate
            {
                exportMenu.Show(exportButton,
                    new Point(exportButton.Width - exportMenu.GetStrip().Width, exportButton.Height));
            };

            tableLayout = new ButtonFlowPanel
            {
                Width = 100,
                Height = 50,
                Top = actionBar.GetGrid().Bottom + 4,
                Left = margin
            };
            tableLayout.SetFlowDirection(FlowDirection.LeftToRight);
            tableView = new CandidateTableView();
            tableLayout.AddItem(tableView);
            mainPanel.Controls.Add(tableLayout);

            // Keeps the table filling the remaining area. On an 800 px wide panel, the width
            // becomes 800 - 16 - 16 = 768, and the height is whatever lies below the table's top.
            mainPanel.Resize += delegate
            {
                tableLayout.Width = mainPanel.Width - tableLayout.Left - margin;
                tableLayout.Height = mainPanel.Height - tableLayout.Top;

                actionBar.SetWidth(mainPanel.Width);
            };

            // The cache callback is marshalled onto mainPanel's thread with Invoke before
            // scheduling, so the delayed reload starts from the UI thread.
            CandidateCache.Subscribe(AppStrings.TextCandidateDataModifier(),
                () => mainPanel.Invoke(new MethodInvoker(ScheduleReload)));

            // Seeds every filter key with the "all candidates" label, so the Reload that OnShow
            // runs right after InitPanel finds them present.
            SetupFilter(AppStrings.TextAllCandidates());
		}

        /// <summary>
        /// Defers the refresh through Scheduler.RunLater with a delay of 1000 instead of reloading
        /// inside the cache notification.
        /// </summary>
        private void ScheduleReload()
        {
            Scheduler.RunLater(OnReloadTimer, 1000);
        }

        /// <summary>
        /// Reload is always silent, so an empty result after a background change never pops up a
        /// dialog.
        /// </summary>
        private void Reload()
        {
            RefreshPanel(true);
        }

        private void ShowNewCandidateForm()
        {
            CandidateEditorService.CreateEditor(null, null).ShowDialog(Widgets.AppContext.Instance().GetMainForm());
        }

        /// <summary>
        /// Opens the editor for a candidate number. If the number is not in the cache, it reloads
        /// the cache once and looks again, showing a field error if the number is still missing.
        /// </summary>
        private void CheckCandidate()
        {
            var checkDialog = DialogFactory.MakeModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.SMALL);
            var nameInput = checkDialog.AddInputField(AppStrings.TextCandidateNumber(), 1.0f, AppStrings.TextBlank(), false,
                AppStrings.TextBlank(), FieldDescriptor.Create(AppStrings.TextLoading(), false));
            checkDialog.AddActionButtons(AppStrings.TextCancel());
            // The OK button lives in a one-element array. The click handler refers to the button
            // that AddListBoxRow returns only after the handler is passed in, and a plain local
            // would not be definitely assigned at that point.
            var checkButtons = new ToolButton[1];
            checkButtons[0] = checkDialog.AddListBoxRow(AppStrings.TextOk(), null, (sender, e) =>
            {
                if (!checkDialog.ValidateInputs())
                    return;
                string candidateKey = nameInput.GetValue();
                // Opening goes through checkDialog.Invoke, so the same action works from both the
                // click handler and the cache reload callback.
                Action onLoaded = () => checkDialog.Invoke(new MethodInvoker(() =>
                {
                    checkDialog.CloseModal();
                    CandidateEditorService.CreateEditor(CandidateCache.Candidates[candidateKey], null)
                        .ShowDialog(Widgets.AppContext.Instance().GetMainForm());
                }));
                // Fast path: a cached candidate opens immediately, without touching the cache.
                if (CandidateCache.Candidates.ContainsKey(candidateKey))
                {
                    onLoaded();
                    return;
                }
                // OK stays disabled while the cache reloads, so repeated clicks cannot start
                // overlapping reloads. The callback re-enables it before doing anything else.
                checkButtons[0].Enabled = false;
                CandidateCache.Reload(result => checkDialog.Invoke(new MethodInvoker(() =>
                {
                    checkButtons[0].Enabled = true;
                    if (!CandidateCache.Candidates.ContainsKey(candidateKey))
                    {
                        nameInput.SetErrorText(AppStrings.TextCandidateNotFound());
                        nameInput.ShowError(true);
                        return;
                    }
                    onLoaded();
                })));
            }, AppStrings.TextBlank(), AppStrings.TextBlank());
            checkDialog.AddBlankRow(AppStrings.TextCheckCandidate());
            checkDialog.ShowDialog(Widgets.AppContext.Instance().GetMainForm());
        }

        /// <summary>
        /// Runs the search with the full FormValues dictionary and replaces the table contents. The
        /// "no candidates" dialog appears only when silent is false and the result is empty. Every
        /// call in this class passes true.
        /// </summary>
        private void RefreshPanel(bool silent = true)
        {
            string text = FormValues[AppStrings.KeyText()].ToString();
            // The search field is overwritten with the stored text. After a menu filter, that text
            // is the filter's label, such as the all-candidates text, not what the user typed.
            actionBar.GetSearchField().Text = text;
            List<CandidateTable> candidates = ServiceLocator.GetDataService().Search(FormValues);
            tableView.SetData(candidates);
            if (!silent && candidates.Count == 0)
            {
                DialogFactory.ShowText(AppStrings.TextNoCandidatesFound(), text, AppStrings.TextBlank(), null, null);
            }
        }

        /// <summary>
        /// Resets all five criteria: the given display text, blank filter and filter type, and a
        /// 0/0 marks range. Callers must call this before setting their own entries, because it
        /// overwrites them.
        /// </summary>
        private Dictionary<string, object> SetupFilter(string value = "")
        {
            FormValues[AppStrings.KeyText()] = value;
            FormValues[AppStrings.KeyFilter()] = AppStrings.TextBlank();
            FormValues[AppStrings.KeyFilterType()] = AppStrings.TextBlank();
            FormValues[AppStrings.KeyMinMarks()] = 0;
            FormValues[AppStrings.KeyMaxMarks()] = 0;
            return FormValues;
        }

        /// <summary>
        /// Filters by an entered password. An empty input leaves the dialog open. Otherwise the
        /// label goes into the text entry and the entered text into the filter entry.
        /// </summary>
        private void ShowPasswordFilter()
        {
            var passwordDialog = DialogFactory.MakeModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.SMALL);
            var passwordInput = passwordDialog.AddInputField(AppStrings.TextPassword(), 1.0f, AppStrings.TextBlank(), false,
                AppStrings.TextBlank(), null);
            passwordDialog.AddActionButtons(AppStrings.TextCancel());
            passwordDialog.AddListBoxRow(AppStrings.TextOk(), null, (sender, e) =>
            {
                if (string.IsNullOrEmpty(passwordInput.GetText()))
                    return;
                passwordDialog.CloseModal();
                SetupFilter(AppStrings.TextPasswordFilter());
                FormValues[AppStrings.KeyFilter()] = passwordInput.GetText();
                RefreshPanel(true);
            }, AppStrings.TextBlank(), AppStrings.TextBlank());
            passwordDialog.AddBlankRow(AppStrings.TextPasswordStatus());
            passwordDialog.ShowDialog(mainPanel.FindForm());
        }

        /// <summary>
        /// Filters by group. With no groups the method returns before showing any dialog. Otherwise
        /// the first group is preselected.
        /// </summary>
        private void ShowGroupFilter()
        {
            var dataService = ServiceLocator.GetDataService();
            var groupDialog = DialogFactory.MakeModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.SMALL);
            var groupCombo = groupDialog.AddInputField(AppStrings.TextGroup(), dataService.GetGroups(false), 1.0f,
                AppStrings.TextBlank(), false, AppStrings.TextBlank(), null);
            if (groupCombo.GetComboBox().Items.Count == 0)
            {
                return;
            }
            groupCombo.GetComboBox().SelectedIndex = 0;
            groupDialog.AddActionButtons(AppStrings.TextCancel());
            groupDialog.AddListBoxRow(AppStrings.TextOk(), null, (sender, e) =>
            {
                if (string.IsNullOrEmpty(groupCombo.GetText()))
                    return;
                groupDialog.CloseModal();
                // The display text wraps the group name in a prefix and suffix. The raw group name
                // goes separately into the filter-type entry used by the search.
                SetupFilter(AppStrings.TextGroupPrefix() + groupCombo.GetText() + AppStrings.TextGroupSuffix());
                FormValues[AppStrings.KeyFilterType()] = groupCombo.GetText();
                RefreshPanel(true);
            }, AppStrings.TextBlank(), AppStrings.TextBlank());
            groupDialog.AddBlankRow(AppStrings.TextCandidateGroup());
            groupDialog.ShowDialog(mainPanel.FindForm());
        }

        /// <summary>
        /// Search-field callback. Unlike the menu filters, it keeps the typed text as the search
        /// text and also applies the given marks range.
        /// </summary>
        private void SearchChanged(string text, int minMarks, int maxMarks)
        {
            SetupFilter(text);
            FormValues[AppStrings.KeyMinMarks()] = minMarks;
            FormValues[AppStrings.KeyMaxMarks()] = maxMarks;
            RefreshPanel(true);
        }

        private void ShowAllCandidates()
        {
            SetupFilter(AppStrings.TextAllCandidates());
            RefreshPanel(true);
        }

        /// <summary>
        /// Finds candidates by exact name. Names from the cache feed the autocomplete, and every
        /// candidate whose name matches is collected.
        /// </summary>
        private void ShowNameSearch()
        {
            string name = AppStrings.TextSearchByName();
            var nameDialog = DialogFactory.MakeModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.SMALL);
            TextBox nameTextBox = nameDialog.AddInputField(AppStrings.TextName(), 1.0f, AppStrings.TextBlank(), false,
                AppStrings.TextBlank(), null).GetTextBox();
            var suggestions = new AutoCompleteStringCollection();
            foreach (CandidateTable candidate in CandidateCache.Candidates.Values)
            {
                suggestions.Add(candidate.Name);
            }
            nameTextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            nameTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            nameTextBox.AutoCompleteCustomSource = suggestions;
            nameDialog.AddBlankRow(name);
            nameDialog.AddActionButtons(AppStrings.TextCancel());
            nameDialog.AddListBoxRow(AppStrings.TextFind(), null, (sender, e) =>
            {
                // The match is on trimmed input and ignores case. For example, " ann lee " matches
                // both "Ann Lee" and "ANN LEE", and both registration numbers are kept.
                string text = nameTextBox.Text.Trim();
                if (string.IsNullOrEmpty(text))
                    return;
                var regNumbers = new List<string>();
                foreach (CandidateTable candidate in CandidateCache.Candidates.Values)
                {
                    if (text.Equals(candidate.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        regNumbers.Add(candidate.Regno);
                    }
                }
                // With no match the dialog is closed with a false result before the message is
                // shown, so the filter and table stay unchanged.
                if (regNumbers.Count == 0)
                {
                    nameDialog.SetResult(false);
                    nameDialog.CloseModal();
                    DialogFactory.ShowText(AppStrings.TextNoCandidatesFound(), name, AppStrings.TextBlank(), null, null);
                    return;
                }
                nameDialog.CloseModal();
                SetupFilter(name);
                // Matching registration numbers are joined into one string with the list
                // separator. The search receives them as the filter value.
                FormValues[AppStrings.KeyFilter()] = string.Join(AppStrings.TextListSeparator(), regNumbers);
                RefreshPanel(true);
            }, AppStrings.TextBlank(), AppStrings.TextBlank());
            nameDialog.ShowDialog(mainPanel.FindForm());
        }

        /// <summary>
        /// Builds the page only on first show, but reloads on every show, so returning to the page
        /// re-runs the current filter.
        /// </summary>
        public override void OnShow()
        {
            if (mainPanel == null)
            {
                InitPanel();
            }
            Reload();
        }

        /// <summary>
        /// Imports an Excel file chosen by the user. Both OK and Yes count as acceptance. The
        /// loading form is shown before Import starts and is hidden in Import's completion
        /// callback, before the result is reported.
        /// </summary>
        private void ImportExcelFile()
        {
            var database = ServiceLocator.GetDataService();
            var fileDialog = new OpenFileDialog
            {
                Filter = AppStrings.TextFilterExcelFile(),
                Title = AppStrings.TextImportExcelFile()
            };

            var result = fileDialog.ShowDialog();
            if (result == DialogResult.OK || result == DialogResult.Yes)
            {
                var progress = FilterService.Instance().ShowLoadingForm(AppStrings.TextImporting(), Resources.xls_import,
                    ItemAlignment.Center, null);
                string fileName = fileDialog.FileName;
                database.Import(fileName, msg =>
                {
                    FilterService.Instance().HideLoadingForm(progress);
                    OnImportingCompleted(msg);
                });
            }
        }

        /// <summary>
        /// Same flow as the Excel import, with a CSV file filter and icon. Both call the same
        /// Import with only the file name.
        /// </summary>
        private void ImportCsvFile()
        {
            var database = ServiceLocator.GetDataService();
            var fileDialog = new OpenFileDialog
            {
                Filter = AppStrings.TextFilterCsvFile(),
                Title = AppStrings.TextImportCsvFile()
            };

            var result = fileDialog.ShowDialog();
            if (result == DialogResult.OK || result == DialogResult.Yes)
            {
                var progress = FilterService.Instance().ShowLoadingForm(AppStrings.TextImporting(), Resources.csv_import,
                    ItemAlignment.Center, null);
                string fileName = fileDialog.FileName;
                database.Import(fileName, msg =>
                {
                    FilterService.Instance().HideLoadingForm(progress);
                    OnImportingCompleted(msg);
                });
            }
        }

        /// <summary>
        /// A failed import shows its message in a dialog. A successful one shows a notification
        /// instead.
        /// </summary>
        private void OnImportingCompleted(LoadResult msg)
        {
            string text = AppStrings.TextImportCompleted();
            if (!msg.Ok())
            {
                DialogFactory.ShowText(msg.GetMessage(), text, AppStrings.TextBlank(), null, null);
                return;
            }
            MessageService.ShowNotification(text, msg.GetMessage(), null);
        }

        /// <summary>
        /// Turns each grid row dictionary into a CandidateTable via SetProperty and writes the
        /// whole list in one WriteData call.
        /// </summary>
        private void ImportManuallyEnter(List<Dictionary<string, string>> valArray)
        {
            var list = new List<CandidateTable>();
            foreach (var dict in valArray)
            {
                var row = new CandidateTable();
                row.SetProperty(dict);
                list.Add(row);
            }

            string title = AppStrings.TextAddCompleted();
            var database = ServiceLocator.GetDataService();
            var result = database.WriteData(list, AppStrings.TextBlank());
            // If the write fails, the user is notified and the grid is reopened so the entries can
            // be corrected and resubmitted.
            if (!result.Ok())
            {
                MessageService.ShowNotification(title, result.GetMessage(), null);
                candidateGrid.Open(mainPanel.FindForm());
                return;
            }
            // The rows returned by the write are cast to List<CandidateTable> and added to the
            // cache. The notification shows the write's message. The grid closes only if the cache
            // update also succeeded and reopens otherwise.
            CandidateCache.AddCandidates((List<CandidateTable>)result.GetData(), loaded =>
            {
                MessageService.ShowNotification(title, result.GetMessage(), null);
                if (!loaded.Ok())
                {
                    candidateGrid.Open(mainPanel.FindForm());
                    return;
                }
                candidateGrid.Close();
            });
        }

        /// <summary>
        /// The database sync entry only opens a HelpView. Nothing is imported here.
        /// </summary>
        private void ImportFromDatabase()
        {
            var helpView = new HelpView(AppStrings.TextBlank(), null);
            helpView.Open();
        }

        /// <summary>
        /// Saves the rows currently shown in the table, so the active filter decides what is
        /// exported. An empty table is reported and nothing is written.
        /// </summary>
        private void ExportFile(string extension)
        {
            string title = AppStrings.TextExportCandidates();
            if (tableView.GetElementCount() == 0)
            {
                DialogFactory.ShowText(AppStrings.TextNoStudentsToExport(),
                    title, AppStrings.TextBlank(), null, null);
                return;
            }
            var saveFileDialog = new SaveFileDialog
            {
                FileName = AppStrings.TextCandidatesFileName() + extension,
                DefaultExt = extension,
                Title = AppStrings.TextExportTitle()
            };
            var result = saveFileDialog.ShowDialog();
            if (result == DialogResult.OK || result == DialogResult.Yes)
            {
                // The file name is rebuilt so its extension matches the chosen menu entry. For
                // example, "C:\out\list.txt" with ".csv" becomes "C:\out\list.csv".
                string fileName = Path.Combine(Path.GetDirectoryName(saveFileDialog.FileName),
                    Path.GetFileNameWithoutExtension(saveFileDialog.FileName) + extension);

                BaseTable[] data = tableView.GetData().ToArray();

                // The Excel and CSV entries both reach this same SaveToExcelFile call. Only the
                // file name passed in differs.
                if (ExportService.SaveToExcelFile(fileName, data, AppStrings.TextExportCandidatesList()))
                {
                    MessageService.ShowNotification(title, AppStrings.TextExportSuccessful(), null);
                }
                else
                {
                    DialogFactory.ShowText(AppStrings.TextExportFailed(), title, AppStrings.TextBlank(), null, null);
                }
            }
        }

        /// <summary>
        /// Shows the current table rows as a DataTable in a large modal grid instead of writing a
        /// file. An empty table is reported first.
        /// </summary>
        private void ExportAsBrowser()
        {
            string title = AppStrings.TextExportCandidates();
            if (tableView.GetElementCount() == 0)
            {
                DialogFactory.ShowText(AppStrings.TextNoStudentsToExport(),
                    title, AppStrings.TextBlank(), null, null);
                return;
            }
            var dataGridTable = DialogFactory.MakeDataGridView(200, 400);
            DataGridView dataGrid = dataGridTable;
            BaseTable[] data = tableView.GetData().ToArray();
            dataGrid.DataSource = ExportService.ToDataTable(data);
            var modal = DialogFactory.MakeModal(NiceViews.ModalSize.LARGE, NiceViews.ModalSize.LARGE);
            modal.AddInputField(dataGridTable, 1.0f, true, AppStrings.TextBlank());
            modal.AddActionButtons(AppStrings.TextClose());
            modal.AddBlankRow(AppStrings.TextExportCandidatesList());
            modal.ShowDialog(mainPanel.FindForm());
        }

        /// <summary>
        /// Returns the same string that InitPanel uses as the key for the candidate cache
        /// subscription.
        /// </summary>
        public override string GetTitle()
        {
            return AppStrings.TextCandidateDataModifier();
        }

        /// <summary>
        /// Target of the delayed reload scheduled by ScheduleReload. It performs the same silent
        /// refresh as OnShow.
        /// </summary>
        private void OnReloadTimer()
        {
            Reload();
        }
    }
}
