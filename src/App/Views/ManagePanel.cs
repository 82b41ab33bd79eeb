/*
 * Runs a scorecard management page. The UI is built on the first activation: add and import
 * buttons, a dropdown filter panel that also holds the export and edit buttons, and a paged list.
 * After that, every activation reloads the list. The shared filters dictionary is the central
 * state. Each filter action first calls ResetFilters to put every key back to its default and
 * store a label. It then overwrites only the keys it narrows by and calls LoadData, which hands
 * the dictionary to the scorecard service and pushes the returned list into scorecardList. Edit
 * actions pass the listed scorecards to a ScorecardScheduler, and a service callback registered in
 * BuildView schedules a delayed reload on the UI thread.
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
using TestCentre.Properties;
using PageNavigator = Alerts.PageNavigator;
using ControlFactory = Charting.ControlFactory;

namespace App.Views
{
    /// <summary>
    /// Page item whose control tree stays null until OnActivated calls BuildView. Every menu
    /// handler below uses fields created there, so none of them may run before the first
    /// activation.
    /// </summary>
    internal class ManagePanel : PageItemBase
    {
        public const string ManageTitle = "Manage";
        /// <summary>
        /// Pages through scorecardList, which BuildView assigns as its Source.
        /// </summary>
        private PageNavigator pageNavigator;
        private ContextMenuBuilder addMenu;
        private ContextMenuBuilder importMenu;
        private ContextMenuBuilder exportMenu;
        /// <summary>
        /// Hosts the filter menu, the selected-filter label, and the export and edit buttons.
        /// </summary>
        private DropdownPanel filterPanel;
        private ContextMenuBuilder editMenu;
        private ScorecardListView2 scorecardList;
        private RoundButton exportButton;
        private RoundButton editButton;
        /// <summary>
        /// Created once in BuildView and reused. SaveEntries reopens this same instance after a
        /// failure, so the typed rows are still in its grid.
        /// </summary>
        private DataEntryDialog entryDialog;
        private ToolTip toolTip;

        public override string GetName()
        {
            return StringTable.qhc();
        }
        /// <summary>
        /// Filter criteria sent to the scorecard service. After ResetFilters it holds eight keys: a
        /// label, five text criteria and two int date bounds. LoadData reads the label key
        /// directly, so the keys must exist before it runs.
        /// </summary>
        private Dictionary<string, object> filters = new Dictionary<string, object>();

        /// <summary>
        /// Does nothing beyond the base call. All controls are created lazily in BuildView.
        /// </summary>
        public ManagePanel(string title, Image image) : base(title, image)
        {
        }

        /// <summary>
        /// Builds the whole view, and the order of the steps matters. filterPanel's Top is read
        /// from mainFlow.Bottom, so the buttons must already be in mainFlow. pageNavigator's Top is
        /// read from the filter panel's Bottom. editButton must exist before BuildEditMenu wires
        /// its Click.
        /// </summary>
        private void BuildView()
        {
            itemControl = new Panel
            {
                Width = 100,
                Height = 50
            };

            // Used both as vertical spacing and as horizontal offset: the button margin is 8 px,
            // the filter panel's Left is 16 + 8 = 24, and the navigator's Left and right gap are
            // 16.
            int padTop = 16;

            var mainFlow = new FlowLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                FlowDirection = FlowDirection.LeftToRight,
                Left = 32,
                Top = padTop,
            };

            toolTip = new ToolTip
            {
                IsBalloon = true,
            };

            itemControl.Controls.Add(mainFlow);

            //
            // create button group
            //
            int btnHeight = 32;
            // Right-only margin of padTop / 2 = 8 px, so the add and import buttons sit 8 px apart
            // in the left-to-right flow.
            Padding margin = new Padding(0, 0, padTop / 2, 0);
            var addButton = ControlFactory.CreateRoundButton(StringTable.qsl(), 120, btnHeight, 0, 0, ThemeColors.AddColor, Resources.add);
            addButton.Margin = margin;
            addMenu = new ContextMenuBuilder();
            addMenu.AddItem(StringTable.qpu(), Resources.candidate, ShowCandidatePicker, Keys.None);
            addMenu.AddItem(StringTable.qpv(), Resources.group, ShowGroupPicker, Keys.None);

            // Opens the add menu just below the button's bottom-left corner, using the button
            // height as the y offset.
            addButton.Click += (s, e) => addMenu.ShowAt(addButton, new Point(0, addButton.Height));
            mainFlow.Controls.Add(addButton);

            // Column headers for manual entry. They are the export column names of an empty
            // ScorecardTable minus its import-excluded columns, all typed as string. SaveEntries
            // therefore receives every cell as text and converts it through SetProperty.
            var headers = new Dictionary<string, Type>();
            var table = new ScorecardTable();
            foreach (var data in table.ToExportData(table.ImportExcludedColumns()).Keys)
            {
                headers[data] = typeof(string);
            }
            // SaveEntries is the dialog's save callback and receives one dictionary per grid row.
            entryDialog = new DataEntryDialog(headers, StringTable.qsm(), SaveEntries, StringTable.oyb());

            var importButton = ControlFactory.CreateRoundButton(StringTable.oyo(), 120, btnHeight, 0, 0, ThemeColors.SendColor, Resources.import);
            importButton.Margin = margin;
            importButton.ImagePad = 8;
            importMenu = new ContextMenuBuilder();
            // Both file imports share ImportFile and differ only in the open-dialog filter string
            // passed in.
            importMenu.AddItem(StringTable.owm(), Resources.xls_import, () => ImportFile(StringTable.qlq()), Keys.None);
            importMenu.AddItem(StringTable.own(), Resources.csv_import, () => ImportFile(StringTable.qlt()), Keys.None);
            // Shows the manual entry dialog owned by the page's form instead of picking a file.
            importMenu.AddItem(StringTable.qlf(), Resources.table, () => entryDialog.Show(itemControl.FindForm()), Keys.None);
            importButton.Click += (s, e) => importMenu.ShowAt(importButton, new Point(0, importButton.Height));
            mainFlow.Controls.Add(importButton);

            // Keeps the flow at least btnHeight + 2 = 34 px tall, so the filter panel positioned
            // from its Bottom keeps clear of the buttons.
            mainFlow.MinimumSize = new Size(0, btnHeight + 2);
            
            ///
            /// filter options
            ///
            filterPanel = new DropdownPanel();
            itemControl.Controls.Add(filterPanel.Panel());
            // Places the filter panel padTop (16 px) below the button row.
            filterPanel.Panel().Top = mainFlow.Bottom + padTop;
            filterPanel.Panel().Left = padTop + padTop/2;

            // Each filter menu item ends in ResetFilters plus LoadData(false). Choosing one
            // replaces the previous filter rather than adding to it.
            filterPanel.MenuBuilder().AddItem(StringTable.qpy(), Resources.candidate, ShowAll, Keys.None);
            filterPanel.MenuBuilder().AddItem(StringTable.qpz(), Resources.password, ShowBatchFilter, Keys.None);
            filterPanel.MenuBuilder().AddItem(StringTable.qil(), Resources.password, ShowNameFilter, Keys.None);
            filterPanel.MenuBuilder().AddItem(StringTable.qli(), Resources.group, ShowGroupFilter, Keys.None);
            filterPanel.MenuBuilder().AddItem(StringTable.qqa(), Resources.status, ShowStatusFilter, Keys.None);
            filterPanel.MenuBuilder().AddItem(StringTable.qsn(), Resources.batch, ShowStatusFilter, Keys.None);
            // Adds preset date items that call ApplyDateRange with a label and the from/to values.
            DateRangeMenu.AddPresetItems(filterPanel.MenuBuilder(), null, StringTable.paw(), ApplyDateRange);
            filterPanel.MenuBuilder().AddItem(StringTable.qif(), Resources.filter_edit, ShowSearch, Keys.None);

            ///
            /// add edit
            ///
            editButton = ControlFactory.CreateRoundButton(StringTable.qqc(), 120, 32, 0, 0, ThemeColors.ReplyColor, Resources.edit);
            editButton.ImagePad = 8;
            editButton.Font = AppFonts.TinyFont;

            /// tool tips
            toolTip.SetToolTip(filterPanel.ToggleButton(), StringTable.qqd());
            toolTip.SetToolTip(editButton, StringTable.qqe());
            // 
            // export button
            //
            exportButton = ControlFactory.CreateRoundButton(StringTable.qkm(), 100, 32, 0, 0, ThemeColors.SendColor, Resources.export);
            exportButton.ImagePad = 8;
            exportButton.Font = AppFonts.TinyFont;
            // The export and edit buttons live inside the filter panel rather than in mainFlow.
            filterPanel.AddButton(exportButton);
            filterPanel.AddButton(editButton);
            exportMenu = new ContextMenuBuilder();
            exportMenu.AddItem(StringTable.pgl(), Resources.xls_export, () => ExportFile(StringTable.orp()), Keys.None);
            exportMenu.AddItem(StringTable.pgm(), Resources.csv_export, () => ExportFile(StringTable.oro()), Keys.None);
            exportMenu.AddItem(StringTable.qll(), Resources.table, ShowTable, Keys.None);
            // Right-aligns the export menu under its button: x = button width − menu width. For a
            // 100 px button and a 160 px menu, x = −60, so the menu's right edge lines up with the
            // button's right edge.
            exportButton.Click += (s, e) => exportMenu.ShowAt(exportButton, new Point(exportButton.Width - exportMenu.ContextMenu().Width, exportButton.Height));

            //
            // create table view
            //
            pageNavigator = new PageNavigator
            {
                Width = 100,
                Height = 50,
                Top = filterPanel.Panel().Bottom + 4,
                Left = padTop
            };
            // Lays out the list items left to right inside the navigator.
            pageNavigator.ItemDirection = FlowDirection.LeftToRight;
            scorecardList = new ScorecardListView2();
            pageNavigator.Source = scorecardList;
            itemControl.Controls.Add(pageNavigator);

            //
            // panel events
            //
            itemControl.Resize += (s, e) =>
            {
                pageNavigator.Width = itemControl.Width - pageNavigator.Left - padTop;
                pageNavigator.Height = itemControl.Height - pageNavigator.Top;
                filterPanel.SetWidth(itemControl.Width);
            };

            // Registered under the same key that GetName returns. Invoke marshals the callback
            // onto itemControl's thread before ScheduleRefresh starts the delayed reload.
            ScorecardService2.RegisterCallback(StringTable.qhc(), () => itemControl.Invoke(new MethodInvoker(ScheduleRefresh)));

            // Needs editButton, created above, because BuildEditMenu attaches its Click handler.
            BuildEditMenu();
            // Seeds the filters dictionary with all keys and the initial label before any
            // LoadData, which reads the label key.
            ResetFilters(StringTable.qqf());
        }
        /// <summary>
        /// Runs OnRefresh through BackgroundRunner with a 2000 argument. It is used by the service
        /// callback and is also handed to ScorecardScheduler when scorecards are created, so a
        /// reload follows.
        /// </summary>
        private void ScheduleRefresh()
        {
            BackgroundRunner.RunInBackground(OnRefresh, 2000);
        }
        /// <summary>
        /// Every edit action builds a ScorecardScheduler with no refresh callback and gives it all
        /// scorecards currently held by scorecardList.
        /// </summary>
        private void BuildEditMenu()
        {
            editMenu = new ContextMenuBuilder();
            editMenu.AddItem(StringTable.GetString117(), Resources.edit, EditScorecards, Keys.None);
            editMenu.AddItem(StringTable.pob(), Resources.delete, DeleteScorecards, Keys.None);
            editMenu.AddItem(StringTable.pmd(), Resources.batch, AssignBatch, Keys.None);
            editMenu.AddItem(StringTable.qso(), Resources.timeline, Reschedule, Keys.None);
            editMenu.AddItem(StringTable.phw(), Resources.license, AssignLicense, Keys.None);
            editMenu.AddItem(StringTable.oxv(), Resources.sms, SendSms, Keys.None);
            editButton.Click += new EventHandler(ShowEditMenu);
        }

        /// <summary>
        /// First activation builds the view, and every activation, including the first, reloads the
        /// list silently.
        /// </summary>
        public override void OnActivated()
        {
            if (itemControl == null)
            {
                BuildView();
            }
            Reload();
        }
        /// <summary>
        /// Always loads silently: no status item and no error dialog.
        /// </summary>
        private void Reload()
        {
            LoadData(true);
        }
        /// <summary>
        /// Asks for one or more registration numbers, checked against the keys of
        /// CandidatesByRegno. The text is split on the GetString33 separator with empty pieces
        /// dropped.
        /// </summary>
        private void ShowCandidatePicker()
        {
            var modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            var validator = FieldValidator.CreateRegnoFromList(App.Services.CandidateRepository.CandidatesByRegno.Keys.ToArray(), false, StringTable.oxi(), false);
            var regnoInput = modal.AddTextField(StringTable.qqg(), 1f, StringTable.GetString11(), false, StringTable.GetString11(), validator);
            modal.Title = StringTable.pns();
            modal.AddCancelButton(StringTable.GetString138());
            modal.PrependButton(StringTable.oyb(), null, (s, e) =>
            {
                if (!modal.ValidateInputs())
                {
                    return;
                }
                var regnos = regnoInput.DisplayValue().Split(new string[] { StringTable.GetString33() }, StringSplitOptions.RemoveEmptyEntries);
                modal.Dismiss();
                var candidates = new List<CandidateTable>();
                foreach (var regno in regnos)
                {
                    // The dictionary indexer throws for a number not in CandidatesByRegno, so this
                    // relies on ValidateInputs having passed, using the validator built from those
                    // same keys.
                    candidates.Add(App.Services.CandidateRepository.CandidatesByRegno[regno]);
                }
                // Creates the scorecards through BackgroundRunner with a 500 argument, after the
                // modal is already dismissed.
                BackgroundRunner.RunInBackground(() => CreateScorecards(candidates), 500);
            }, StringTable.GetString11(), StringTable.GetString11());
            modal.ShowDialog(itemControl.FindForm());
        }
        /// <summary>
        /// Picks one group and creates scorecards for all its candidates. With no groups it shows a
        /// message and returns, which keeps SelectedIndex = 0 below valid.
        /// </summary>
        private void ShowGroupPicker()
        {
            var groups = ServiceLocator.GetSyncService().GetClassNames(false);
            if (groups.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.qqi(), StringTable.pns(), StringTable.GetString11(), null, null);
                return;
            }
            var modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            var groupSelector = modal.AddComboField(StringTable.oxt(), groups, 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);
            groupSelector.AsComboBox().SelectedIndex = 0;
            modal.Title = StringTable.pns();
            modal.AddCancelButton(StringTable.GetString138());
            modal.PrependButton(StringTable.oyb(), null, (s, e) =>
            {
                var group = groupSelector.Value();
                modal.Dismiss();
                var candidates = ServiceLocator.GetSyncService().GetCandidatesByClass(new string[] { group });
                BackgroundRunner.RunInBackground(() => CreateScorecards(candidates), 500);
            }, StringTable.GetString11(), StringTable.GetString11());
            modal.ShowDialog(itemControl.FindForm());
        }

        /// <summary>
        /// Passes ScheduleRefresh so the scheduler can trigger a delayed reload once the scorecards
        /// are created.
        /// </summary>
        private void CreateScorecards(List<CandidateTable> candidates)
        {
            var form = new ScorecardScheduler(itemControl.FindForm(), ScheduleRefresh);
            form.CreateScorecards(candidates);
        }
        /// <summary>
        /// Imports the chosen file in the background. OK and Yes both count as confirmation. The
        /// status item added here is removed in the completion callback before the result is shown.
        /// </summary>
        private void ImportFile(string filter)
        {
            var dialog = new OpenFileDialog();
            dialog.Filter = filter;
            dialog.Title = StringTable.qsp();
            var result = dialog.ShowDialog();
            if (result == DialogResult.OK || result == DialogResult.Yes)
            {
                var statusId = StatusPanel.GetInstance().AddItem(StringTable.qsq(), Resources.xls_import, ItemAlignment.Center, null);
                var fileName = dialog.FileName;
                ScorecardService.GetInstance().ImportFileInBackground(fileName, response =>
                {
                    StatusPanel.GetInstance().RemoveItem(statusId);
                    ShowImportResult(response);
                });
            }
        }
        /// <summary>
        /// A failed import gets a modal message dialog, and a successful one a non-blocking
        /// notification, both with the service's message.
        /// </summary>
        private void ShowImportResult(OperationResult response)
        {
            var title = StringTable.qsr();
            if (!response.IsSuccess())
            {
                ControlFactory.ShowMessageDialog(response.GetMessage(), title, StringTable.GetString11(), null, null);
                return;
            }
            Notifier.ShowNotification(title, response.GetMessage(), null);
        }
        /// <summary>
        /// Reads the label from the filters dictionary, so ResetFilters must have run first.
        /// BuildView does this before the first OnActivated reaches here. When silent is true, no status
        /// item is shown and failures give no dialog.
        /// </summary>
        private void LoadData(bool silent = true)
        {
            // The label is shown at once. On success it is shown again with the formatted
            // scorecard count inserted between the rea and GetString174 pieces.
            var filterLabel = filters[StringTable.GetString139()].ToString();
            filterPanel.SelectedLabel().Text = filterLabel;
            // Only replaced by a real status id when silent is false. The callback removes the
            // item under the same condition.
            var statusId = StringTable.GetString11();
            if (!silent)
            {
                statusId = StatusPanel.GetInstance().AddItem(filterLabel, Resources.filter_edit, ItemAlignment.Center, null);
            }
            // Hands the whole filters dictionary to the service. On success the callback's payload
            // is cast to List<ScorecardTable>.
            ScorecardService.GetInstance().SaveScorecards(filters, response =>
            {
                if (!silent)
                {
                    StatusPanel.GetInstance().RemoveItem(statusId);
                }
                if (response.IsSuccess())
                {
                    var scorecards = (List<ScorecardTable>)response.GetPayload();
                    // The list is only replaced when the candidate repository has entries.
                    // Otherwise the previous rows stay while the label still shows the new count.
                    if (App.Services.CandidateRepository.CandidatesByRegno.Count > 0)
                    {
                        scorecardList.SetScorecards(scorecards);
                    }
                    filterPanel.SelectedLabel().Text = filterLabel + StringTable.rea() + scorecards.Count.ToString(StringTable.pbk()) + StringTable.GetString174();
                    return;
                }
                // Any failure empties the list even when silent. Only the error dialog depends on
                // silent.
                scorecardList.SetScorecards(new List<ScorecardTable>());
                if (!silent)
                {
                    ControlFactory.ShowMessageDialog(response.GetMessage(), StringTable.rel(), StringTable.GetString11(), null, null);
                }
            });
        }

        /// <summary>
        /// Resets every criterion: the label key gets status, the five text keys get the
        /// GetString11 value and both date bounds get 0. It returns the same shared instance, and
        /// callers overwrite individual keys afterward.
        /// </summary>
        private Dictionary<string, object> ResetFilters(string status = "")
        {
            filters[StringTable.GetString139()] = status;
            filters[StringTable.onx()] = StringTable.GetString11();
            filters[StringTable.oxa()] = StringTable.GetString11();
            filters[StringTable.pfo()] = StringTable.GetString11();
            filters[StringTable.pij()] = StringTable.GetString11();
            filters[StringTable.pmb()] = StringTable.GetString11();
            filters[StringTable.oxb()] = 0;
            filters[StringTable.oxc()] = 0;
            return filters;
        }
        /// <summary>
        /// Offers the keys of GetAllLinks as batch choices. An empty set shows a message instead of
        /// the modal.
        /// </summary>
        private void ShowBatchFilter()
        {
            var batches = ServiceLocator.GetApiService().GetAllLinks().Keys.ToList();
            if (batches.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.qss(), StringTable.qpz(), StringTable.GetString11(), null, null);
                return;
            }
            var modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            var radioBtn = modal.AddComboField(StringTable.pfw(), batches, 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);
            // Returns without showing anything if the combo ended up with no items.
            if (radioBtn.AsComboBox().Items.Count == 0)
            {
                return;
            }
            radioBtn.AsComboBox().SelectedIndex = 0;
            modal.AddCancelButton(StringTable.GetString138());
            modal.PrependButton(StringTable.oyb(), null, (s, e) =>
            {
                if (string.IsNullOrEmpty(radioBtn.Value()))
                {
                    return;
                }
                modal.Dismiss();
                var batch = radioBtn.Value();
                // Builds the label from the rem and ozq pieces around the batch name, then sets
                // only the pfo key.
                ResetFilters(StringTable.rem() + batch + StringTable.ozq());
                filters[StringTable.pfo()] = batch;
                LoadData(false);
            }, StringTable.GetString11(), StringTable.GetString11());
            modal.Title = StringTable.qpz();
            modal.ShowDialog(itemControl.FindForm());
        }
        /// <summary>
        /// Filters by the text entered. An empty value leaves the modal open, and a non-empty one
        /// is stored upper-cased under the onx key.
        /// </summary>
        private void ShowNameFilter()
        {
            var modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            var radioBtn = modal.AddTextField(StringTable.qik(), 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);
            modal.AddCancelButton(StringTable.GetString138());
            modal.PrependButton(StringTable.oyb(), null, (s, e) =>
            {
                if (string.IsNullOrEmpty(radioBtn.Value()))
                {
                    return;
                }
                modal.Dismiss();
                ResetFilters(StringTable.ren());
                filters[StringTable.onx()] = radioBtn.Value().ToUpper();
                LoadData(false);
            }, StringTable.GetString11(), StringTable.GetString11());
            modal.Title = StringTable.qil();
            modal.ShowDialog(itemControl.FindForm());
        }
        /// <summary>
        /// Filters by one group. When GetClassNames returns nothing, the method returns silently
        /// without a dialog.
        /// </summary>
        private void ShowGroupFilter()
        {
            var repository = ServiceLocator.GetSyncService();
            var modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            var radioBtn = modal.AddComboField(StringTable.oxt(), repository.GetClassNames(false), 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);
            if (radioBtn.AsComboBox().Items.Count == 0)
            {
                return;
            }
            radioBtn.AsComboBox().SelectedIndex = 0;
            modal.AddCancelButton(StringTable.GetString138());
            modal.PrependButton(StringTable.oyb(), null, (s, e) =>
            {
                if (string.IsNullOrEmpty(radioBtn.Value()))
                {
                    return;
                }
                modal.Dismiss();
                string selected = radioBtn.Value();
                // Label is rem + group + rdy. Only the oxa key carries the group.
                ResetFilters(StringTable.rem() + selected + StringTable.rdy());
                filters[StringTable.oxa()] = selected;
                LoadData(false);
            }, StringTable.GetString11(), StringTable.GetString11());
            modal.Title = StringTable.qli();
            modal.ShowDialog(itemControl.FindForm());
        }
        /// <summary>
        /// Offers four fixed TestTable statuses and stores the chosen one under the pij key.
        /// </summary>
        private void ShowStatusFilter()
        {
            var modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            var statusOptions = new List<string> { TestTable.NOT_LICENSED_STATUS,
                TestTable.PENDING_STATUS,
                TestTable.ONGOING_STATUS,
                TestTable.SUBMITTED_STATUS
            };
            var radioBtn = modal.AddComboField(StringTable.qst(), statusOptions, 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);
            modal.AddCancelButton(StringTable.GetString138());
            modal.PrependButton(StringTable.oyb(), null, (s, e) =>
            {
                if (string.IsNullOrEmpty(radioBtn.Value()))
                {
                    return;
                }
                modal.Dismiss();
                string selected = radioBtn.Value();
                ResetFilters(StringTable.qgu() + selected + StringTable.reo());
                filters[StringTable.pij()] = selected;
                LoadData(false);
            }, StringTable.GetString11(), StringTable.GetString11());
            modal.Title = StringTable.qqa();
            modal.ShowDialog(itemControl.FindForm());
        }

        /// <summary>
        /// Called by the preset date items. The label is the supplied text, and the two ints become
        /// the only date bounds with every other criterion reset.
        /// </summary>
        private void ApplyDateRange(string detailed, int from, int toDate)
        {
            ResetFilters(detailed);
            filters[StringTable.oxb()] = from;
            filters[StringTable.oxc()] = toDate;
            LoadData(false);
        }

        /// <summary>
        /// Uses the same label as the initial reset in BuildView, so all criteria return to their
        /// defaults.
        /// </summary>
        private void ShowAll()
        {
            ResetFilters(StringTable.qqf());
            LoadData(false);
        }
        /// <summary>
        /// Combines name codes, group, status, batch and a date range in one dialog. Unlike the
        /// single filters, it sets several keys after one reset. It reads groups[0] as the combo's
        /// default value.
        /// </summary>
        private void ShowSearch()
        {
            var defaultFilter = StringTable.qsu();
            var modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.LARGE);
            var groups = ServiceLocator.GetSyncService().GetClassNames(true);
            var codeInput = modal.AddTextField(StringTable.qik(), 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);
            var groupSelector = modal.AddComboField(StringTable.oxt(), groups, 1f, groups[0], false, StringTable.GetString11(), null);
            var statusOptions = new List<string> { StringTable.GetString11(),
                TestTable.NOT_LICENSED_STATUS,
                TestTable.PENDING_STATUS,
                TestTable.ONGOING_STATUS,
                TestTable.SUBMITTED_STATUS
            };
            var statusSelector = modal.AddComboField(StringTable.qst(), statusOptions, 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);
            var batchInput = modal.AddTextField(StringTable.pmd(), 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);
            var startPicker = ControlFactory.CreateWideDatePicker(100, 0, 0);
            var endPicker = ControlFactory.CreateWideDatePicker(100, 0, 0);
            modal.AddHostedField(StringTable.qqp(), startPicker, 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);
            modal.AddHostedField(StringTable.qqq(), endPicker, 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);
            modal.Title = defaultFilter;
            modal.AddCancelButton(StringTable.GetString138());
            modal.PrependButton(StringTable.owl(), null, (s, e) =>
            {
                modal.Dismiss();
                // Only a selected index above 1 is sent as a group. Indices 0 and 1 both give the
                // GetString11 value, so selecting index 2 is the first that filters by group.
                var group = groupSelector.AsComboBox().SelectedIndex > 1 ? groupSelector.Value() : StringTable.GetString11();
                // Only the whole text is trimmed, not each code. "A, B" becomes "A" and " B",
                // which are rejoined with the GetString33 separator, the same one
                // ShowCandidatePicker splits on.
                var codes = codeInput.Value().Trim().Split(new char[] { ',' }).ToList();
                var batch = batchInput.Value().Trim().ToUpper();
                var status = statusSelector.Value();
                // Start and end pickers go through different converters (date-only and end-of-day)
                // into the int bounds stored under oxb and oxc.
                int from = TimeConverter.ToPhpDateOnly(startPicker.Value);
                int toDate = TimeConverter.ToPhpEndDateOnly(endPicker.Value);
                ResetFilters(defaultFilter);
                filters[StringTable.oxa()] = group;
                filters[StringTable.pmb()] = batch;
                filters[StringTable.pij()] = status;
                filters[StringTable.onx()] = string.Join(StringTable.GetString33(), codes);
                filters[StringTable.oxb()] = from;
                filters[StringTable.oxc()] = toDate;
                LoadData(false);
            }, StringTable.GetString11(), StringTable.GetString11());
            modal.ShowDialog(itemControl.FindForm());
        }
        /// <summary>
        /// Turns each grid row into a ScorecardTable via SetProperty, then validates the whole
        /// list. On a validation failure it notifies and reopens the same dialog so the rows can be
        /// corrected.
        /// </summary>
        private void SaveEntries(List<Dictionary<string, string>> entries)
        {
            var scorecards = new List<ScorecardTable>();
            foreach (var entry in entries)
            {
                var scorecard = new ScorecardTable();
                scorecard.SetProperty(entry);
                scorecards.Add(scorecard);
            }
            var title = StringTable.qsv();
            var service = ScorecardService.GetInstance();
            var validation = service.ValidateScorecards(scorecards);
            if (!validation.IsSuccess())
            {
                Notifier.ShowNotification(title, validation.GetMessage(), null);
                entryDialog.Show(itemControl.FindForm());
                return;
            }
            // Only the validated payload is added. The dialog is reopened when the add fails, and
            // its grid is cleared only on success.
            ScorecardService2.AddScorecards((List<ScorecardTable>)validation.GetPayload(), response =>
            {
                Notifier.ShowNotification(title, validation.GetMessage(), null);
                if (!response.IsSuccess())
                {
                    entryDialog.Show(itemControl.FindForm());
                    return;
                }
                entryDialog.ResetGrid();
            });
        }
        /// <summary>
        /// Exports the listed scorecards. An empty list shows a message before any file dialog
        /// opens.
        /// </summary>
        private void ExportFile(string extension)
        {
            var title = StringTable.qlx();
            if (scorecardList.ItemCount() == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.qsw(), title, StringTable.GetString11(), null, null);
                return;
            }
            var sfd = new SaveFileDialog();
            sfd.FileName = StringTable.qsx() + extension;
            sfd.DefaultExt = extension;
            sfd.Title = StringTable.qsy();
            var result = sfd.ShowDialog();
            if (result == DialogResult.OK || result == DialogResult.Yes)
            {
                // Rebuilds the path from the chosen directory and base name plus the extension
                // argument. A typed name such as "report.old" is saved as "report" followed by
                // that extension.
                var filepath = Path.Combine(Path.GetDirectoryName(sfd.FileName), Path.GetFileNameWithoutExtension(sfd.FileName) + extension);
                var tableObjects = scorecardList.GetScorecards().ToArray<BaseTable>();
                var response = ExcelExporter.SaveTables(filepath, tableObjects, StringTable.qsz());
                // SaveTables reports a bool: true gets a notification, false a message dialog.
                if (response)
                {
                    Notifier.ShowNotification(title, StringTable.pgq(), null);
                }
                else
                {
                    ControlFactory.ShowMessageDialog(StringTable.pgr(), title, StringTable.GetString11(), null, null);
                }
            }
        }
        /// <summary>
        /// Shows the listed scorecards in a read-only-style grid inside a large modal. Like export,
        /// it refuses an empty list with a message.
        /// </summary>
        private void ShowTable()
        {
            var title = StringTable.qlx();
            if (scorecardList.ItemCount() == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.qta(), title, StringTable.GetString11(), null, null);
                return;
            }

            var dgv = ControlFactory.CreateGrid(200, 400);
            dgv.DataSource = ExcelExporter.ToDataTable(
                scorecardList.GetScorecards().ToArray<BaseTable>());

            var form = ControlFactory.CreateModal(ModalSize.LARGE, ModalSize.LARGE);
            form.AddControlSized(dgv, 1f, 1f, true, StringTable.GetString11());
            form.AddCancelButton(StringTable.GetString217());
            form.Title = StringTable.paw();
            form.ShowDialog(itemControl.FindForm());
        }

        /// <summary>
        /// Target of ScheduleRefresh's delayed run. It reloads silently with the current filters.
        /// </summary>
        private void OnRefresh()
        {
            Reload();
        }
        /// <summary>
        /// Hands the listed scorecards to the same CreateScorecards path used for new ones, but
        /// with no refresh callback.
        /// </summary>
        private void EditScorecards()
        {
            var form = new ScorecardScheduler(itemControl.FindForm(), null);
            form.CreateScorecards(scorecardList.GetScorecards());
        }
        private void DeleteScorecards()
        {
            var form = new ScorecardScheduler(itemControl.FindForm(), null);
            form.ConfirmDelete(scorecardList.GetScorecards());
        }
        private void AssignBatch()
        {
            var form = new ScorecardScheduler(itemControl.FindForm(), null);
            form.ShowBatchNumberDialog(scorecardList.GetScorecards());
        }
        private void Reschedule()
        {
            var form = new ScorecardScheduler(itemControl.FindForm(), null);
            form.ShowRescheduleDialog(scorecardList.GetScorecards());
        }
        private void AssignLicense()
        {
            var form = new ScorecardScheduler(itemControl.FindForm(), null);
            form.ShowLicenseDialog(scorecardList.GetScorecards());
        }
        private void SendSms()
        {
            var form = new ScorecardScheduler(itemControl.FindForm(), null);
            form.ShowSmsComposer(scorecardList.GetScorecards());
        }

        /// <summary>
        /// Opens the edit menu just below the edit button's bottom-left corner.
        /// </summary>
        private void ShowEditMenu(object sender, EventArgs e)
        {
            editMenu.ShowAt(editButton, new Point(0, editButton.Height));
        }
    }
}
