/*
 * Builds and runs a dashboard page that lists tests through a shared filter dictionary. Its menus
 * add candidates, import rows, filter, export and act on the rows in jyx. The layout is built on
 * the first OnLoad only, and every OnLoad then reloads the list quietly. Each filter resets the
 * dictionary, sets its own criteria and calls LoadTests, which passes the dictionary to jzb.knn
 * and fills jyx and the toolbar label from the result. Some actions take ScheduleRefresh or
 * RefreshResults as a completion callback, and a repository callback registered under the page
 * title also schedules a reload on the panel's thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using TestCentre;
using a;
using b;
using d;
using c;
using Lib;
using NiceViews;
using Widgets;
using Responders;
using Properties = TestCentre.Properties;

namespace Dashboard {
    partial class TestDashboardPage : PageBase {
        /// <summary>
        /// Starts with an empty filter dictionary. LoadTests can't run until ResetFilter has stored
        /// the title key, and BuildLayout calls ResetFilter as its last step. jzb serves both file
        /// imports and filtered loads, through two knn overloads.
        /// </summary>
        public TestDashboardPage(string title, Image icon) : base(title, icon) {
            jzc = new Dictionary<string, object>();
            jzb = adu.knq();
        }

        /// <summary>
        /// Creates every control on the page and wires menus to handlers. OnLoad runs it once,
        /// while lee is still null. Order matters here: jyz must exist before BuildEditMenu
        /// subscribes to its Click, and ResetFilter must run last so the title key exists before
        /// OnLoad's first LoadTests reads it.
        /// </summary>
        void BuildLayout() {
            lee = new Panel { Width = 100, Height = 50 };
            // One spacing value is reused throughout: top-bar offset 16, toolbar indent 16 + 8 =
            // 24, button right margin 8, and the right margin kept on resize.
            var gap = 16;
            var topBar = new FlowLayoutPanel {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                FlowDirection = FlowDirection.LeftToRight,
                Left = 32,
                Top = gap
            };
            jzd = new ToolTip { IsBalloon = true };
            lee.Controls.Add(topBar);

            var buttonHeight = 32;
            var margin = new Padding(0, 0, gap / 2, 0);
            var addButton = DialogFactory.evi(AppStrings.nto(), 120, buttonHeight, 0, 0, ButtonColors.jvl, Properties.Resources.add);
            addButton.Margin = margin;
            jys = new ButtonMenu();
            jys.lbk(AppStrings.ojm(), Properties.Resources.candidate, AddCandidates);
            jys.lbk(AppStrings.ojn(), Properties.Resources.group, AddGroup);
            // Shows the add menu against addButton at offset (0, addButton.Height), one button
            // height down.
            addButton.Click += delegate {
                jys.lbk(addButton, new Point(0, addButton.Height));
            };
            topBar.Controls.Add(addButton);
            
            // Every import-grid column is typed string. The names are the keys a blank TestTable's
            // ToExportData returns when given ImportExcludedColumns.
            var columns = new Dictionary<string, Type>();
            var table = new TestTable();
            foreach (string column in table.ToExportData(table.ImportExcludedColumns()).Keys) {
                columns[column] = typeof(string);
            }
            // Rows confirmed in jza go to ImportRows. After a successful save, ImportRows calls
            // jza.lgb(); after a failure, it reopens the grid with jza.lga.
            jza = new CandidateGrid(columns, AppStrings.opv(), rows => ImportRows(rows), AppStrings.msj());
            var importButton = DialogFactory.evi(AppStrings.msw(), 120, buttonHeight, 0, 0, ButtonColors.jvg, Properties.Resources.import);
            importButton.Margin = margin;
            importButton.cax(8);
            jyt = new ButtonMenu();
            // The xls and csv entries both go to ImportFile, each with a different filter string.
            // The table entry opens jza on the page's form.
            jyt.lbk(AppStrings.mqu(), Properties.Resources.xls_import, delegate { ImportFile(AppStrings.ofi()); });
            jyt.lbk(AppStrings.mqv(), Properties.Resources.csv_import, delegate { ImportFile(AppStrings.ofl()); });
            jyt.lbk(AppStrings.oex(), Properties.Resources.table, delegate {
                jza.lga(lee.FindForm());
            });
            jyt.lbk(AppStrings.mqw(), Properties.Resources.link, ImportFromLink);
            importButton.Click += delegate {
                jyt.lbk(importButton, new Point(0, importButton.Height));
            };
            topBar.Controls.Add(importButton);
            // A minimum height of buttonHeight + 2 = 34 keeps the top bar at least as tall as its
            // buttons.
            topBar.MinimumSize = new Size(0, buttonHeight + 2);

            jyv = new ActionToolbar();
            lee.Controls.Add(jyv.lcm());
            // The toolbar sits gap (16) below the top bar's bottom edge and is indented gap + gap
            // / 2 = 24.
            jyv.lcm().Top = topBar.Bottom + gap;
            jyv.lcm().Left = gap + gap / 2;

            jyv.lcp().lbk(AppStrings.ojq(), Properties.Resources.candidate, ShowAllCandidates);
            jyv.lcp().lbk(AppStrings.ocd(), Properties.Resources.password, FilterByPassword);
            jyv.lcp().lbk(AppStrings.ofa(), Properties.Resources.group, FilterByGroup);
            jyv.lcp().lbk(AppStrings.ngm(), Properties.Resources.group, FilterByName);
            jyv.lcp().lbk(AppStrings.mzu(), Properties.Resources.content, FilterByContent);
            jyv.lcp().lbk(AppStrings.ojs(), Properties.Resources.status, FilterByStatus);
            // Period filtering is added through LabelHelper.lbt instead of lbk. FilterByPeriod
            // receives a title and the start and end bounds.
            LabelHelper.lbt(jyv.lcp(), null, AppStrings.mve(), FilterByPeriod);
            jyv.lcp().lbk(AppStrings.obx(), Properties.Resources.filter_edit, EditFilter);

            jyz = DialogFactory.evi(AppStrings.oju(), 120, 32, 0, 0, ButtonColors.jvh, Properties.Resources.edit);
            jyz.cax(8);
            jyz.Font = ButtonFonts.ire;
            jzd.SetToolTip(jyv.lcn(), AppStrings.ojv());
            jzd.SetToolTip(jyz, AppStrings.ojw());
            jyy = DialogFactory.evi(AppStrings.oee(), 100, 32, 0, 0, ButtonColors.jvg, Properties.Resources.export);
            jyy.cax(8);
            jyy.Font = ButtonFonts.ire;
            // The export and edit buttons live on the toolbar. The menu behind jyz is attached
            // later, in BuildEditMenu.
            jyv.lcm(jyy);
            jyv.lcm(jyz);
            jyu = new ButtonMenu();
            jyu.lbk(AppStrings.naj(), Properties.Resources.xls_export, () => ExportTo(AppStrings.mme()));
            jyu.lbk(AppStrings.nak(), Properties.Resources.csv_export, () => ExportTo(AppStrings.mmd()));
            jyu.lbk(AppStrings.ofd(), Properties.Resources.table, ShowExportTable);
            jyy.Click += delegate {
                // The x offset is jyy.Width minus the menu width, so the menu's right edge lines
                // up with the button's right edge. For example, a 100-wide button and a 160-wide
                // menu give x = -60.
                jyu.lbk(jyy, new Point(jyy.Width - jyu.lbl().Width, jyy.Height));
            };

            // Placed 4 below the toolbar. It holds jyx, the list that LoadTests fills.
            jyr = new ButtonFlowPanel { Width = 100, Height = 50, Top = jyv.lcm().Bottom + 4, Left = gap };
            jyr.bry(FlowDirection.LeftToRight);
            jyx = new ado();
            jyr.bry(jyx);
            lee.Controls.Add(jyr);

            // Keeps jyr filling the panel. Its width is the panel width minus its left (16) minus
            // gap (16), so an 800-wide panel gives 768, and its height runs to the panel's bottom.
            // The toolbar also gets the new width.
            lee.Resize += delegate {
                jyr.Width = lee.Width - jyr.Left - gap;
                jyr.Height = lee.Height - jyr.Top;
                jyv.lcm(lee.Width);
            };

            // Registered under the same key GetTitle returns. The callback goes through
            // lee.Invoke, so ScheduleRefresh runs on the thread that owns the panel.
            TestRepository.ggt(AppStrings.oat(), () => {
                lee.Invoke((MethodInvoker)delegate {
                    ScheduleRefresh();
                });
            });
            BuildEditMenu();
            // This must come last: it stores the title key LoadTests reads, so the first load
            // shows every row under the opw title.
            ResetFilter(AppStrings.opw());
        }

        /// <summary>
        /// Builds the menu for acting on the rows jyx.kmg() returns. Call it only after jyz exists,
        /// since it subscribes to jyz.Click.
        /// </summary>
        void BuildEditMenu() {
            jyw = new ButtonMenu();
            jyw.lbk(AppStrings.lra(), Properties.Resources.edit, EditSelected);
            jyw.lbk(AppStrings.nrx(), Properties.Resources.time, RescheduleSelected);
            jyw.lbk(AppStrings.nik(), Properties.Resources.delete, DeleteSelected);
            jyw.lbk(AppStrings.ntx(), Properties.Resources.approval, ApproveSelected);
            jyw.lbk(AppStrings.ngm(), Properties.Resources.batch, BatchSelected);
            jyw.lbk(AppStrings.opx(), Properties.Resources.timeline, ShowTimeline);
            jyw.lbk(AppStrings.nbw(), Properties.Resources.license, LicenseSelected);
            jyw.lbk(AppStrings.msd(), Properties.Resources.sms, SendSms);
            jyw.lbk(AppStrings.nuo(), Properties.Resources.internet, OnlineSelected);
            jyw.lbk(AppStrings.nsx(), Properties.Resources.local_network, LocalNetworkSelected);
            jyw.lbk(AppStrings.opy(), Properties.Resources.downloading_updates, DownloadUpdates);
            jyz.Click += delegate {
                jyw.lbk(jyz, new Point(0, jyz.Height));
            };
        }

        /// <summary>
        /// lee doubles as the built-once flag. The controls and the repository subscription are
        /// created on the first load only, while every load reloads with the current filter.
        /// </summary>
        public override void OnLoad() {
            if (lee == null) {
                BuildLayout();
            }
            RefreshResults();
        }

        /// <summary>
        /// Defers a quiet reload by 2000 through Scheduler.csr. It serves both as a dialog
        /// completion callback and as the target of the repository notification.
        /// </summary>
        void ScheduleRefresh() {
            Scheduler.csr(() => {
                RefreshResults();
            }, 2000);
        }

        /// <summary>
        /// Reloads quietly with the current filter: no progress item and no error dialog, and on
        /// failure jyx is emptied.
        /// </summary>
        void RefreshResults() {
            LoadTests(true);
        }

        // add candidates
        void AddCandidates() {
            // The text field's descriptor is built from the candidate cache keys. On confirm, and
            // only when dialog.bqm() returns true, the matching cached candidates are opened after
            // a 500 delay.
            var dialog = DialogFactory.evi(ModalSize.SMALL, ModalSize.SMALL);
            var descriptor = FieldDescriptor.dam(CandidateCache.fql.Keys.ToArray(), false, AppStrings.mrq(), false);
            var candidateField = dialog.bpd(AppStrings.ojy(), 1.0f, AppStrings.lmy(), false, AppStrings.lmy(), descriptor);
            dialog.bpd(AppStrings.nto());
            dialog.bpe(AppStrings.lrv());
            dialog.bpd(AppStrings.msj(), null, (sender, args) => {
                if (dialog.bqm()) {
                    var text = candidateField.__nf4e48e664a603543865edc77();
                    // Keys are split on the separator, and empty pieces are dropped. Each
                    // remaining key is trimmed and looked up in the candidate cache, and a key not
                    // in the cache is skipped.
                    var keys = text.Split(new string[] { AppStrings.lnu() }, StringSplitOptions.RemoveEmptyEntries);
                    dialog.bpz();
                    var candidates = new List<CandidateTable>();
                    foreach (var key in keys) {
                        CandidateTable candidate;
                        if (CandidateCache.fql.TryGetValue(key.Trim(), out candidate)) {
                            candidates.Add(candidate);
                        }
                    }
                    // Even an input with no known keys still reaches OpenCandidates, with an empty
                    // list.
                    Scheduler.csr(() => OpenCandidates(candidates), 500);
                }
            });
            dialog.ShowDialog(lee.FindForm());
        }

        void AddGroup() {
            var groups = ServiceLocator.hgi().exu(false);
            // Returning here keeps SelectedIndex = 0 below from pointing at an item that doesn't
            // exist.
            if (groups.Count == 0) {
                DialogFactory.evi(AppStrings.oka(), AppStrings.nto());
                return;
            }
            var dialog = DialogFactory.evi(ModalSize.SMALL, ModalSize.SMALL);
            var groupField = dialog.bpd(AppStrings.msb(), groups, 1.0f, AppStrings.lmy(), false);
            groupField.bkd().SelectedIndex = 0;
            dialog.bpd(AppStrings.nto());
            dialog.bpe(AppStrings.lrv());
            // Unlike AddCandidates, this has no bqm() check. The chosen group's candidates are
            // fetched through exw and opened after a 500 delay.
            dialog.bpd(AppStrings.msj(), null, (sender, args) => {
                var group = groupField.blh();
                dialog.bpz();
                var candidates = ServiceLocator.hgi().exw(new string[] { group });
                Scheduler.csr(() => OpenCandidates(candidates), 500);
            });
            dialog.ShowDialog(lee.FindForm());
        }

        void OpenCandidates(List<CandidateTable> candidates) {
            // ScheduleRefresh is passed as aec's callback here. The row actions further down pass
            // null instead.
            var actions = new aec(lee.FindForm(), () => ScheduleRefresh());
            actions.kpx(candidates, 0, AppStrings.lmy());
        }

        void ImportFile(string filter) {
            // Both OK and Yes count as acceptance. Inside the callback, the progress item is
            // removed before the result is shown, whether the import succeeded or not.
            var openDialog = new OpenFileDialog { Filter = filter, Title = AppStrings.opz() };
            var dialogResult = openDialog.ShowDialog();
            if (dialogResult == DialogResult.OK || dialogResult == DialogResult.Yes) {
                var progress = FilterService.lfl().lfh(AppStrings.oqa(), Properties.Resources.xls_import, ItemAlignment.Center);
                var fileName = openDialog.FileName;
                jzb.knn(fileName, result => {
                    FilterService.lfl().lfi(progress);
                    ShowImportResult(result);
                });
            }
        }

        /// <summary>
        /// Success is shown through MessageService.les and failure through a DialogFactory dialog.
        /// Both display the result's ftf() text under the same title.
        /// </summary>
        void ShowImportResult(LoadResult result) {
            var title = AppStrings.oqb();
            if (result.fte()) {
                MessageService.les(title, result.ftf());
            } else {
                DialogFactory.evi(result.ftf(), title);
            }
        }

        void ImportFromLink() {
            // ScheduleRefresh is passed as afc's callback.
            var linkImport = new afc(AppStrings.lmy(), () => ScheduleRefresh());
            linkImport.kut();
        }

        /// <summary>
        /// Sends the whole filter dictionary to jzb.knn and updates jyx and the toolbar label from
        /// the callback. The label gets the bare title first, and the count is appended only on
        /// success. quiet suppresses both the progress item and the error dialog, but jyx is
        /// emptied on failure either way.
        /// </summary>
        void LoadTests(bool quiet = true) {
            // The indexer throws KeyNotFoundException if ResetFilter has never stored this key.
            var title = jzc[AppStrings.lrw()].ToString();
            jyv.lco().Text = title;
            var progress = AppStrings.lmy();
            if (!quiet) {
                progress = FilterService.lfl().lfh(title, Properties.Resources.filter_edit, ItemAlignment.Center);
            }
            jzb.knn(jzc, result => {
                if (!quiet) {
                    FilterService.lfl().lfi(progress);
                }
                if (result.fte()) {
                    var tests = (List<TestTable>)result.ftg();
                    // The loaded list is handed to jyx only while CandidateCache.fql has at least
                    // one entry.
                    if (CandidateCache.fql.Count > 0) {
                        jyx.__nabfbd10daf8965c8860b3582(tests);
                    }
                    // The label reads: title, then owt, then the count formatted with mvu, then
                    // ltf.
                    jyv.lco().Text = title + AppStrings.owt() + tests.Count.ToString(AppStrings.mvu()) + AppStrings.ltf();
                } else {
                    jyx.__nabfbd10daf8965c8860b3582(new List<TestTable>());
                    if (!quiet) {
                        DialogFactory.evi(result.ftf(), AppStrings.oxu());
                    }
                }
            });
        }

        /// <summary>
        /// Sets the title and returns every criterion to its blank value: the string keys to lmy
        /// and the two period bounds to 0. It changes and returns the shared jzc, not a new
        /// dictionary. Each filter calls it first and then sets its own key, so earlier criteria
        /// never carry over. A key set before the reset would be lost.
        /// </summary>
        Dictionary<string, object> ResetFilter(string title = "") {
            jzc[AppStrings.lrw()] = title;
            jzc[AppStrings.mil()] = AppStrings.lmy();
            jzc[AppStrings.ngk()] = AppStrings.lmy();
            jzc[AppStrings.mzm()] = AppStrings.lmy();
            jzc[AppStrings.mrj()] = 0;
            jzc[AppStrings.mrk()] = 0;
            jzc[AppStrings.ncj()] = AppStrings.lmy();
            return jzc;
        }

        /// <summary>
        /// Empty input returns before bpz(), so the dialog stays up. The password is uppercased and
        /// stored under mil, the key that FilterByGroup and EditFilter fill with joined passwords.
        /// </summary>
        void FilterByPassword() {
            var dialog = DialogFactory.evi(ModalSize.SMALL, ModalSize.SMALL);
            var passwordField = dialog.bpd(AppStrings.occ(), 1.0f, AppStrings.lmy(), false);
            dialog.bpe(AppStrings.lrv());
            dialog.bpd(AppStrings.msj(), null, (sender, args) => {
                if (string.IsNullOrEmpty(passwordField.blh())) {
                    return;
                }
                dialog.bpz();
                ResetFilter(AppStrings.oxv());
                jzc[AppStrings.mil()] = passwordField.blh().ToUpper();
                LoadTests(false);
            });
            dialog.bpd(AppStrings.ocd());
            dialog.ShowDialog(lee.FindForm());
        }

        /// <summary>
        /// When there are no groups, this returns before the dialog is shown. The group's passwords
        /// come from exv and are joined with lnu, the same separator AddCandidates splits on.
        /// </summary>
        void FilterByGroup() {
            var service = ServiceLocator.hgi();
            var dialog = DialogFactory.evi(ModalSize.SMALL, ModalSize.SMALL);
            var groupField = dialog.bpd(AppStrings.msb(), service.exu(false));
            if (groupField.bkd().Items.Count == 0) {
                return;
            }
            groupField.bkd().SelectedIndex = 0;
            dialog.bpe(AppStrings.lrv());
            dialog.bpd(AppStrings.msj(), null, (sender, args) => {
                if (string.IsNullOrEmpty(groupField.blh())) {
                    return;
                }
                dialog.bpz();
                var group = groupField.blh();
                var passwords = ServiceLocator.hgi().exv(new string[] { group });
                ResetFilter(AppStrings.oxw() + group + AppStrings.owr());
                jzc[AppStrings.mil()] = string.Join(AppStrings.lnu(), passwords);
                LoadTests(false);
            });
            dialog.bpd(AppStrings.ofa());
            dialog.ShowDialog(lee.FindForm());
        }

        /// <summary>
        /// Content names are the sorted keys of fku(). With none, the method returns without
        /// showing the dialog.
        /// </summary>
        void FilterByContent() {
            var contentSource = ServiceLocator.hgh();
            var dialog = DialogFactory.evi(ModalSize.SMALL, ModalSize.SMALL);
            var contents = contentSource.fku().Keys.ToList();
            contents.Sort();
            var contentField = dialog.bpd(AppStrings.mzu(), contents);
            if (contentField.bkd().Items.Count == 0) {
                return;
            }
            contentField.bkd().SelectedIndex = 0;
            dialog.bpe(AppStrings.lrv());
            dialog.bpd(AppStrings.msj(), null, (sender, args) => {
                if (string.IsNullOrEmpty(contentField.blh())) {
                    return;
                }
                dialog.bpz();
                var content = contentField.blh();
                ResetFilter(AppStrings.oxw() + content + AppStrings.oxx());
                jzc[AppStrings.mzm()] = content;
                LoadTests(false);
            });
            dialog.bpd(AppStrings.ojr());
            dialog.ShowDialog(lee.FindForm());
        }

        /// <summary>
        /// The name is trimmed and uppercased. Whitespace-only input passes the empty check, since
        /// IsNullOrEmpty is false for it, and is stored as an empty name.
        /// </summary>
        void FilterByName() {
            var dialog = DialogFactory.evi(ModalSize.SMALL, ModalSize.SMALL);
            var nameField = dialog.bpd(AppStrings.ngm());
            dialog.bpe(AppStrings.lrv());
            dialog.bpd(AppStrings.msj(), null, (sender, args) => {
                if (string.IsNullOrEmpty(nameField.blh())) {
                    return;
                }
                dialog.bpz();
                var name = nameField.blh().Trim().ToUpper();
                ResetFilter(AppStrings.oxy());
                jzc[AppStrings.ngk()] = name;
                LoadTests(false);
            });
            dialog.bpd(AppStrings.ocd());
            dialog.ShowDialog(lee.FindForm());
        }

        /// <summary>
        /// Offers the four TestTable status constants. Unlike the group and content filters, no
        /// SelectedIndex is set here.
        /// </summary>
        void FilterByStatus() {
            var dialog = DialogFactory.evi(ModalSize.SMALL, ModalSize.SMALL);
            var statuses = new List<string>{
                TestTable.NOT_LICENSED_STATUS,
                TestTable.PENDING_STATUS,
                TestTable.ONGOING_STATUS,
                TestTable.SUBMITTED_STATUS
            };
            var statusField = dialog.bpd(AppStrings.oqc(), statuses);
            dialog.bpe(AppStrings.lrv());
            dialog.bpd(AppStrings.msj(), null, (sender, args) => {
                if (string.IsNullOrEmpty(statusField.blh())) {
                    return;
                }
                dialog.bpz();
                var status = statusField.blh();
                ResetFilter(AppStrings.oak() + status + AppStrings.oxz());
                jzc[AppStrings.ncj()] = status;
                LoadTests(false);
            });
            dialog.bpd(AppStrings.ojs());
            dialog.ShowDialog(lee.FindForm());
        }

        /// <summary>
        /// Both bounds are set after the reset so they survive it.
        /// </summary>
        void FilterByPeriod(string title, int start, int end) {
            ResetFilter(title);
            jzc[AppStrings.mrj()] = start;
            jzc[AppStrings.mrk()] = end;
            LoadTests(false);
        }

        /// <summary>
        /// Resetting with the opw title leaves every criterion blank, the same state BuildLayout
        /// ends in.
        /// </summary>
        void ShowAllCandidates() {
            ResetFilter(AppStrings.opw());
            LoadTests(false);
        }

        /// <summary>
        /// Sets several criteria at once. exu(true) must return at least one group, since groups[0]
        /// is read as the field's initial value. Confirm has no empty check: it always closes and
        /// reloads. The content criterion stays cleared, because only name, status, passwords and
        /// the period are set after the reset.
        /// </summary>
        void EditFilter() {
            var dialog = DialogFactory.evi(ModalSize.SMALL, ModalSize.LARGE);
            var groups = ServiceLocator.hgi().exu(true);
            var passwordField = dialog.bpd(AppStrings.occ());
            var groupField = dialog.bpd(AppStrings.msb(), groups, 1.0f, groups[0], false);
            var statuses = new List<string>() {
                AppStrings.lmy(),
                TestTable.NOT_LICENSED_STATUS,
                TestTable.PENDING_STATUS,
                TestTable.ONGOING_STATUS,
                TestTable.SUBMITTED_STATUS
            };
            var statusField = dialog.bpd(AppStrings.oqc(), statuses);
            var nameField = dialog.bpd(AppStrings.ngm());
            var startField = DialogFactory.evj(100);
            var endField = DialogFactory.evj(100);
            dialog.bpd(AppStrings.okh(), startField);
            dialog.bpd(AppStrings.oki(), endField);
            var title = AppStrings.oqd();
            dialog.bpd(title);
            dialog.bpe(AppStrings.lrv());
            dialog.bpd(AppStrings.mqt(), null, (object sender, EventArgs args) => {
                dialog.bpz();
                // Only indexes above 1 count as a real group, so indexes 0 and 1 leave the group
                // blank. For example, index 2 takes the third entry and adds that group's
                // passwords from exv.
                var group = groupField.bkd().SelectedIndex > 1 ? groupField.blh() : AppStrings.lmy();
                // Typed passwords are split on commas, then joined with lnu below. An empty box
                // still yields one entry, because splitting an empty string returns a single empty
                // string.
                var passwords = passwordField.blh().Trim().Split(new char[]{','}).ToList();
                if (!string.IsNullOrEmpty(group)) {
                    passwords.AddRange(ServiceLocator.hgi().exv(new string[]{group}));
                }
                var name = nameField.blh().Trim().ToUpper();
                var status = statusField.blh();
                var start = b.au.atr(startField.Value);
                var end = b.au.ats(endField.Value);
                ResetFilter(title);
                jzc[AppStrings.ngk()] = name;
                jzc[AppStrings.ncj()] = status;
                jzc[AppStrings.mil()] = string.Join(AppStrings.lnu(), passwords);
                jzc[AppStrings.mrj()] = start;
                jzc[AppStrings.mrk()] = end;
                LoadTests(false);
            });
            dialog.ShowDialog(lee.FindForm());
        }

        /// <summary>
        /// Fills one TestTable per grid row through SetProperty, checks the list with a new adu's
        /// knn, and passes what the check returns to TestRepository.ggu. A failed check shows its
        /// text and reopens the grid so the rows can be corrected.
        /// </summary>
        void ImportRows(List<Dictionary<string, string>> rows) {
            var tests = new List<TestTable>();
            foreach (var row in rows) {
                var test = new TestTable();
                test.SetProperty(row);
                tests.Add(test);
            }
            var title = AppStrings.oqe();
            var repository = new adu();
            var result = repository.knn(tests);
            if (result.fte()) {
                // Only the tests the check returns are saved. The message shows the check's text
                // after a save, and the save's text after a failed save. After a save the grid is reset, and after a failed save it is
                // reopened for correction.
                TestRepository.ggu((List<TestTable>)result.ftg(), saved => {
                    MessageService.les(title, saved.fte() ? result.ftf() : saved.ftf());
                    if (saved.fte()) {
                        jza.lgb();
                    } else {
                        jza.lga(lee.FindForm());
                    }
                });
            } else {
                MessageService.les(title, result.ftf());
                jza.lga(lee.FindForm());
            }
        }

        void ExportTo(string extension) {
            var title = AppStrings.ofp();
            // Export stops here when jyx's count overload returns 0.
            if (jyx.__nabfbd10daf8965c8860b3582() == 0) {
                DialogFactory.evi(AppStrings.omm(), title);
                return;
            }
            var saveDialog = new SaveFileDialog();
            saveDialog.FileName = AppStrings.nhj() + extension;
            saveDialog.DefaultExt = extension;
            saveDialog.Title = AppStrings.oqf();
            var dialogResult = saveDialog.ShowDialog();
            if (dialogResult == DialogResult.OK || dialogResult == DialogResult.Yes) {
                // Keeps the chosen folder and base name but forces the extension. For example,
                // choosing C:\out\list.txt writes C:\out\list followed by extension.
                var path = Path.Combine(Path.GetDirectoryName(saveDialog.FileName), Path.GetFileNameWithoutExtension(saveDialog.FileName) + extension);
                var items = jyx.kmg().ToArray();
                // The bool from hfu decides between the success message and the error dialog.
                if (ExportService.hfu(path, items, AppStrings.oqg())) {
                    MessageService.les(title, AppStrings.nao());
                } else {
                    DialogFactory.evi(AppStrings.nap(), title);
                }
            }
        }

        /// <summary>
        /// Has the same zero-row guard as ExportTo. The hfu overload without a path supplies the
        /// grid's DataSource, which is shown in a large modal.
        /// </summary>
        void ShowExportTable() {
            var title = AppStrings.ofp();
            if (jyx.__nabfbd10daf8965c8860b3582() == 0) {
                DialogFactory.evi(AppStrings.omm(), title);
                return;
            }
            var grid = DialogFactory.evi(200, 400);
            grid.DataSource = ExportService.hfu(jyx.kmg().ToArray());
            var modal = DialogFactory.evi(ModalSize.LARGE, ModalSize.LARGE);
            modal.bpd(grid, 1.0f, 1.0f, true, AppStrings.lmy());
            modal.bpe(AppStrings.luw());
            modal.bpd(AppStrings.mve());
            modal.ShowDialog(lee.FindForm());
        }

        /// <summary>
        /// BuildLayout also uses this key to register the repository callback.
        /// </summary>
        public override string GetTitle() {
            return AppStrings.oat();
        }

        /// <summary>
        /// Each row action builds a new aec on the page's form with a null callback, so none of
        /// them reloads the list afterwards. They differ only in which aec method, with which
        /// arguments, receives jyx.kmg().
        /// </summary>
        void EditSelected() {
            var actions = new aec(lee.FindForm(), null);
            actions.kpx(jyx.kmg(), 0, AppStrings.lmy());
        }

        void RescheduleSelected() {
            var actions = new aec(lee.FindForm(), null);
            actions.kqb(jyx.kmg());
        }

        void DeleteSelected() {
            var actions = new aec(lee.FindForm(), null);
            actions.kpy(jyx.kmg());
        }

        /// <summary>
        /// Calls the single-argument kpx overload, where EditSelected passes two extra arguments.
        /// </summary>
        void ApproveSelected() {
            var actions = new aec(lee.FindForm(), null);
            actions.kpx(jyx.kmg());
        }

        void BatchSelected() {
            var actions = new aec(lee.FindForm(), null);
            actions.kpz(jyx.kmg());
        }

        void ShowTimeline() {
            var actions = new aec(lee.FindForm(), null);
            actions.kqa(jyx.kmg());
        }

        void LicenseSelected() {
            var actions = new aec(lee.FindForm(), null);
            actions.kqc(jyx.kmg());
        }

        void SendSms() {
            var actions = new aec(lee.FindForm(), null);
            actions.kqd(jyx.kmg());
        }

        void OnlineSelected() {
            var actions = new aec(lee.FindForm(), null);
            actions.kqe(jyx.kmg());
        }

        void LocalNetworkSelected() {
            var actions = new aec(lee.FindForm(), null);
            actions.kqf(jyx.kmg());
        }

        void DownloadUpdates() {
            // RefreshResults is passed as kdq's callback, a quiet reload without ScheduleRefresh's
            // delay.
            var updater = new acf();
            updater.kdq(() => {
                RefreshResults();
            });
        }
    }
}
