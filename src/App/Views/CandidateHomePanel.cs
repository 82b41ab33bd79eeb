/*
 * Builds and drives a page that lists tests as cards and lets the user add, import, filter, export
 * and act on them. The controls are built lazily on first activation, and every activation after
 * that reloads the list. Each search first resets the shared FilterData dictionary through
 * UpdateFilterData, then overwrites the keys it needs and calls OnFilterButtonClick. That method
 * sends the dictionary to the registration service and puts the returned tests into mTableView.
 * Export and the customize-menu actions read the tests held by mTableView, and a repository
 * callback plus the editor and launcher callbacks queue a reload through ForceUpdateFilter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Alerts;
using App.Services;
using Charting;
using Lib;
using NiceViews;
using Support;
using Svg.Elements;
using TestCentre;
using PageNavigator = Alerts.PageNavigator;
using ControlFactory = Charting.ControlFactory;

namespace App.Views
{
    /// <summary>
    /// Page item whose control tree (itemControl) is null until OnActivated first calls
    /// GenerateViews, so every handler here assumes that build has already happened.
    /// </summary>
    internal class CandidateHomePanel : PageItemBase
    {
        /// <summary>
        /// Only the filter dictionary and the shared registration service are set up here. The
        /// controls wait for first activation, so a constructed but never shown page creates no
        /// WinForms controls.
        /// </summary>
        public CandidateHomePanel(string name, Image icon) : base(name, icon)
        {
            FilterData = new Dictionary<string, object>();
            mImportSystem = TestRegistrationService.GetInstance();
        }

        /// <summary>
        /// Builds the whole control tree once: the add and import buttons in a top flow row, the
        /// filter dropdown beneath it, and the card navigator at the bottom. Each control's Top
        /// comes from the Bottom of the one above, so the creation order below is also the vertical
        /// layout order.
        /// </summary>
        private void GenerateViews()
        {
            itemControl = new System.Windows.Forms.Panel() { Width = 100, Height = 50 };

            // Shared spacing unit: it sets the top row's Top, the 8-pixel button margins (16 / 2),
            // the filter box's Left of 24 (16 + 8), and the navigator's left and right insets.
            int elementPad = 16;

            FlowLayoutPanel topFlowPanel = new FlowLayoutPanel()
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                FlowDirection = FlowDirection.LeftToRight,
                Left = 32,
                Top = elementPad
            };
            // Despite its name this is a balloon ToolTip; it only supplies hover hints for the
            // filter toggle and the customize button further down.
            mClipboardMessageBox = new ToolTip() { IsBalloon = true };

            itemControl.Controls.Add(topFlowPanel);

            int minSize = 32;
            // Only a right margin of 8 pixels, so the round buttons in the left-to-right row are
            // spaced apart without extra space above, below or before the first one.
            Padding topButtonsPad = new Padding(0, 0, elementPad / 2, 0);
            RoundButton addButton = ControlFactory.CreateRoundButton(StringTable.GetString2131(), 120, minSize, 0, 0, ThemeColors.AddColor, TestCentre.Properties.Resources.add);
            addButton.Margin = topButtonsPad;
            mAddContextMenu = new ContextMenuBuilder();
            mAddContextMenu.AddItem(StringTable.GetString2561(), TestCentre.Properties.Resources.candidate, AddCandidate, Keys.None);
            mAddContextMenu.AddItem(StringTable.GetString2562(), TestCentre.Properties.Resources.group, AddGroup, Keys.None);
            // The add button opens its context menu directly under itself: x 0 and y equal to the
            // button's height put the menu's corner at the button's bottom-left.
            addButton.Click += (sender, e) =>
            {
                mAddContextMenu.ShowAt(addButton, new Point(0, addButton.Height));
            };
            topFlowPanel.Controls.Add(addButton);

            // Column schema for the manual-entry import dialog. Every export column of a blank
            // TestTable, minus those ImportExcludedColumns lists, becomes a string-typed column,
            // so grid values reach OnCandidatesImported as text.
            Dictionary<string, Type> importTableSample = new Dictionary<string, Type>();

            TestTable test = new TestTable();
            foreach (string key in test.ToExportData(test.ImportExcludedColumns()).Keys)
            {
                importTableSample[key] = typeof(string);
            }

            // Built once and kept in a field, so the same dialog is reopened with its rows intact
            // after a failed import and cleared with ResetGrid only after a successful one.
            mImportFromDialog = new DataEntryDialog(importTableSample, StringTable.GetString2729(), OnCandidatesImported, StringTable.GetString1424());

            RoundButton importButton = ControlFactory.CreateRoundButton(StringTable.GetString1437(), 120, minSize, 0, 0, ThemeColors.SendColor, TestCentre.Properties.Resources.import);
            importButton.Margin = topButtonsPad;
            importButton.ImagePad = 8;
            mImportContextMenu = new ContextMenuBuilder();
            // The Excel and CSV entries share ImportFromExcelFile and differ only in the
            // file-dialog filter string each one passes.
            mImportContextMenu.AddItem(StringTable.GetString1383(), TestCentre.Properties.Resources.xls_import, () => ImportFromExcelFile(StringTable.GetString2453()), Keys.None);
            mImportContextMenu.AddItem(StringTable.GetString1384(), TestCentre.Properties.Resources.csv_import, () => ImportFromExcelFile(StringTable.GetString2456()), Keys.None);
            mImportContextMenu.AddItem(StringTable.GetString2442(), TestCentre.Properties.Resources.table, () => mImportFromDialog.Show(itemControl.FindForm()), Keys.None);
            mImportContextMenu.AddItem(StringTable.GetString1385(), TestCentre.Properties.Resources.link, ImportFromURL, Keys.None);
            importButton.Click += (sender, e) =>
            {
                mImportContextMenu.ShowAt(importButton, new Point(0, importButton.Height));
            };
            topFlowPanel.Controls.Add(importButton);

            // Keeps the top row at least 34 pixels tall (button height 32 + 2) even while it
            // auto-sizes, so the filter box placed below it keeps its offset.
            topFlowPanel.MinimumSize = new Size(0, minSize + 2);

            mFilterBox = new DropdownPanel();

            itemControl.Controls.Add(mFilterBox.Panel());
            // Must run after both top buttons are added: topFlowPanel.Bottom is read here once and
            // is not recomputed when the row later changes size.
            mFilterBox.Panel().Top = topFlowPanel.Bottom + elementPad;
            mFilterBox.Panel().Left = elementPad + elementPad / 2;

            mFilterBox.MenuBuilder().AddItem(StringTable.GetString2565(), TestCentre.Properties.Resources.candidate, ShowAllTests, Keys.None);
            mFilterBox.MenuBuilder().AddItem(StringTable.GetString2370(), TestCentre.Properties.Resources.password, SearchByPass, Keys.None);
            mFilterBox.MenuBuilder().AddItem(StringTable.GetString2445(), TestCentre.Properties.Resources.group, SearchByGroup, Keys.None);
            mFilterBox.MenuBuilder().AddItem(StringTable.GetString1790(), TestCentre.Properties.Resources.group, SearchInBatch, Keys.None);
            mFilterBox.MenuBuilder().AddItem(StringTable.GetString1627(), TestCentre.Properties.Resources.content, SearchInResults, Keys.None);
            mFilterBox.MenuBuilder().AddItem(StringTable.GetString2567(), TestCentre.Properties.Resources.status, SearchByStatus, Keys.None);

            // The preset date ranges call SearchByDateRange with a ready-made title and from/to
            // values, so those entries need no dialog of their own.
            DateRangeMenu.AddPresetItems(mFilterBox.MenuBuilder(), null, StringTable.GetString1496(), SearchByDateRange);
            mFilterBox.MenuBuilder().AddItem(StringTable.GetString2364(), TestCentre.Properties.Resources.filter_edit, SearchByModifierMenu, Keys.None);

            mCustomizeButton = ControlFactory.CreateRoundButton(StringTable.GetString2569(), 120, minSize, 0, 0, ThemeColors.ReplyColor, TestCentre.Properties.Resources.edit);
            mCustomizeButton.ImagePad = 8;
            mCustomizeButton.Font = AppFonts.TinyFont;

            // The tooltip is attached to the dropdown's toggle button, not its panel, so the hint
            // shows only when the pointer is over the toggle.
            mClipboardMessageBox.SetToolTip(mFilterBox.ToggleButton(), StringTable.GetString2570());
            mClipboardMessageBox.SetToolTip(mCustomizeButton, StringTable.GetString2571());

            mExportButton = ControlFactory.CreateRoundButton(StringTable.GetString2423(), 100, minSize, 0, 0, ThemeColors.SendColor, TestCentre.Properties.Resources.export);
            mExportButton.ImagePad = 8;
            mExportButton.Font = AppFonts.TinyFont;

            // Export and customize are hosted inside the filter dropdown rather than the top row,
            // so they move with the filter box when SetWidth relayouts it.
            mFilterBox.AddButton(mExportButton);
            mFilterBox.AddButton(mCustomizeButton);

            mExportContextMenu = new ContextMenuBuilder();
            mExportContextMenu.AddItem(StringTable.GetString1642(), TestCentre.Properties.Resources.xls_export, ExportExcel, Keys.None);
            mExportContextMenu.AddItem(StringTable.GetString1643(), TestCentre.Properties.Resources.csv_export, ExportCSV, Keys.None);
            mExportContextMenu.AddItem(StringTable.GetString2448(), TestCentre.Properties.Resources.table, ExportTable, Keys.None);

            mExportButton.Click += (sender, e) =>
            {
                // The x offset is the button width minus the menu width, which lines the menu's
                // right edge up with the button's right edge. For example, a 100-wide button and a
                // 180-wide menu give x = -80, so the menu grows leftward and stays on screen for
                // this right-side button.
                mExportContextMenu.ShowAt(mExportButton, new Point(mExportButton.Width - mExportContextMenu.ContextMenu().Width, mExportButton.Height));
            };

            // Final view box
            mNavigator = new PageNavigator() { Width = 100, Height = 50, Top = mFilterBox.Panel().Bottom + 4, Left = elementPad };
            // mTableView becomes the navigator's Source, so every later SetTests on mTableView
            // changes what the navigator pages through.
            mNavigator.ItemDirection = FlowDirection.LeftToRight;
            mTableView = new TestCardList();
            mNavigator.Source = mTableView;

            itemControl.Controls.Add(mNavigator);
            // Only the navigator and filter box track the host's size. The navigator fills the
            // remaining width minus a 16-pixel inset on each side (an 800-wide host gives 800 - 16
            // - 16 = 768) and all height below its Top.
            itemControl.Resize += (sender, e) =>
            {
                mNavigator.Width = itemControl.Width - mNavigator.Left - elementPad;
                mNavigator.Height = itemControl.Height - mNavigator.Top;
                mFilterBox.SetWidth(itemControl.Width);
            };

            // Registered under the same string table key that GetName returns. Invoke runs
            // ForceUpdateFilter on the thread that owns itemControl, so the repository may raise
            // this callback from any thread.
            TestTableRepository.RegisterCallback(StringTable.GetString2335(), () =>
            {
                itemControl.Invoke(new MethodInvoker(ForceUpdateFilter));
            });
            // Must follow the creation of mCustomizeButton, because GenerateContextMenu attaches
            // its Click handler and would hit a null reference earlier.
            GenerateContextMenu();
            // Seeds FilterData with the show-all title and default values before the first
            // LoadTable, which reads the title key with the dictionary indexer and would throw
            // KeyNotFoundException if it were missing.
            UpdateFilterData(StringTable.GetString2730());
        }
        /// <summary>
        /// Fills the menu that the customize button shows; each entry opens a TestScheduleEditor
        /// operation on the tests currently held by mTableView.
        /// </summary>
        private void GenerateContextMenu()
        {
            mTableViewContextMenu = new ContextMenuBuilder();
            mTableViewContextMenu.AddItem(StringTable.GetString117(), TestCentre.Properties.Resources.edit, EditSlots, Keys.None);
            mTableViewContextMenu.AddItem(StringTable.GetString2088(), TestCentre.Properties.Resources.time, CalculateLongestTime, Keys.None);
            mTableViewContextMenu.AddItem(StringTable.GetString1840(), TestCentre.Properties.Resources.delete, DeleteSelectedSlots, Keys.None);
            mTableViewContextMenu.AddItem(StringTable.GetString2140(), TestCentre.Properties.Resources.approval, ApproveOrDisapprove, Keys.None);
            mTableViewContextMenu.AddItem(StringTable.GetString1790(), TestCentre.Properties.Resources.batch, SetBatchNumber, Keys.None);
            mTableViewContextMenu.AddItem(StringTable.GetString2731(), TestCentre.Properties.Resources.timeline, ShowTimeLine, Keys.None);
            mTableViewContextMenu.AddItem(StringTable.GetString1679(), TestCentre.Properties.Resources.license, ShowLicenseInformation, Keys.None);
            mTableViewContextMenu.AddItem(StringTable.GetString1418(), TestCentre.Properties.Resources.sms, SendSMS, Keys.None);
            mTableViewContextMenu.AddItem(StringTable.GetString2157(), TestCentre.Properties.Resources.internet, DeliverSolutionFile, Keys.None);
            mTableViewContextMenu.AddItem(StringTable.GetString2114(), TestCentre.Properties.Resources.local_network, DeliverSolutionOnNetwork, Keys.None);
            mTableViewContextMenu.AddItem(StringTable.GetString2732(), TestCentre.Properties.Resources.downloading_updates, DownloadNewestUpdate, Keys.None);

            mCustomizeButton.Click += OnCustomizeButtonClick;
        }

        /// <summary>
        /// Builds the controls only on the first activation, then reloads with the current
        /// FilterData every time. Returning to the page therefore repeats the last search instead
        /// of resetting to show-all.
        /// </summary>
        public override void OnActivated()
        {
            if (itemControl == null) GenerateViews();

            LoadTable();
        }

        /// <summary>
        /// Hands OnTimeout, which reloads the table, to BackgroundRunner with 2000 as its second
        /// argument, rather than reloading straight away. It is the refresh callback given to the
        /// schedule editor, the remote launcher and the repository registration.
        /// </summary>
        private void ForceUpdateFilter()
        {
            BackgroundRunner.RunInBackground(OnTimeout, 2000);
        }

        /// <summary>
        /// A silent reload: no status-panel entry appears, and a failed query only empties the list
        /// without a message dialog.
        /// </summary>
        private void LoadTable()
        {
            OnFilterButtonClick(true);
        }

        #region - Action setters -
        /// <summary>
        /// Asks for one or more regnos, validated against the keys of CandidatesByRegno, and opens
        /// the schedule editor for the matching candidates.
        /// </summary>
        private void AddCandidate()
        {
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);

            FieldValidator validator = FieldValidator.CreateRegnoFromList(App.Services.CandidateRepository.CandidatesByRegno.Keys.ToArray(), false, StringTable.GetString1405(), false);
            var regnoField = dialog.AddTextField(StringTable.GetString2573(), 1f, StringTable.GetString11(), false, StringTable.GetString11(), validator);

            dialog.Title = StringTable.GetString2131();
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetString1424(), null, (sender, e) =>
            {
                if (!dialog.ValidateInputs()) return;

                // Entries are split on the GetString33 separator with empty pieces dropped, so
                // doubled or trailing separators add nothing. The input is read before Dismiss
                // closes the dialog.
                string[] regnos = regnoField.DisplayValue().Split(new string[] { StringTable.GetString33() }, StringSplitOptions.RemoveEmptyEntries);
                dialog.Dismiss();

                List<CandidateTable> candidates = new List<CandidateTable>();
                foreach (string regno in regnos)
                {
                    // The dictionary indexer throws KeyNotFoundException for any regno that is not
                    // a key; the field's validator was built from those same keys.
                    candidates.Add(App.Services.CandidateRepository.CandidatesByRegno[regno]);
                }
                // The editor is opened through BackgroundRunner with 500 as its second argument
                // instead of inline, after this dialog has been dismissed.
                BackgroundRunner.RunInBackground(() => DisplayList(candidates), 500);
            }, StringTable.GetString11(), StringTable.GetString11());

            dialog.ShowDialog(itemControl.FindForm());
        }

        /// <summary>
        /// Picks one class and opens the schedule editor for every candidate the sync service
        /// returns for it. If no class names exist it shows a message and never builds the dialog.
        /// </summary>
        private void AddGroup()
        {
            List<string> groups = ServiceLocator.GetSyncService().GetClassNames(false);

            if (groups.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString2575(), StringTable.GetString2131(), StringTable.GetString11(), null, null);
                return;
            }

            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            var groupField = dialog.AddComboField(StringTable.GetString1416(), groups, 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);
            // Preselects the first class, so Value() returns a real name even if the user confirms
            // without touching the combo.
            groupField.AsComboBox().SelectedIndex = 0;

            dialog.Title = StringTable.GetString2131();
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetString1424(), null, (sender, e) =>
            {
                string group = groupField.Value();
                dialog.Dismiss();
                List<CandidateTable> candidates = ServiceLocator.GetSyncService().GetCandidatesByClass(new string[] { group });
                BackgroundRunner.RunInBackground(() => DisplayList(candidates), 500);
            }, StringTable.GetString11(), StringTable.GetString11());

            dialog.ShowDialog(itemControl.FindForm());
        }

        /// <summary>
        /// Receives the rows typed into the manual-entry dialog, one dictionary of column to text
        /// per row, and turns each into a TestTable through SetProperty.
        /// </summary>
        private void OnCandidatesImported(List<Dictionary<string, string>> records)
        {
            List<TestTable> tests = new List<TestTable>();

            foreach (Dictionary<string, string> element in records)
            {
                TestTable current = new TestTable();
                current.SetProperty(element);
                tests.Add(current);
            }

            string title = StringTable.GetString2738();

            TestRegistrationService service = new TestRegistrationService();
            // Validation happens before anything is stored. On failure the dialog is shown again
            // with its rows still in place, so the user can correct them rather than retype them.
            OperationResult validation = service.ValidateTestEntries(tests);
            if (!validation.IsSuccess())
            {
                Notifier.ShowNotification(title, validation.GetMessage(), null);
                mImportFromDialog.Show(itemControl.FindForm());
                return;
            }

            // Stores the validated payload, not the local list; the cast requires
            // ValidateTestEntries to return a List<TestTable>. The grid is cleared only when the
            // add succeeds, and a failed add reopens the dialog with the same rows.
            TestTableRepository.AddTests((List<TestTable>)validation.GetPayload(), (result) =>
            {
                Notifier.ShowNotification(title, result.GetMessage(), null);
                if (!result.IsSuccess())
                {
                    mImportFromDialog.Show(itemControl.FindForm());
                    return;
                }
                mImportFromDialog.ResetGrid();
            });
        }
        #endregion

        /// <summary>
        /// Opens the schedule editor on the given candidates from row 0. ForceUpdateFilter is
        /// passed so the card list reloads after the editor finishes.
        /// </summary>
        private void DisplayList(List<CandidateTable> candidates)
        {
            TestScheduleEditor loading = new TestScheduleEditor(itemControl.FindForm(), ForceUpdateFilter);
            loading.EditTests(candidates, 0, StringTable.GetString11());
        }
        private void ImportFromExcelFile(string filter)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = filter;
            fileDialog.Title = StringTable.GetString2733();

            DialogResult result = fileDialog.ShowDialog();

            // Yes is accepted alongside OK. Cancel or closing the dialog leaves no status item
            // behind, because the item is only added inside this branch.
            if (result == DialogResult.OK || result == DialogResult.Yes)
            {
                // The returned id is captured by the import callback, which removes this status
                // entry before it reports the result.
                string loadItem = StatusPanel.GetInstance().AddItem(StringTable.GetString2734(), TestCentre.Properties.Resources.xls_import, Lib.ItemAlignment.Center, null);
                string filename = fileDialog.FileName;

                mImportSystem.ImportTestsFromExcel(filename, (importResult) =>
                {
                    StatusPanel.GetInstance().RemoveItem(loadItem);
                    OnDataDoneImported(importResult);
                });
            }
        }
        /// <summary>
        /// A failure needs acknowledgement through a modal message dialog, while a success only
        /// raises a notification.
        /// </summary>
        private void OnDataDoneImported(OperationResult result)
        {
            string title = StringTable.GetString2735();

            if (!result.IsSuccess())
            {
                ControlFactory.ShowMessageDialog(result.GetMessage(), title, StringTable.GetString11(), null, null);
                return;
            }

            Notifier.ShowNotification(title, result.GetMessage(), null);
        }
        /// <summary>
        /// Remote imports run through RemoteTestLauncher, which gets ForceUpdateFilter so the list
        /// reloads afterwards.
        /// </summary>
        private void ImportFromURL()
        {
            RemoteTestLauncher launcher = new RemoteTestLauncher(StringTable.GetString11(), ForceUpdateFilter);
            launcher.ShowRunOptions();
        }

        /// <summary>
        /// Runs the query described by FilterData and shows the result. silent controls whether a
        /// status-panel entry and a failure dialog appear; LoadTable passes true and every
        /// user-started search passes false.
        /// </summary>
        private void OnFilterButtonClick(bool silent = true)
        {
            // Throws KeyNotFoundException if UpdateFilterData has never run, and the label shows
            // the bare title while the query is still in flight.
            string filterTitle = FilterData[StringTable.GetString139()].ToString();
            mFilterBox.SelectedLabel().Text = filterTitle;

            // This id is kept only when not silent; the callback checks silent again, so a silent
            // run never removes an entry it did not add.
            string filterLoadItem = StringTable.GetString11();
            if (!silent) filterLoadItem = StatusPanel.GetInstance().AddItem(filterTitle, TestCentre.Properties.Resources.filter_edit, Lib.ItemAlignment.Center, null);

            mImportSystem.SubmitTestBatchFromParameters(FilterData, (result) =>
            {
                if (!silent)
                {
                    StatusPanel.GetInstance().RemoveItem(filterLoadItem);
                }
                if (result.IsSuccess())
                {
                    List<TestTable> tests = (List<TestTable>)result.GetPayload();
                    // The cards are replaced only while CandidatesByRegno holds at least one
                    // entry. Otherwise the previous cards stay, although the label below still
                    // shows the new count.
                    if (App.Services.CandidateRepository.CandidatesByRegno.Count > 0)
                    {
                        mTableView.SetTests(tests);
                    }
                    // The label becomes the filter title followed by the result count formatted
                    // with the GetString1511 format and wrapped between two string table entries,
                    // e.g. the title plus 12 for twelve tests.
                    mFilterBox.SelectedLabel().Text = string.Concat(filterTitle, StringTable.GetString2931(), tests.Count.ToString(StringTable.GetString1511()), StringTable.GetString174());
                    return;
                }

                // A failed query always empties the list, even on a silent reload; only the error
                // dialog depends on silent.
                mTableView.SetTests(new List<TestTable>());
                if (!silent)
                {
                    ControlFactory.ShowMessageDialog(result.GetMessage(), StringTable.GetString2960(), StringTable.GetString11(), null, null);
                }
            });
        }
        /// <summary>
        /// Resets every filter key to its default and stores search as the title. Each search calls
        /// this first and then overwrites only its own keys, so filters never carry over from an
        /// earlier search. It returns the same shared dictionary instance.
        /// </summary>
        private Dictionary<string, object> UpdateFilterData(string search = "")
        {
            FilterData[StringTable.GetString139()] = search;
            FilterData[StringTable.GetString1160()] = StringTable.GetString11();
            FilterData[StringTable.GetString1788()] = StringTable.GetString11();
            FilterData[StringTable.GetString1619()] = StringTable.GetString11();
            // The two date keys reset to the integer 0, not to a string, matching the int values
            // SearchByDateRange and SearchByModifierMenu store there.
            FilterData[StringTable.GetString1398()] = 0;
            FilterData[StringTable.GetString1399()] = 0;
            FilterData[StringTable.GetString1692()] = StringTable.GetString11();
            return FilterData;
        }

        private void SearchByPass()
        {
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);

            var tf = dialog.AddTextField(StringTable.GetString2369(), 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);

            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetString1424(), null, (sender, e) =>
            {
                // An empty field keeps the dialog open, because the handler returns before
                // Dismiss.
                if (string.IsNullOrEmpty(tf.Value())) return;

                dialog.Dismiss();
                UpdateFilterData(StringTable.GetString2961());
                // Stored upper-cased, under the same key the group searches fill with joined
                // regnos.
                FilterData[StringTable.GetString1160()] = tf.Value().ToUpper();
                OnFilterButtonClick(false);
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.Title = StringTable.GetString2370();
            dialog.ShowDialog(itemControl.FindForm());
        }

        private void SearchByGroup()
        {
            // Qualified with Charting because App.Services also declares a CandidateRepository and
            // both namespaces are imported.
            Charting.CandidateRepository repository = ServiceLocator.GetSyncService();
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);

            var dp = dialog.AddComboField(StringTable.GetString1416(), repository.GetClassNames(false), 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);
            // With no class names the method returns before showing the dialog, so picking this
            // filter then does nothing visible.
            if (dp.AsComboBox().Items.Count == 0)
            {
                return;
            }
            dp.AsComboBox().SelectedIndex = 0;

            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetString1424(), null, (sender, e) =>
            {
                if (string.IsNullOrEmpty(dp.Value())) return;

                dialog.Dismiss();
                string[] groups = new string[] { dp.Value() };
                // The group is turned into its member regnos here, at confirm time, and sent as
                // one string joined with the GetString33 separator, the same form the regno
                // searches use.
                List<string> regnos = ServiceLocator.GetSyncService().GetRegnosByClass(groups);
                UpdateFilterData(string.Concat(StringTable.GetString2962(), dp.Value(), StringTable.GetString2929()));
                FilterData[StringTable.GetString1160()] = string.Join(StringTable.GetString33(), regnos);
                OnFilterButtonClick(false);
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.Title = StringTable.GetString2445();
            dialog.ShowDialog(itemControl.FindForm());
        }

        private void SearchInResults()
        {
            ContentStore store = ServiceLocator.GetApiService();
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);

            // The options are the keys of GetAllLinks, sorted with the default string comparer so
            // the combo lists them in order.
            List<string> options = store.GetAllLinks().Keys.ToList();
            options.Sort();

            var dp = dialog.AddComboField(StringTable.GetString1627(), options, 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);
            if (dp.AsComboBox().Items.Count == 0)
            {
                return;
            }
            dp.AsComboBox().SelectedIndex = 0;

            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetString1424(), null, (sender, e) =>
            {
                if (string.IsNullOrEmpty(dp.Value())) return;

                dialog.Dismiss();
                string content = dp.Value();
                UpdateFilterData(string.Concat(StringTable.GetString2962(), content, StringTable.GetString2963()));
                // Only the chosen link key is sent; the regno, batch and status keys keep their
                // defaults from UpdateFilterData.
                FilterData[StringTable.GetString1619()] = content;
                OnFilterButtonClick(false);
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.Title = StringTable.GetString2566();
            dialog.ShowDialog(itemControl.FindForm());
        }

        private void SearchInBatch()
        {
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);

            var tf = dialog.AddTextField(StringTable.GetString1790(), 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);

            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetString1424(), null, (sender, e) =>
            {
                // The emptiness check runs on the untrimmed value, and the batch is trimmed and
                // upper-cased only after it.
                if (string.IsNullOrEmpty(tf.Value())) return;

                dialog.Dismiss();
                string batch = tf.Value().Trim().ToUpper();
                UpdateFilterData(StringTable.GetString2964());
                FilterData[StringTable.GetString1788()] = batch;
                OnFilterButtonClick(false);
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.Title = StringTable.GetString2370();
            dialog.ShowDialog(itemControl.FindForm());
        }

        private void SearchByStatus()
        {
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);

            // The same four status constants appear in the advanced search, which adds one extra
            // leading option.
            List<string> options = new List<string> { TestTable.NOT_LICENSED_STATUS, TestTable.PENDING_STATUS, TestTable.ONGOING_STATUS, TestTable.SUBMITTED_STATUS };

            // No item is preselected here, unlike the group searches, so confirming without a
            // choice is caught by the empty-value check and leaves the dialog open.
            var dp = dialog.AddComboField(StringTable.GetString2736(), options, 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);

            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetString1424(), null, (sender, e) =>
            {
                if (string.IsNullOrEmpty(dp.Value())) return;

                dialog.Dismiss();
                string status = dp.Value();
                UpdateFilterData(string.Concat(StringTable.GetString2327(), status, StringTable.GetString2965()));
                FilterData[StringTable.GetString1692()] = status;
                OnFilterButtonClick(false);
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.Title = StringTable.GetString2567();
            dialog.ShowDialog(itemControl.FindForm());
        }
        /// <summary>
        /// Callback for the DateRangeMenu presets. from and to go into the two date keys unchanged,
        /// and every other key is reset by UpdateFilterData.
        /// </summary>
        private void SearchByDateRange(string search, int from, int to)
        {
            UpdateFilterData(search);
            FilterData[StringTable.GetString1398()] = from;
            FilterData[StringTable.GetString1399()] = to;
            OnFilterButtonClick(false);
        }
        /// <summary>
        /// Resets to the same default title GenerateViews seeds, with no extra keys, but runs
        /// non-silently so progress and errors are shown.
        /// </summary>
        private void ShowAllTests()
        {
            UpdateFilterData(StringTable.GetString2730());
            OnFilterButtonClick(false);
        }

        /// <summary>
        /// Advanced search that combines regnos, a class, a status, a batch and a date range in one
        /// query, writing several keys after a single reset.
        /// </summary>
        private void SearchByModifierMenu()
        {
            string title = StringTable.GetString2737();
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.LARGE);
            List<string> options = ServiceLocator.GetSyncService().GetClassNames(true);

            var searchField = dialog.AddTextField(StringTable.GetString2369(), 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);

            // Uses GetClassNames(true), unlike the other group pickers, and preselects options[0],
            // which throws if the list is empty. The confirm handler ignores the first two entries
            // as classes.
            var group = dialog.AddComboField(StringTable.GetString1416(), options, 1f, options[0], false, StringTable.GetString11(), null);

            List<string> options2 = new List<string> { StringTable.GetString11(), TestTable.NOT_LICENSED_STATUS, TestTable.PENDING_STATUS, TestTable.ONGOING_STATUS, TestTable.SUBMITTED_STATUS };

            var statusDp = dialog.AddComboField(StringTable.GetString2736(), options2, 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);

            var tf = dialog.AddTextField(StringTable.GetString1790(), 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);

            var p2 = ControlFactory.CreateWideDatePicker(100, 0, 0);
            var p3 = ControlFactory.CreateWideDatePicker(100, 0, 0);

            dialog.AddHostedField(StringTable.GetString2582(), p2, 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);
            dialog.AddHostedField(StringTable.GetString2583(), p3, 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);

            dialog.Title = title;
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetString1382(), null, (sender, e) =>
            {
                dialog.Dismiss();
                // SelectedIndex 0 or 1 gives the GetString11 value instead of the combo's text, so
                // only an index of 2 or more can contribute a class.
                string selectedGroup = group.AsComboBox().SelectedIndex > 1 ? group.Value() : StringTable.GetString11();
                // Split on a plain comma without RemoveEmptyEntries: a blank field still yields
                // one empty entry, and spaces around inner commas are kept, because only the whole
                // string is trimmed.
                List<string> regnos = searchField.Value().Trim().Split(new char[] { ',' }).ToList();
                if (!string.IsNullOrEmpty(selectedGroup))
                {
                    // The class's regnos are appended after the typed ones, so one regno can
                    // appear twice in the joined list.
                    regnos.AddRange(ServiceLocator.GetSyncService().GetRegnosByClass(new string[] { selectedGroup }));
                }
                string batch = tf.Value().Trim().ToUpper();
                string status = statusDp.Value();
                // Both pickers are converted to ints by TimeConverter, the same int form the
                // date-range presets store under the two date keys.
                int from = TimeConverter.ToPhpDateOnly(p2.Value);
                int to = TimeConverter.ToPhpEndDateOnly(p3.Value);

                // The reset must come before the writes below; otherwise UpdateFilterData would
                // overwrite them with defaults.
                UpdateFilterData(title);
                FilterData[StringTable.GetString1788()] = batch;
                FilterData[StringTable.GetString1692()] = status;
                FilterData[StringTable.GetString1160()] = string.Join(StringTable.GetString33(), regnos);
                FilterData[StringTable.GetString1398()] = from;
                FilterData[StringTable.GetString1399()] = to;
                OnFilterButtonClick(false);
            }, StringTable.GetString11(), StringTable.GetString11());

            dialog.ShowDialog(itemControl.FindForm());
        }

        #region - Export action -
        /// <summary>
        /// Writes the tests held by mTableView to a file of the given extension and reports success
        /// or failure. An empty list stops with a message before any dialog opens.
        /// </summary>
        private void CallExportProcess(string ext)
        {
            string title = StringTable.GetString2460();

            if (mTableView.ItemCount() == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString2641(), title, StringTable.GetString11(), null, null);
                return;
            }

            SaveFileDialog sd = new SaveFileDialog();
            sd.FileName = string.Concat(StringTable.GetString1813(), ext);
            sd.DefaultExt = ext;
            sd.Title = StringTable.GetString2739();
            DialogResult c = sd.ShowDialog();
            if (c == DialogResult.OK || c == DialogResult.Yes)
            {
                string folder = Path.GetDirectoryName(sd.FileName);
                string filename = Path.GetFileNameWithoutExtension(sd.FileName);
                // The extension is forced back to ext whatever the user typed: choosing report.txt
                // in some folder saves as report plus ext in that folder.
                string export_filename = Path.Combine(folder, filename + ext);

                BaseTable[] pos = mTableView.GetTests().ToArray();

                // SaveTables signals failure by returning false rather than throwing, which is why
                // a false result gets the message dialog.
                if (ExcelExporter.SaveTables(export_filename, pos, StringTable.GetString2740()))
                {
                    Notifier.ShowNotification(title, StringTable.GetString1647(), null);
                    return;
                }
                ControlFactory.ShowMessageDialog(StringTable.GetString1648(), title, StringTable.GetString11(), null, null);
            }
        }
        private void ExportCSV()
        {
            CallExportProcess(StringTable.GetString1255());
        }

        private void ExportExcel()
        {
            CallExportProcess(StringTable.GetString1256());
        }

        /// <summary>
        /// Shows the listed tests in a read-only preview grid instead of writing a file, building
        /// the grid data with the same ExcelExporter used for file export.
        /// </summary>
        private void ExportTable()
        {
            string title = StringTable.GetString2460();

            if (mTableView.ItemCount() == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString2641(), title, StringTable.GetString11(), null, null);
                return;
            }

            DataGridView grid = ControlFactory.CreateGrid(200, 400);
            BaseTable[] rows = mTableView.GetTests().ToArray();
            grid.DataSource = ExcelExporter.ToDataTable(rows);

            ModalForm dialog = ControlFactory.CreateModal(ModalSize.LARGE, ModalSize.LARGE);
            dialog.AddControlSized(grid, 1f, 1f, true, StringTable.GetString11());
            dialog.AddCancelButton(StringTable.GetString217());
            dialog.Title = StringTable.GetString1496();
            dialog.ShowDialog(itemControl.FindForm());
        }
        #endregion

        /// <summary>
        /// The returned key is also the key under which GenerateViews registers the repository
        /// refresh callback.
        /// </summary>
        public override string GetName()
        {
            return StringTable.GetString2335();
        }

        /// <summary>
        /// Like the other menu actions below, this builds a new editor with a null refresh callback
        /// and passes mTableView.GetTests(), so the page is not reloaded by the editor itself here,
        /// unlike DisplayList.
        /// </summary>
        private void EditSlots()
        {
            TestScheduleEditor loading = new TestScheduleEditor(itemControl.FindForm(), null);
            loading.EditTests(mTableView.GetTests(), 0, StringTable.GetString11());
        }

        private void CalculateLongestTime()
        {
            TestScheduleEditor loading = new TestScheduleEditor(itemControl.FindForm(), null);
            loading.ChangeDuration(mTableView.GetTests());
        }

        private void DeleteSelectedSlots()
        {
            TestScheduleEditor loading = new TestScheduleEditor(itemControl.FindForm(), null);
            loading.ConfirmDelete(mTableView.GetTests());
        }

        private void ApproveOrDisapprove()
        {
            TestScheduleEditor loading = new TestScheduleEditor(itemControl.FindForm(), null);
            loading.ChangeAccreditation(mTableView.GetTests());
        }

        private void SetBatchNumber()
        {
            TestScheduleEditor loading = new TestScheduleEditor(itemControl.FindForm(), null);
            loading.ChangeBatchNo(mTableView.GetTests());
        }

        private void ShowTimeLine()
        {
            TestScheduleEditor loading = new TestScheduleEditor(itemControl.FindForm(), null);
            loading.ChangeSchedule(mTableView.GetTests());
        }

        private void ShowLicenseInformation()
        {
            TestScheduleEditor loading = new TestScheduleEditor(itemControl.FindForm(), null);
            loading.ConfirmLicensing(mTableView.GetTests());
        }

        private void SendSMS()
        {
            TestScheduleEditor loading = new TestScheduleEditor(itemControl.FindForm(), null);
            loading.SendSms(mTableView.GetTests());
        }
        private void DeliverSolutionFile()
        {
            TestScheduleEditor loading = new TestScheduleEditor(itemControl.FindForm(), null);
            loading.SubmitOfflineResults(mTableView.GetTests());
        }

        private void DeliverSolutionOnNetwork()
        {
            TestScheduleEditor loading = new TestScheduleEditor(itemControl.FindForm(), null);
            loading.ConfirmOnlineResults(mTableView.GetTests());
        }

        /// <summary>
        /// Downloads submissions and then reloads the current filter silently through
        /// OnDownloadUpdateComplete.
        /// </summary>
        private void DownloadNewestUpdate()
        {
            CandidatePoster poster = new CandidatePoster();
            poster.DownloadSubmissions(OnDownloadUpdateComplete);
        }

        private void OnDownloadUpdateComplete()
        {
            LoadTable();
        }

        /// <summary>
        /// Opens the action menu under the customize button; it is wired in GenerateContextMenu
        /// after the menu exists.
        /// </summary>
        private void OnCustomizeButtonClick(object sender, EventArgs e)
        {
            mTableViewContextMenu.ShowAt(mCustomizeButton, new Point(0, mCustomizeButton.Height));
        }

        /// <summary>
        /// Target of ForceUpdateFilter's BackgroundRunner call; it simply performs a silent reload.
        /// </summary>
        private void OnTimeout()
        {
            LoadTable();
        }

        #region - Private fields -
        private PageNavigator mNavigator;
        private RoundButton mCustomizeButton, mExportButton;
        private ContextMenuBuilder mAddContextMenu;
        private ContextMenuBuilder mExportContextMenu;
        private DropdownPanel mFilterBox;
        /// <summary>
        /// The card list behind the navigator; it holds the current query result that the export
        /// and action methods read.
        /// </summary>
        private TestCardList mTableView;
        private ToolTip mClipboardMessageBox;
        private ContextMenuBuilder mTableViewContextMenu;
        /// <summary>
        /// Shared query parameters, keyed by string table entries. They are reset by
        /// UpdateFilterData, filled by the search methods and read by OnFilterButtonClick. Created
        /// in the constructor, so they exist before the views do.
        /// </summary>
        private Dictionary<string, object> FilterData;
        private DataEntryDialog mImportFromDialog;
        private ContextMenuBuilder mImportContextMenu;
        /// <summary>
        /// The instance returned by TestRegistrationService.GetInstance, used for both file imports
        /// and filter queries.
        /// </summary>
        private TestRegistrationService mImportSystem;
        #endregion
    }
}
