/*
 * Shows scorecards in a grid, with toolbar menus to filter, sort, analyse, send, export and print
 * them. The filters and the reload share the filterValues dictionary. ResetFilter writes every key
 * with its neutral value and the caption, each filter handler then overwrites its own keys, and
 * LoadScorecards passes the whole dictionary to the repository. The repository's callback re-sorts
 * the result by selectedCategory and fills the grid. The layout is built lazily: Refresh builds it
 * on its first call, and BuildLayout ends with ResetFilter, which must run before any
 * LoadScorecards reads the caption key.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Lib;
using TestCentre;

using Widgets;
using b;
using c;
using d;
using a;

namespace Dashboard
{
    partial class ReportPage : PageBase
    {
        /// <summary>
        /// Leaves filterValues empty and sets the sort key to the one used by the first sort menu
        /// item. Each filter key is added later by ResetFilter in BuildLayout.
        /// </summary>
        public ReportPage(string title, Image icon) : base(title, icon)
        {
            filterValues = new Dictionary<string, object>();
            selectedCategory = AppStrings.mha();
        }
        /// <summary>
        /// Builds every control once and wires the menus to the handlers below. Refresh treats a
        /// non-null contentPanel as proof that this method has run.
        /// </summary>
        private void BuildLayout()
        {
            contentPanel = new Panel();
            contentPanel.Width = 100;
            contentPanel.Height = 50;

            toolTip = new ToolTip();
            toolTip.IsBalloon = true;

            // Gap in pixels used for the left and top offsets of the toolbar and the filter panel,
            // and for the right inset on resize.
            int marginer = 8;

            SortButton = DialogFactory.evi(AppStrings.obo(), 100, 32, 0, 0, ButtonColors.jvh, global::TestCentre.Properties.Resources.sort);
            GroupButton = DialogFactory.evi(AppStrings.oju(), 152, 32, 0, 0, default(Color?), global::TestCentre.Properties.Resources.group_objects);
            ExportButton = DialogFactory.evi(AppStrings.oee(), 100, 32, 0, 0, ButtonColors.jvg, global::TestCentre.Properties.Resources.export);

            SortMenu = new ButtonMenu();
            // Each sort item passes a category key to ApplySort, which re-sorts the rows already
            // loaded without querying again.
            SortMenu.lbk(AppStrings.obq(), global::TestCentre.Properties.Resources.descending_sorting, delegate () { ApplySort(AppStrings.mha()); });
            SortMenu.lbk(AppStrings.mia(), global::TestCentre.Properties.Resources.descending_sorting, delegate () { ApplySort(AppStrings.mge()); });
            SortMenu.lbk(AppStrings.ngl(), global::TestCentre.Properties.Resources.ascending_sorting, delegate () { ApplySort(AppStrings.mil()); });
            SortMenu.lbk(AppStrings.lzl(), global::TestCentre.Properties.Resources.ascending_sorting, delegate () { ApplySort(AppStrings.mda()); });
            SortMenu.lbk(AppStrings.ngm(), global::TestCentre.Properties.Resources.ascending_sorting, delegate () { ApplySort(AppStrings.ngk()); });
            SortMenu.lbk(AppStrings.msb(), global::TestCentre.Properties.Resources.ascending_sorting, delegate () { ApplySort(AppStrings.mri()); });

            AnalyzeMenu = new ButtonMenu();
            AnalyzeMenu.lbk(AppStrings.nhu(), global::TestCentre.Properties.Resources.analyze, new Action(ShowAnalysis));
            AnalyzeMenu.lbm();
            // Puts the send submenu under the analyse entry and its separator.
            AddSendMenu();

            ExportMenu = new ButtonMenu();
            ExportMenu.lbk(AppStrings.naj(), global::TestCentre.Properties.Resources.xls_export, delegate () { ExportTo(AppStrings.mme()); });
            ExportMenu.lbk(AppStrings.nak(), global::TestCentre.Properties.Resources.csv_export, delegate () { ExportTo(AppStrings.mmd()); });
            ExportMenu.lbk(AppStrings.ofd(), global::TestCentre.Properties.Resources.table, ShowColumnExport);
            ExportMenu.lbk(AppStrings.omv(), global::TestCentre.Properties.Resources.pdf_export, PrintScorecards);
            ExportMenu.lbk(AppStrings.omw(), global::TestCentre.Properties.Resources.pdf_export, PrintCandidateList);

            ActionMenu = new ActionToolbar();
            ActionMenu.lcm().Top = marginer;
            ActionMenu.lcm().Left = marginer;

            ActionMenu.lcp().lbk(AppStrings.oky(), global::TestCentre.Properties.Resources.recent, ShowRecent);
            ActionMenu.lcp().lbk(AppStrings.omx(), global::TestCentre.Properties.Resources.password, FilterByRegno);
            ActionMenu.lcp().lbk(AppStrings.oez(), global::TestCentre.Properties.Resources.candidate, FilterByCandidate);
            ActionMenu.lcp().lbk(AppStrings.ofa(), global::TestCentre.Properties.Resources.group, FilterByGroup);
            ActionMenu.lcp().lbk(AppStrings.omd(), global::TestCentre.Properties.Resources.batch, FilterByBatch);
            // The period picker hands back a caption and a from/to pair, which go straight to
            // FilterByPeriod.
            LabelHelper.lbt(ActionMenu.lcp(), (Label)null, AppStrings.obw(), (s, si, sii) => { FilterByPeriod(s, si, sii); });
            ActionMenu.lcp().lbk(AppStrings.obx(), global::TestCentre.Properties.Resources.custom_date, FilterByCustomDate);

            ActionMenu.lcm(ExportButton);
            ActionMenu.lcm(GroupButton);
            ActionMenu.lcm(SortButton);

            toolTip.SetToolTip(ActionMenu.lcn(), AppStrings.omy());

            // The point is relative to the button: x = button width minus menu width lines up the
            // right edges, and y = button height opens the menu below the button. For example, a
            // 100-pixel button and a 160-pixel menu give x = -60.
            ExportButton.Click += delegate (Object sender, EventArgs e) { ExportMenu.lbk(ExportButton, new Point(ExportButton.Width - ExportMenu.lbl().Width, ExportButton.Height)); };
            GroupButton.Click += delegate (Object sender, EventArgs e) { AnalyzeMenu.lbk(GroupButton, new Point(GroupButton.Width - AnalyzeMenu.lbl().Width, GroupButton.Height)); };
            SortButton.Click += delegate (Object sender, EventArgs e) { SortMenu.lbk(SortButton, new Point(SortButton.Width - SortMenu.lbl().Width, SortButton.Height)); };

            contentPanel.Controls.Add(ActionMenu.lcm());

            scorecardGrid = new ScorecardGrid();

            filterPanel = new ButtonFlowPanel();

            filterPanel.Width = contentPanel.Width;
            filterPanel.Height = 50;
            // Keeps the filter panel 4 pixels below the toolbar, so the grid does not overlap it.
            filterPanel.Top = ActionMenu.lcm().Bottom + 4;
            filterPanel.Left = marginer;

            filterPanel.bry(FlowDirection.LeftToRight);
            filterPanel.bry(10);

            filterPanel.bry(scorecardGrid);
            contentPanel.Controls.Add(filterPanel);

            // Stretches the filter panel to fill the rest of the content panel and passes the new
            // width to the toolbar. The starting 100x50 size only holds until the first resize.
            contentPanel.Resize += delegate (Object sender, EventArgs e)
            {
                filterPanel.Width = contentPanel.Width - filterPanel.Left - marginer;
                filterPanel.Height = contentPanel.Height - filterPanel.Top;
                ActionMenu.lcm(contentPanel.Width);
            };

            // Sets the starting filter to the same state that ShowRecent uses. Without this,
            // LoadScorecards would fail on the missing caption key.
            ResetFilter(AppStrings.omz());
        }
        /// <summary>
        /// The option strings used as dictionary keys are the same values OnSendOption compares
        /// against, so the two lists must stay in step.
        /// </summary>
        private void AddSendMenu()
        {
            Dictionary<string, Image> options = new Dictionary<string, Image>();
            options[AppStrings.ofb()] = global::TestCentre.Properties.Resources.sms;
            options[AppStrings.msv()] = global::TestCentre.Properties.Resources.link;
            AnalyzeMenu.lbk(AppStrings.ona(), global::TestCentre.Properties.Resources.send, options, delegate (string option) { OnSendOption(option); });
        }
        /// <summary>
        /// Builds the layout only on the first call. Every call then reloads with the current
        /// filter and sort.
        /// </summary>
        public override void Refresh()
        {
            if (contentPanel == null)
            {
                BuildLayout();
            }
            Reload();
        }
        /// <summary>
        /// Reloads in quiet mode, so no busy indicator is shown and a failed load gives no message.
        /// </summary>
        public void Reload()
        {
            LoadScorecards(true);
        }
        private void ShowAnalysis()
        {
            ScorecardReportForm report = new ScorecardReportForm(scorecardGrid.hst(), contentPanel.FindForm());
            report.hxw();
        }
        private void SendBySms()
        {
            ExportForm exportForm = new ExportForm(contentPanel.FindForm(), null);
            exportForm.hqq(scorecardGrid.hst());
        }
        private void SendByLink()
        {
            ExportForm exportForm = new ExportForm(contentPanel.FindForm(), null);
            exportForm.hqr(scorecardGrid.hst());
        }
        /// <summary>
        /// Refuses an empty grid with a message. Otherwise it asks for a target file and writes the
        /// grid's rows as the chosen format.
        /// </summary>
        private void ExportTo(string extension)
        {
            string title = AppStrings.ofp();
            if (scorecardGrid.__nabfbd10daf8965c8860b3582() == 0)
            {
                DialogFactory.evi(AppStrings.ngg(), title, AppStrings.lmy(), (Action<ModalForm>)null);
                return;
            }
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = AppStrings.onb() + extension;
            sfd.DefaultExt = extension;
            sfd.Title = AppStrings.onc();

            DialogResult dr = sfd.ShowDialog();
            ScorecardRepository repository = new ScorecardRepository();

            // Both OK and Yes count as confirmation. Any other result exits with nothing written.
            if (dr == DialogResult.OK || dr == DialogResult.Yes)
            {
                // Rebuilds the path from the chosen folder and the bare file name, then adds the
                // menu's extension. A typed "scores.txt" therefore becomes "scores" plus that
                // extension.
                if (ExportService.hfu(Path.Combine(Path.GetDirectoryName(sfd.FileName), Path.GetFileNameWithoutExtension(sfd.FileName) + extension), repository.hxf(scorecardGrid.hst()), AppStrings.onb()))
                {
                    MessageService.les(title, AppStrings.nao(), null);
                }
                else
                {
                    DialogFactory.evi(AppStrings.nap(), title, AppStrings.lmy(), (Action<ModalForm>)null);
                }
            }
        }
        /// <summary>
        /// Opens a preview where the user ticks which columns to keep. The grid below shows only
        /// those columns, and the export button saves what the grid holds.
        /// </summary>
        private void ShowColumnExport()
        {
            string title = AppStrings.ofp();

            if (scorecardGrid.__nabfbd10daf8965c8860b3582() == 0)
            {
                DialogFactory.evi(AppStrings.omq(), title, AppStrings.lmy(), (Action<ModalForm>)null);
                return;
            }

            var grid = DialogFactory.evi(200, 400);
            ScorecardRepository repository = new ScorecardRepository();
            List<Dictionary<string, object>> rows = repository.hxf(scorecardGrid.hst());

            CheckedListBox columnList = new CheckedListBox();
            columnList.Font = ButtonFonts.ira;
            columnList.HorizontalScrollbar = true;
            columnList.Height = 60;
            columnList.CheckOnClick = true;
            columnList.MultiColumn = true;

            // Takes the column list from the first row's keys, which assumes every row has the
            // same keys. The column named by AppStrings.ngl() is never offered, because it is
            // always kept.
            if (rows.Count > 0)
            {
                foreach (string column in rows[0].Keys)
                {
                    if (column.Equals(AppStrings.ngl(), StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    columnList.Items.Add(column, true);
                }
            }

            grid.DataSource = ExportService.hfu(rows);

            // ItemCheck fires before the box changes, so CheckedIndices still holds the old state
            // and e.CurrentValue is the old value. The clicked item is skipped if it was checked,
            // since it is being unchecked, and added if it was unchecked, since it is being
            // checked.
            columnList.ItemCheck += delegate (Object sender, ItemCheckEventArgs e) {
                List<string> selected = new List<string>();
                selected.Add(AppStrings.ngl());
                foreach (int index in columnList.CheckedIndices)
                {
                    if (index == e.Index)
                    {
                        if (e.CurrentValue.Equals(CheckState.Checked))
                        {
                            continue;
                        }
                    }
                    selected.Add(columnList.Items[index].ToString());
                }
                if (e.CurrentValue.Equals(CheckState.Unchecked))
                {
                    selected.Add(columnList.Items[e.Index].ToString());
                }

                // Copies each row with only the selected keys. Rows keep their order and count, so
                // a row with no selected key becomes an empty dictionary.
                List<Dictionary<string, object>> filtered = new List<Dictionary<string, object>>();

                foreach (Dictionary<string, object> row in rows)
                {
                    Dictionary<string, object> filteredRow = new Dictionary<string, object>();
                    foreach (string key in row.Keys)
                    {
                        if (selected.Contains(key))
                        {
                            filteredRow[key] = row[key];
                        }
                    }
                    filtered.Add(filteredRow);
                }
                grid.DataSource = ExportService.hfu(filtered);

            };

            ModalForm modal = DialogFactory.evi(NiceViews.ModalSize.LARGE, NiceViews.ModalSize.LARGE);
            modal.bpd((Control)columnList, 1, 0.2f, false, AppStrings.lmy());
            modal.bpd((Control)grid, 1, 0.8f, true, AppStrings.lmy());

            modal.bpe(AppStrings.luw());
            modal.bpd(AppStrings.lmu(), default(Image), delegate (Object sender, EventArgs e) {
                // Passes the grid itself, whose data source the ItemCheck handler replaces with
                // the filtered rows.
                ExportService.hfu(grid, AppStrings.oxg(), AppStrings.lmy());

            }, AppStrings.lmy(), AppStrings.lmy());

            modal.bpd(AppStrings.onb());
            modal.ShowDialog((IWin32Window)contentPanel.FindForm());
        }
        /// <summary>
        /// Copies the grid's list so that the count in the message comes from the same list handed
        /// to the print form.
        /// </summary>
        private void PrintScorecards()
        {
            string title = AppStrings.ond();
            List<ScorecardTable> scorecards = new List<ScorecardTable>(scorecardGrid.hst());
            if (scorecards.Count == 0)
            {
                DialogFactory.evi(AppStrings.omq(), title, AppStrings.lmy(), (Action<ModalForm>)null);
                return;
            }
            ExportForm exportForm = new ExportForm(null, delegate { MessageService.les(title, string.Format(AppStrings.oxh(), scorecards.Count), null); });
            exportForm.hqt(scorecards);
        }
        /// <summary>
        /// Same flow as PrintScorecards, except that ExportForm.hqs is called instead of hqt.
        /// </summary>
        private void PrintCandidateList()
        {
            string title = AppStrings.one();
            List<ScorecardTable> scorecards = new List<ScorecardTable>(scorecardGrid.hst());
            if (scorecards.Count == 0)
            {
                DialogFactory.evi(AppStrings.omq(), title, AppStrings.lmy(), (Action<ModalForm>)null);
                return;
            }
            ExportForm exportForm = new ExportForm(null, delegate { MessageService.les(title, string.Format(AppStrings.oxh(), scorecards.Count), null); });
            exportForm.hqs(scorecards);
        }
        /// <summary>
        /// Clears the grid before the request, so old rows never sit under the new caption. In
        /// non-quiet mode a busy indicator is shown, and its token is passed back to close it in
        /// the callback.
        /// </summary>
        private void LoadScorecards(bool quiet = true)
        {
            // Throws if ResetFilter has never run, because the caption key only exists after it.
            string caption = filterValues[AppStrings.lrw()].ToString();
            ActionMenu.lco().Text = caption;
            ScorecardRepository repository = new ScorecardRepository();

            scorecardGrid.__nabfbd10daf8965c8860b3582(new List<ScorecardTable>());
            string busyToken = AppStrings.lmy();
            if (!quiet)
            {
                busyToken = FilterService.lfl().lfh(caption, global::TestCentre.Properties.Resources.filter_edit, Lib.ItemAlignment.Center, null);
            }
            repository.hxe(filterValues, delegate (LoadResult result) {
                if (!quiet)
                {
                    FilterService.lfl().lfi(busyToken);
                }
                if (result.fte())
                {
                    var scorecards = (List<ScorecardTable>)result.ftg();
                    // Re-applies the sort chosen most recently, so a reload keeps the user's
                    // ordering.
                    scorecards = repository.hxe(scorecards, selectedCategory);
                    // Adds the result count to the caption, formatted with AppStrings.mvu(),
                    // between two fixed strings.
                    ActionMenu.lco().Text = String.Concat(caption, AppStrings.owt(),
                        scorecards.Count.ToString(AppStrings.mvu()),
                        AppStrings.ltf()
                        );
                    scorecardGrid.__nabfbd10daf8965c8860b3582(scorecards);

                }
                else if (!quiet)
                {
                    DialogFactory.evi(result.ftf(), AppStrings.oxi(), AppStrings.lmy(), (Action<ModalForm>)null);
                }
            });
        }
        /// <summary>
        /// Sets every filter key to its neutral value: text criteria to AppStrings.lmy() and the
        /// two numeric range bounds to 0. Filter handlers call it first, so no criterion from an
        /// earlier filter carries over. It returns the same shared dictionary, not a copy.
        /// </summary>
        private Dictionary<string, object> ResetFilter(string caption = "")
        {
            filterValues[AppStrings.lrw()] = caption;
            filterValues[AppStrings.mil()] = AppStrings.lmy();
            filterValues[AppStrings.mri()] = AppStrings.lmy();
            filterValues[AppStrings.ngk()] = AppStrings.lmy();
            filterValues[AppStrings.mrj()] = 0;
            filterValues[AppStrings.mrk()] = 0;
            return filterValues;
        }
        private void ShowRecent()
        {
            ResetFilter(AppStrings.omz());
            LoadScorecards(true);
        }
        private void FilterByRegno()
        {
            string caption = AppStrings.onf();
            ModalForm modal = DialogFactory.evi(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.SMALL);
            // Offers the cached candidate keys as the allowed values for the field, which is
            // stored under the same key that the filter uses.
            FieldDescriptor descriptor = FieldDescriptor.dam(CandidateCache.fql.Keys.ToArray<string>(), false, AppStrings.mrq(), false);
            modal.bpd(AppStrings.ngl(), 1, AppStrings.lmy(), false, AppStrings.mil(), descriptor);
            modal.bpd(caption);
            modal.bpe(AppStrings.lrv());
            modal.bpd(AppStrings.ofh(), default(Image), delegate (Object sender, EventArgs e) {
                // The handler returns when modal.bqm() is false, which leaves both the dialog and
                // the filter unchanged.
                if (!modal.bqm())
                {
                    return;
                }
                modal.bpz();

                Dictionary<string, string> values = modal.bql();
                ResetFilter(caption);
                filterValues[AppStrings.mil()] = values[AppStrings.mil()];

                LoadScorecards(true);
            }, AppStrings.lmy(), AppStrings.lmy());
            modal.ShowDialog(contentPanel.FindForm());
        }
        private void FilterByCandidate()
        {
            string caption = AppStrings.ong();
            ModalForm modal = DialogFactory.evi(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.SMALL);
            var nameBox = modal.bpd(AppStrings.ofg(), 1, AppStrings.lmy(), false, AppStrings.lmy(), (FieldDescriptor)null).bmg();

            AutoCompleteStringCollection names = new AutoCompleteStringCollection();
            foreach (CandidateTable candidate in CandidateCache.fql.Values)
            {
                names.Add(candidate.Name);
            }
            nameBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            nameBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            nameBox.AutoCompleteCustomSource = names;

            modal.bpd(caption);
            modal.bpe(AppStrings.lrv());
            modal.bpd(AppStrings.ofh(), default(Image), delegate (Object sender, EventArgs e) {
                string name = nameBox.Text.Trim();
                if (String.IsNullOrEmpty(name))
                {
                    return;
                }

                // Collects the regno of every cached candidate whose name matches the typed name,
                // ignoring case. Several candidates with the same name give several regnos.
                List<string> regnos = new List<string>();
                foreach (CandidateTable candidate in CandidateCache.fql.Values)
                {
                    if (name.Equals(candidate.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        regnos.Add(candidate.Regno);
                    }
                }

                if (regnos.Count == 0)
                {
                    modal.bph(false);
                    modal.bpz();
                    DialogFactory.evi(AppStrings.mzw(), caption, AppStrings.lmy(), (Action<ModalForm>)null);
                    return;
                }

                modal.bpz();

                ResetFilter(caption);
                // The regnos are joined with the AppStrings.lnu() separator into the same key the
                // regno filter uses. Two matches "A" and "B" give "A" + separator + "B".
                filterValues[AppStrings.mil()] = string.Join(AppStrings.lnu(), regnos);
                LoadScorecards(true);
            }, AppStrings.lmy(), AppStrings.lmy());
            modal.ShowDialog(contentPanel.FindForm());
        }
        private void FilterByGroup()
        {
            string caption = AppStrings.onh();
            List<string> groups = ServiceLocator.hgi().exu(false);
            // An empty group list is refused up front, because the selector below uses groups[0]
            // as its default.
            if (groups.Count == 0)
            {
                DialogFactory.evi(AppStrings.oka(), caption, AppStrings.lmy(), (Action<ModalForm>)null);
                return;
            }

            ModalForm modal = DialogFactory.evi(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.SMALL);
            modal.bpd(AppStrings.msb(), groups, 1, groups[0], false, AppStrings.mri());
            modal.bpd(caption);
            modal.bpe(AppStrings.lrv());
            modal.bpd(AppStrings.ofh(), default(Image), delegate (Object sender, EventArgs e) {
                string group = modal.bql()[AppStrings.mri()];
                if (String.IsNullOrEmpty(group))
                {
                    return;
                }
                modal.bpz();

                // Here the caption is built from the chosen group name between two fixed strings,
                // not from the menu text.
                ResetFilter(AppStrings.oxj() + group + AppStrings.owr());
                filterValues[AppStrings.mri()] = group;
                LoadScorecards(true);
            }, AppStrings.lmy(), AppStrings.lmy());
            modal.ShowDialog(contentPanel.FindForm());
        }
        private void FilterByBatch()
        {
            string caption = AppStrings.oni();
            ModalForm modal = DialogFactory.evi(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.SMALL);
            modal.bpd(AppStrings.ngm(), 1, AppStrings.lmy(), false, AppStrings.ngk(), FieldDescriptor.daq(AppStrings.ngm(), false));
            modal.bpd(caption);
            modal.bpe(AppStrings.lrv());
            modal.bpd(AppStrings.ofh(), default(Image), delegate (Object sender, EventArgs e) {
                if (!modal.bqm())
                {
                    return;
                }
                modal.bpz();

                Dictionary<string, string> values = modal.bql();
                ResetFilter(caption);
                filterValues[AppStrings.ngk()] = values[AppStrings.ngk()];

                LoadScorecards(true);
            }, AppStrings.lmy(), AppStrings.lmy());
            modal.ShowDialog(contentPanel.FindForm());
        }
        /// <summary>
        /// The only filter that loads in non-quiet mode, so it shows a busy indicator and reports
        /// failures.
        /// </summary>
        private void FilterByPeriod(string caption, int from, int to)
        {
            ResetFilter(caption);
            filterValues[AppStrings.mrj()] = from;
            filterValues[AppStrings.mrk()] = to;
            LoadScorecards(false);
        }
        private void FilterByCustomDate()
        {
            ModalForm modal = DialogFactory.evi(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.LARGE);
            modal.bpd(AppStrings.ngl(), 1, AppStrings.lmy(), false, AppStrings.mil(), (FieldDescriptor)null).blh(AppStrings.onj());
            // The group selector is added only when groups exist, since its default is groups[0].
            List<string> groups = ServiceLocator.hgi().exu(false);
            if (groups.Count > 0)
            {
                modal.bpd(AppStrings.msb(), groups, 1, groups[0], false, AppStrings.mri());
            }
            modal.bpd(AppStrings.ngm(), 1, AppStrings.lmy(), false, AppStrings.ngk(), FieldDescriptor.daq(AppStrings.ngm(), false));

            // The two returned pickers give the start and end of the range, in that order.
            var datePickers = DialogFactory.evi(modal);

            modal.bpd(AppStrings.obx());
            modal.bpe(AppStrings.lrv());
            modal.bpd(AppStrings.ofh(), default(Image), delegate (Object sender, EventArgs e) {
                modal.bpz();

                // Converts each picker value through a Windows file time and narrows the result to
                // Int32.
                Int32 start = (Int32)TimeUtil.aky(datePickers[0].Value.ToFileTime());
                Int32 end = (Int32)TimeUtil.aky(datePickers[1].Value.ToFileTime());
                // Treats the values as seconds and widens the range to whole days: start is
                // floored to the day's first second and end moves to its last. For example, 90000
                // gives start 86400 and end 172799.
                start = start / 86400 * 86400;
                end = end / 86400 * 86400 + 86399;

                Dictionary<string, string> values = modal.bql();
                // The reset must come first, because the loop below overwrites the keys it clears
                // with the dialog's values. The dialog fields use the same keys as the regno,
                // group and batch filters, so this one filter combines all three with the date
                // range.
                ResetFilter(AppStrings.oxa());
                foreach (string key in values.Keys)
                {
                    filterValues[key] = values[key];
                }
                filterValues[AppStrings.mrj()] = start;
                filterValues[AppStrings.mrk()] = end;
                LoadScorecards(true);
            }, AppStrings.lmy(), AppStrings.lmy());
            modal.ShowDialog(contentPanel.FindForm());
        }
        /// <summary>
        /// Stores the category so later reloads keep it, then re-sorts the rows already in the grid
        /// without querying again.
        /// </summary>
        private void ApplySort(string category)
        {
            selectedCategory = category;
            ScorecardRepository repository = new ScorecardRepository();
            List<ScorecardTable> sorted = repository.hxe(scorecardGrid.hst(), selectedCategory);
            scorecardGrid.__nabfbd10daf8965c8860b3582(sorted);
        }
        public override string GetTitle()
        {
            return AppStrings.obw();
        }
        /// <summary>
        /// Sends the grid's scorecards by the chosen option. An option matching neither string does
        /// nothing.
        /// </summary>
        private void OnSendOption(string option)
        {
            if (option.Equals(AppStrings.ofb()))
            {
                SendBySms();
            }
            else if (option.Equals(AppStrings.msv()))
            {
                SendByLink();
            }
        }
    }
}
