/*
 * Builds and runs a candidate page: a toolbar with add, import and edit buttons, a dropdown that
 * picks how the list is filtered, export and send buttons, and a paged candidate list. Every
 * filter entry point first clears the shared taskFilter dictionary through resetFilter, then sets
 * its own criteria, then calls showAll. showAll passes the whole dictionary to the sync service's
 * FindCandidates and pushes the rows into candidateView. Controls are built once, on first
 * activation; after that, each activation and each repository change callback reruns the current
 * filter. Import paths hand files or form rows to a repository and report its OperationResult,
 * while export paths work on whatever candidateView currently holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Newtonsoft.Json;
using Lib;
using Svg.Elements;
using NiceViews;
using System.Drawing;
using App.Services;
using Charting;
using Alerts;
using System.IO;
using Support;
using TestCentre;
using TestCentre.Properties;
using ControlFactory = Charting.ControlFactory;

namespace App.Views
{
    /// <summary>
    /// A page item whose itemControl stays null until OnActivated first runs; every field except
    /// taskFilter is created in initControls, so nothing else may run before that.
    /// </summary>
    class CandidatePanel : PageItemBase
    {
        private Alerts.PageNavigator bottomView;
        private ContextMenuBuilder importMenu;
        private ContextMenuBuilder sendMenu;
        private ContextMenuBuilder exportMenu;
        private DropdownPanel groupView;
        private CandidateListPanel candidateView;
        private RoundButton sendFileButton;
        private RoundButton export;
        private DataEntryDialog entryForm;
        /// <summary>
        /// Query passed unchanged to FindCandidates; once resetFilter has run it holds five keys: a
        /// display label, two string criteria, and a start index and a limit that reset to 0. It
        /// lives as long as the panel, so each filter change overwrites the previous one in place.
        /// </summary>
        private Dictionary<string, object> taskFilter;
        private ToolTip toolTip;

        public CandidatePanel(string name, System.Drawing.Image image) : base(name, image)
        {
            taskFilter = new Dictionary<string, object>();
        }
        /// <summary>
        /// Builds the control tree and registers every handler and the repository callback. Layout
        /// uses height (16) as a spacing unit: the toolbar sits at top 16, the dropdown 16 below it
        /// and 24 from the left, and the pager 4 below the dropdown and 16 from the left.
        /// </summary>
        private void initControls()
        {
            int height;
            int buttonSize = 32;
            itemControl    = new Panel() { Width = 100, Height = 50 };
            height         = 16;
            FlowLayoutPanel topPanel = new FlowLayoutPanel()
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                FlowDirection = FlowDirection.LeftToRight,
                Left = 32,
                Top = height
            };

            toolTip = new ToolTip { IsBalloon = true };

            itemControl.Controls.Add(topPanel);
            var colorButtonSize = 32;
            // A right margin of height / 2 = 8 px separates the toolbar buttons.
            Padding padding = new Padding(0, 0, height / 2, 0);
            var addButton   = ControlFactory.CreateRoundButton(StringTable.oxu(), 100, colorButtonSize, 0, 0, ThemeColors.AddColor, Resources.add);
            addButton.Margin            = padding;
            addButton.Click            += delegate (object sender, EventArgs e) {   
                this.addCandidate();
            };
            topPanel.Controls.Add(addButton);
            // Gives the data-entry dialog one string column per key of a default CandidateTable's
            // export data, so its grid follows whatever fields CandidateTable exports; rows come
            // back keyed by those same names, which SetProperty consumes in
            // OnCandidateImportFromForm.
            Dictionary<string, Type> propTypes = new Dictionary<string, Type>();
            foreach(var item in new CandidateTable().ToExportData(null).Keys) {
                propTypes[item] = typeof(string);
            }
            entryForm       = new DataEntryDialog(propTypes, StringTable.qle(), (results) => { this.OnCandidateImportFromForm(results); }, StringTable.oyb());
            var importButton = ControlFactory.CreateRoundButton(StringTable.oyo(), 120, colorButtonSize, 0, 0, ThemeColors.SendColor, Resources.import);
            importButton.Margin = padding;
            importButton.ImagePad = 8;
            importMenu = new ContextMenuBuilder();
            importMenu.AddItem(StringTable.owm(), Resources.xls_import, this.OnCandidateImportExcel, Keys.None);
            importMenu.AddItem(StringTable.own(), Resources.csv_import, this.OnCandidateImportCsv, Keys.None);
            // The same entryForm instance is reused each time, so rows left after a failed import
            // are still there when it reopens, until ResetGrid clears them.
            importMenu.AddItem(StringTable.qlf(), Resources.table, () => { entryForm.Show(itemControl.FindForm()); }, Keys.None);
            importMenu.AddItem(StringTable.owo(), Resources.link, this.OnCandidateImportUrl, Keys.None);
            importButton.Click         += delegate (object sender, EventArgs e) {
                importMenu.ShowAt(importButton, new Point(0, importButton.Height));
            };
            topPanel.Controls.Add(importButton);
            var editButton  = ControlFactory.CreateRoundButton(StringTable.GetString117(), 100, colorButtonSize, 0, 0, ThemeColors.DeleteColor, Resources.edit);
            editButton.ImagePad = 8;
            editButton.Margin = padding;
            editButton.Click    += delegate (object sender, EventArgs e) {
                this.editCandidate();
            };
            topPanel.Controls.Add(editButton);
            topPanel.MinimumSize    = new Size(0, buttonSize + 2);
            groupView     = new DropdownPanel();
            groupView.Panel().Top  = topPanel.Bottom + height;
            groupView.Panel().Left = height + height / 2;
            itemControl.Controls.Add(groupView.Panel());
            groupView.MenuBuilder().AddItem(StringTable.qlg(), Resources.candidate, this.showAllCandidates, Keys.None);
            groupView.MenuBuilder().AddItem(StringTable.qil(), Resources.password, this.showTextFilter, Keys.None);
            groupView.MenuBuilder().AddItem(StringTable.qlh(), Resources.candidate, this.searchByName, Keys.None);
            groupView.MenuBuilder().AddItem(StringTable.qli(), Resources.group, this.showList, Keys.None);
            // Each date preset calls setFilter with its label, a start index and a limit,
            // replacing any earlier criteria.
            DateRangeMenu.AddPresetItems(groupView.MenuBuilder(), null, StringTable.pau(), (text, i, j) => this.setFilter(text, i, j));

            sendFileButton = ControlFactory.CreateRoundButton(StringTable.oyl(), 100, colorButtonSize, 0, 0, null, Resources.send);
            sendMenu = new ContextMenuBuilder();
            // The SMS composer receives the candidates currently listed, that is, the result of
            // the active filter rather than the whole repository.
            sendMenu.AddItem(StringTable.qlj(), Resources.sms, () => { CandidateDialogs.ShowSmsComposer(candidateView.GetCandidates(), itemControl.FindForm()); }, Keys.None);
            sendFileButton.Click         += delegate (object sender, EventArgs e) {
                // The x offset is button width minus menu width, which right-aligns the menu with
                // the button; a 100 px button and a 160 px menu give x = -60, so the menu extends
                // leftwards under it.
                sendMenu.ShowAt(sendFileButton, new Point(sendFileButton.Width - sendMenu.ContextMenu().Width, sendFileButton.Height));
            };
            toolTip.SetToolTip(groupView.ToggleButton(), StringTable.qlk());
            export = ControlFactory.CreateRoundButton(StringTable.qkm(), 100, buttonSize, 0, 0, ThemeColors.SendColor, Resources.export);
            export.ImagePad = 8;
            export.Font = AppFonts.TinyFont;
            groupView.AddButton(export);
            groupView.AddButton(sendFileButton);
            exportMenu = new ContextMenuBuilder();
            exportMenu.AddItem(StringTable.pgl(), Resources.xls_import, () => { this.OnCandidateExport(StringTable.orp()); }, Keys.None);
            exportMenu.AddItem(StringTable.pgm(), Resources.csv_import, () => { this.OnCandidateExport(StringTable.oro()); }, Keys.None);
            exportMenu.AddItem(StringTable.qll(), Resources.table, this.OnCandidateExportAsTable, Keys.None);
            export.Click         += delegate (object sender, EventArgs e) {
                exportMenu.ShowAt(export, new Point(export.Width - exportMenu.ContextMenu().Width, export.Height));
            };
            bottomView = new Alerts.PageNavigator();
            bottomView.Width = 100;
            bottomView.Height = 50;
            bottomView.Top = groupView.Panel().Bottom + 4;
            bottomView.Left = height;
            bottomView.ItemDirection = FlowDirection.LeftToRight;
            candidateView = new CandidateListPanel();
            // The pager uses candidateView as its source, so it pages through whatever
            // SetCandidates last pushed.
            bottomView.Source = candidateView;
            itemControl.Controls.Add(bottomView);
            // Stretches the pager to 16 px from the right edge and to the bottom of the control;
            // for example, an 800 px wide control with the pager at Left 16 gives 800 - 16 - 16 =
            // 768.
            itemControl.Resize += delegate (object sender, EventArgs e) {
                bottomView.Width = itemControl.Width - bottomView.Left - height;
                bottomView.Height = itemControl.Height - bottomView.Top;
                groupView.SetWidth(itemControl.Width);
            };
            // The repository callback is registered under the same key that GetName returns.
            // Invoke runs the refresh on the thread that owns itemControl, so the callback never
            // touches controls from another thread.
            App.Services.CandidateRepository.AddCallback(StringTable.qhc(), () =>
            {
                itemControl.Invoke(new MethodInvoker(()=> {
                    this.refreshCandidate();
                }));
            });
            // Starts with the all-candidates label, like showAllCandidates; the rows themselves
            // are loaded by reloadCandidates in OnActivated, not here.
            this.resetFilter(StringTable.qlm());
        }
        /// <summary>
        /// Runs the reload through BackgroundRunner. The reload keeps the current taskFilter, so a
        /// repository change does not undo the filter the user chose.
        /// </summary>
        private void refreshCandidate()
        {
            BackgroundRunner.RunInBackground(() => { this.reloadCandidates(); }, 1000);
        }
        /// <summary>
        /// Reruns the current taskFilter without changing it.
        /// </summary>
        private void reloadCandidates()
        {
            this.showAll(true);
        }
        private void addCandidate()
        {
            // Passing null for both arguments opens the dialog for a new candidate; editCandidate
            // passes a found candidate instead.
            var candForm = CandidateDialogs.CreateCandidateDialog(null, null);
            candForm.ShowDialog(Svg.Elements.PageNavigator.GetInstance().FindHostForm());
        }
        private void editCandidate()
        {
            // Looks the entered registration number up in the cached CandidatesByRegno first, and
            // only if it is missing reloads everything and checks again before reporting an error
            // on the field.
            ModalForm modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            var regnoEdit = modal.AddTextField(StringTable.pmc(), 1, StringTable.GetString11(), false, StringTable.GetString11(), FieldValidator.CreateRegno(StringTable.oxi(), false));
            modal.AddCancelButton(StringTable.GetString138());
            // A one-slot array the click handler can read; it is filled with the button
            // PrependButton returns, so by the time a click runs it holds the submit button
            // itself.
            RoundButton[] submitButtons = new RoundButton[1];
            submitButtons[0] = modal.PrependButton(StringTable.oyb(), null, (sender, evt) => {
                if (!modal.ValidateInputs()) {
                    return;
                }
                string regno = regnoEdit.Value();
                // Wrapped in modal.Invoke because it can run from the LoadAllAsync callback as
                // well as directly from the click handler.
                Action showCandidate = () => {
                    modal.Invoke(new MethodInvoker(() => {
                        modal.Dismiss();
                        CandidateDialogs.CreateCandidateDialog(App.Services.CandidateRepository.CandidatesByRegno[regno], null).ShowDialog(Svg.Elements.PageNavigator.GetInstance().FindHostForm());
                    }));
                };
                if (App.Services.CandidateRepository.CandidatesByRegno.ContainsKey(regno)) {
                    showCandidate();
                    return;
                }
                // Disabled while the reload runs, so repeated clicks cannot start more loads; the
                // callback enables it again.
                submitButtons[0].Enabled = false;
                // The result argument is not read; success is judged only by whether regno now
                // appears in CandidatesByRegno, so a failed load and an unknown number both
                // produce the field error.
                App.Services.CandidateRepository.LoadAllAsync((result) => {
                    submitButtons[0].Enabled = true;
                    if (!App.Services.CandidateRepository.CandidatesByRegno.ContainsKey(regno)) {
                        regnoEdit.Caption(StringTable.rdv());
                        regnoEdit.HasError(true);
                        return;
                    }
                    showCandidate();
                });
            }, StringTable.GetString11(), StringTable.GetString11());
            modal.Title = StringTable.oxm();
            modal.ShowDialog(Svg.Elements.PageNavigator.GetInstance().FindHostForm());
        }
        /// <summary>
        /// Every filter entry point calls this first, so criteria from the previous filter never
        /// combine with the new one. For example, after a class filter, choosing text search sets
        /// the class criterion back to its default and the start index and limit back to 0.
        /// </summary>
        private Dictionary<string, object> resetFilter(string text = "")
        {
            taskFilter[StringTable.GetString139()] = text;
            taskFilter[StringTable.onx()] = StringTable.GetString11();
            taskFilter[StringTable.oxa()] = StringTable.GetString11();
            taskFilter[StringTable.oxb()] = 0;
            taskFilter[StringTable.oxc()] = 0;
            return taskFilter;
        }
        /// <summary>
        /// Stores the entered text under the same criterion key that searchByName fills with joined
        /// registration numbers; an empty entry leaves the modal open.
        /// </summary>
        private void showTextFilter()
        {
            ModalForm modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            var textEdit = modal.AddTextField(StringTable.qik(), 1, StringTable.GetString11(), false, StringTable.GetString11(), null);
            modal.AddCancelButton(StringTable.GetString138());
            modal.PrependButton(StringTable.oyb(), null, (sender, evt) => {
                if (string.IsNullOrEmpty(textEdit.Value())) {
                    return;
                }
                modal.Dismiss();
                // resetFilter must come before the criterion is set, because it overwrites that
                // key.
                this.resetFilter(StringTable.rdw());
                taskFilter[StringTable.onx()] = textEdit.Value();
                this.showAll(true);
            }, StringTable.GetString11(), StringTable.GetString11());
            modal.Title = StringTable.qil();
            modal.ShowDialog(itemControl.FindForm());
        }
        /// <summary>
        /// Offers the sync service's class names; if there are none, it returns before the modal is
        /// shown, so the menu item does nothing.
        /// </summary>
        private void showList()
        {
            Charting.CandidateRepository repository = ServiceLocator.GetSyncService();
            ModalForm modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            var picker = modal.AddComboField(StringTable.oxt(), repository.GetClassNames(false), 1, StringTable.GetString11(), false, StringTable.GetString11(), null);
            if(picker.AsComboBox().Items.Count == 0) {
                return;
            }
            picker.AsComboBox().SelectedIndex = 0;
            modal.AddCancelButton(StringTable.GetString138());
            modal.PrependButton(StringTable.oyb(), null, (sender, evt) => { 
                if (string.IsNullOrEmpty(picker.Value())) {
                    return;
                }
                modal.Dismiss();
                // The label wraps the chosen class name between two fixed strings, and the class
                // criterion is set after the reset for the same ordering reason as in
                // showTextFilter.
                this.resetFilter(StringTable.rdx() + picker.Value() + StringTable.rdy());
                taskFilter[StringTable.oxa()] = picker.Value();
                this.showAll(true);
            }, StringTable.GetString11(), StringTable.GetString11());
            modal.Title = StringTable.qli();
            modal.ShowDialog(itemControl.FindForm());
        }
        /// <summary>
        /// Keeps the label, replaces the start index and limit that resetFilter zeroed, and then
        /// reruns the query.
        /// </summary>
        private void setFilter(string text, int startIndex, int limit)
        {
            this.resetFilter(text);
            taskFilter[StringTable.oxb()] = startIndex;
            taskFilter[StringTable.oxc()] = limit;
            this.showAll(true);
        }
        private void showAllCandidates()
        {
            this.resetFilter(StringTable.qlm());
            this.showAll(true);
        }
        /// <summary>
        /// Shows the filter label on the dropdown, then runs FindCandidates on the calling thread
        /// with the whole dictionary. The empty-result message appears only when shouldCheck is
        /// false and nothing matched.
        /// </summary>
        private void showAll(bool shouldCheck = true)
        {
            string text = taskFilter[StringTable.GetString139()].ToString();
            groupView.SelectedLabel().Text = text;
            List<CandidateTable> result = ServiceLocator.GetSyncService().FindCandidates(taskFilter);
            this.candidateView.SetCandidates(result);
            if(!shouldCheck && result.Count == 0) {
                ControlFactory.ShowMessageDialog(StringTable.pfy(), text, StringTable.GetString11(), null, null);
            }
        }
        /// <summary>
        /// Suggests names from the cached repository and, on submit, collects every registration
        /// number whose name matches exactly, ignoring case. Two candidates both named "Ann Lee"
        /// yield both numbers, joined by the GetString33 separator.
        /// </summary>
        private void searchByName()
        {
            string title = StringTable.qln();
            ModalForm modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            var nameEdit = modal.AddTextField(StringTable.qlo(), 1, StringTable.GetString11(), false, StringTable.GetString11(), null).InnerTextBox();
            AutoCompleteStringCollection strings = new AutoCompleteStringCollection();
            foreach(var val in App.Services.CandidateRepository.CandidatesByRegno.Values) {
                strings.Add(val.Name);
            }
            nameEdit.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            nameEdit.AutoCompleteSource = AutoCompleteSource.CustomSource;
            nameEdit.AutoCompleteCustomSource = strings;
            modal.Title = title;
            modal.AddCancelButton(StringTable.GetString138());
            modal.PrependButton(StringTable.qlp(), null, (sender, evt) => { 
                string text = nameEdit.Text.Trim();
                if (string.IsNullOrEmpty(text)) {
                    return;
                }
                List<string> regNo = new List<string>();
                foreach(var cand in App.Services.CandidateRepository.CandidatesByRegno.Values) {
                    if (text.Equals(cand.Name, StringComparison.OrdinalIgnoreCase))
                        regNo.Add(cand.Regno);
                }
                if(regNo.Count == 0) {
                    // Close animation is turned off only on this no-match path, where a message
                    // dialog follows straight after Dismiss.
                    modal.AnimateOnClose = false;
                    modal.Dismiss();
                    ControlFactory.ShowMessageDialog(StringTable.pfy(), title, StringTable.GetString11(), null, null);
                    return;
                }
                modal.Dismiss();
                this.resetFilter(title);
                // Reuses the text criterion key from showTextFilter, so the query receives the
                // joined registration numbers in place of free text.
                taskFilter[StringTable.onx()] = string.Join(StringTable.GetString33(), regNo);
                this.showAll(true);
            }, StringTable.GetString11(), StringTable.GetString11());
            
            modal.ShowDialog(itemControl.FindForm());
        }
        public override void OnActivated()
        {
            // The controls are built only on the first OnActivated; later loads just reload the data, so
            // handlers and the repository callback are not registered twice.
            if(this.itemControl == null)
                this.initControls();
            this.reloadCandidates();
        }
        /// <summary>
        /// A status item is shown while the repository imports, and it is removed in the completion
        /// callback before the result is reported. Both OK and Yes count as confirmation.
        /// </summary>
        private void OnCandidateImportExcel()
        {
            Charting.CandidateRepository repository = ServiceLocator.GetSyncService();
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = StringTable.qlq();
            ofd.Title = StringTable.qlr();
            DialogResult result = ofd.ShowDialog();
            if(result == DialogResult.OK || result == DialogResult.Yes) {
                string taskId = StatusPanel.GetInstance().AddItem(StringTable.qls(), Resources.xls_import, ItemAlignment.Center, null);
                string fileName = ofd.FileName;
                repository.ImportFromExcel(fileName, (results) => {
                    StatusPanel.GetInstance().RemoveItem(taskId);
                    this.handleLoadResult(results);
                });
            }
        }
        /// <summary>
        /// Differs from the Excel path only in the dialog filter, the title and the status icon; it
        /// calls the same repository method.
        /// </summary>
        private void OnCandidateImportCsv()
        {
            Charting.CandidateRepository repository = ServiceLocator.GetSyncService();
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = StringTable.qlt();
            ofd.Title = StringTable.qlu();
            DialogResult result = ofd.ShowDialog();
            if(result == DialogResult.OK || result == DialogResult.Yes) {
                string taskId = StatusPanel.GetInstance().AddItem(StringTable.qls(), Resources.csv_import, ItemAlignment.Center, null);
                string fileName = ofd.FileName;
                repository.ImportFromExcel(fileName, (results) => {
                    StatusPanel.GetInstance().RemoveItem(taskId);
                    this.handleLoadResult(results);
                });
            }
        }
        /// <summary>
        /// Failures get a blocking message dialog and successes a passing notification; neither
        /// path reloads the list here.
        /// </summary>
        private void handleLoadResult(OperationResult result)
        {
            string title = StringTable.qlv();
            if(!result.IsSuccess()) {
                ControlFactory.ShowMessageDialog(result.GetMessage(), title, StringTable.GetString11(), null, null);
                return;
            }
            Notifier.ShowNotification(title, result.GetMessage(), null);
        }
        /// <summary>
        /// Turns each form row into a CandidateTable and has the sync repository check and convert
        /// the batch. If that step fails, the form reopens with its rows so they can be corrected.
        /// If it succeeds, the payload (cast to List&lt;CandidateTable&gt;) is added
        /// asynchronously, and the grid is cleared only when the add also succeeds.
        /// </summary>
        private void OnCandidateImportFromForm(List<Dictionary<string, string>> results)
        {
            string title = StringTable.qlw();
            List<CandidateTable> candidates = new List<CandidateTable>();
            foreach (var result in results) {
                var cand = new CandidateTable();
                cand.SetProperty(result);
                candidates.Add(cand);
            }
            Charting.CandidateRepository repository = ServiceLocator.GetSyncService();
            OperationResult featureResult = repository.ImportCandidates(candidates, StringTable.GetString11());
            if(!featureResult.IsSuccess()) {
                Notifier.ShowNotification(title, featureResult.GetMessage(), null);
                entryForm.Show(itemControl.FindForm());
                return;
            }
            App.Services.CandidateRepository.AddCandidatesAsync((List<CandidateTable>)featureResult.GetPayload(), (resource) => { 
                // The notification shows featureResult's message from the first step, not the add
                // result's, so it appears whether or not the add succeeds.
                Notifier.ShowNotification(title, featureResult.GetMessage(), null);
                if (!resource.IsSuccess()) {
                    entryForm.Show(itemControl.FindForm());
                    return;
                }
                entryForm.ResetGrid();
            });
        }
        private void OnCandidateImportUrl()
        {
            CandidateSync sync = new CandidateSync(StringTable.GetString11(), null);
            sync.ShowConnectDialog();
        }

        /// <summary>
        /// filter is both the default extension and the suffix forced onto the saved name: the
        /// chosen name loses its own extension and gets filter appended in the same folder, so
        /// typing "list.txt" saves "list" plus filter. Only the currently listed candidates are
        /// written, and an empty list stops before any dialog opens.
        /// </summary>
        private void OnCandidateExport(string filter)
        {
            string contextTitle = StringTable.qlx();
            if(candidateView.ItemCount() == 0) {
                ControlFactory.ShowMessageDialog(StringTable.qly(), contextTitle, StringTable.GetString11(), null, null);
                return;
            }

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = StringTable.qlz() + filter;
            dialog.DefaultExt = filter;
            dialog.Title = StringTable.qma();

            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK || result == DialogResult.Yes) {
                string fileName = Path.Combine(Path.GetDirectoryName(dialog.FileName),
                    Path.GetFileNameWithoutExtension(dialog.FileName) + filter);
                BaseTable[] candidates = candidateView.GetCandidates().ToArray();
                // Both export menu entries go through ExcelExporter.SaveTables; only the extension
                // passed as filter differs.
                bool val = ExcelExporter.SaveTables(fileName, candidates, StringTable.qmb());
                if (val) {
                    Notifier.ShowNotification(contextTitle, StringTable.pgq(), null);
                }
                else {
                    ControlFactory.ShowMessageDialog(StringTable.pgr(), contextTitle, StringTable.GetString11(), null, null);
                }
            }
        }

        /// <summary>
        /// Shows the listed candidates read-only in a large modal grid, built through the same
        /// ExcelExporter used for file export, with the same empty-list guard.
        /// </summary>
        private void OnCandidateExportAsTable()
        {
            string contextTitle  = StringTable.qlx();
            if(candidateView.ItemCount() == 0) {
                ControlFactory.ShowMessageDialog(StringTable.qly(), contextTitle, StringTable.GetString11(), null, null);
                return;
            }
            DataGridView table = ControlFactory.CreateGrid(200, 400); 
            BaseTable[] candidates = candidateView.GetCandidates().ToArray();
            table.DataSource = ExcelExporter.ToDataTable(candidates);
            ModalForm modal = ControlFactory.CreateModal(ModalSize.LARGE, ModalSize.LARGE);
            modal.AddControl(table, 1, true, StringTable.GetString11());
            modal.AddCancelButton(StringTable.GetString217());
            modal.Title = StringTable.qmb();
            modal.ShowDialog(itemControl.FindForm());
        }

        /// <summary>
        /// The same key under which initControls registers the repository callback.
        /// </summary>
        public override string GetName()
        {
            return StringTable.qhc();
        }
    }
}
