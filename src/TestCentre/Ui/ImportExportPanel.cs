/*
 * Builds a page that lists lecture records grouped per candidate. From it the user can add
 * candidates, import lectures from a file or a pasted table, filter the list, export it, and run
 * delete, license or progress actions on the listed groups. The layout is built once, on the first
 * Reload, and every Reload after that only queries again. Each filter action first clears the
 * shared filters dictionary through ResetFilters, then sets its own keys and calls LoadLectures,
 * which sends the dictionary to the server client and fills the grid from the callback. Repository
 * change notifications and finished candidate imports both lead, after a one-second delay, to a
 * quiet reload.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lib;
using NiceViews;
using Widgets;

namespace TestCentre.Ui
{
    class ImportExportPanel : PageBase
    {
        /// <summary>
        /// Holds the lecture list view. The contentPanel Resize handler stretches it to fill the
        /// space below the filter bar.
        /// </summary>
        ButtonFlowPanel flowPanel;
        ButtonMenu addMenu;
        ButtonMenu importMenu;
        ButtonMenu exportMenu;
        ActionToolbar filterPanel;
        ButtonMenu deleteMenu;
        /// <summary>
        /// Its items are the source for export, the table view and the delete, license and progress
        /// actions, so those actions work on whatever the last query loaded.
        /// </summary>
        LectureListView candidateGrid;
        ToolButton exportButton;
        ToolButton editButton;
        /// <summary>
        /// Paste-in table dialog for lectures. Its columns are the LectureTable export keys, and it
        /// is reopened whenever a check or import of its rows fails.
        /// </summary>
        CandidateGrid lectureImporter;
        /// <summary>
        /// The client instance is fetched once in the constructor and used for file loads, lecture
        /// queries and lecture imports.
        /// </summary>
        ServerClient dataService;
        /// <summary>
        /// Shared query state. LoadLectures reads the title key without a check, so ResetFilters
        /// must run before the first load; BuildLayout does this as its last step.
        /// </summary>
        Dictionary<string, object> filters;
        ToolTip tooltip;
        /// <summary>
        /// Stays null until BuildLayout runs, which lets Reload use it as the built flag. Its
        /// FindForm result owns every dialog this page opens.
        /// </summary>
        Panel contentPanel;

        /// <summary>
        /// Only fetches the data client and creates an empty filter dictionary; all controls are
        /// created later, on the first Reload.
        /// </summary>
        public ImportExportPanel(string title, Image icon) : base(title, icon)
        {
            filters = new Dictionary<string, object>();
            dataService = ServerClient.GetInstance();
        }

        /// <summary>
        /// Order matters here: editButton must exist before BuildRecordMenu attaches its Click
        /// handler, and ResetFilters must run before Reload calls LoadLectures. Rows are placed top
        /// to bottom from the Bottom of the row above, with topSpace (16) as the gap.
        /// </summary>
        void BuildLayout()
        {
            this.contentPanel = new Panel()
            {
                Width = 100,
                Height = 50,
            };

            //panel for buttons
            int topSpace = 16;
            FlowLayoutPanel btnPanel = new FlowLayoutPanel()
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                FlowDirection = FlowDirection.LeftToRight,
                Left = 32,
                Top = topSpace
            };

            tooltip = new ToolTip { IsBalloon = true, };
            this.contentPanel.Controls.Add(btnPanel);

            //add button
            int btnH = 32;
            // Gives each top button a right margin of half of topSpace, which is 8 px between
            // buttons.
            Padding btnMargin = new Padding(0, 0, topSpace / 2, 0);
            ToolButton btnAdd = DialogFactory.CreateButton(AppStrings.AddText(), 120, btnH, 0, 0,
                ButtonColors.Blue, global::TestCentre.Properties.Resources.add);

            btnAdd.Margin = btnMargin;
            addMenu = new ButtonMenu();
            addMenu.AddItem(AppStrings.CandidatesText(), global::TestCentre.Properties.Resources.candidate, ShowAddCandidates, Keys.None);
            addMenu.AddItem(AppStrings.GroupText(), global::TestCentre.Properties.Resources.group, ShowAddGroup, Keys.None);

            // Opens the add menu directly under the button, left-aligned with it.
            btnAdd.Click += (s, o) => { addMenu.ShowAt(btnAdd, new Point(0, btnAdd.Height)); };
            btnPanel.Controls.Add(btnAdd);

            //import column name dict
            var columnNameEng = new Dictionary<string, Type>();
            var lecture = new LectureTable();
            // Collects every exported column except the ones ImportExcludedColumns lists, each
            // typed as string, so the paste grid gathers plain text and ImportLectures gets rows
            // of string values keyed by column name.
            foreach (var key in lecture.ToExportData(lecture.ImportExcludedColumns()).Keys)
            {
                columnNameEng[key] = typeof(string);
            }

            //import button
            lectureImporter = new CandidateGrid(columnNameEng, AppStrings.LectureImportTitle(), ImportLectures, AppStrings.OkText());

            ToolButton btnImport = DialogFactory.CreateButton(AppStrings.ImportText(), 120, btnH, 0, 0,
                ButtonColors.Green, global::TestCentre.Properties.Resources.import);

            btnImport.Margin = btnMargin;
            btnImport.SetFontSize(8);
            importMenu = new ButtonMenu();

            importMenu.AddItem(AppStrings.ExcelFileText(), global::TestCentre.Properties.Resources.xls_import, () => { ImportFile(AppStrings.ExcelFilter()); }, Keys.None);
            importMenu.AddItem(AppStrings.CsvFileText(), global::TestCentre.Properties.Resources.csv_import, () => { ImportFile(AppStrings.CsvFilter()); }, Keys.None);
            // Shows the paste grid owned by the form that hosts this page.
            importMenu.AddItem(AppStrings.ImportTableText(), global::TestCentre.Properties.Resources.table, () => { lectureImporter.Open(contentPanel.FindForm()); }, Keys.None);
            btnImport.Click += (s, o) => { importMenu.ShowAt(btnImport, new Point(0, btnImport.Height)); };
            btnPanel.Controls.Add(btnImport);

            //content
            ToolButton content = DialogFactory.CreateButton(AppStrings.ContentText(), 160, btnH, 0, 0,
                ButtonColors.Red, global::TestCentre.Properties.Resources.content);

            content.Click += (s, o) =>
            {
                ContentDialog contentDialog = new ContentDialog(contentPanel.FindForm());
                contentDialog.Open();
            };
            btnPanel.Controls.Add(content);
            // A minimum height of btnH + 2 (34 px) keeps the button row as tall as its buttons.
            btnPanel.MinimumSize = new Size(0, btnH + 2);

            //filter panel
            filterPanel = new ActionToolbar();
            contentPanel.Controls.Add(filterPanel.GetPanel());
            filterPanel.GetPanel().Top = btnPanel.Bottom + topSpace;
            // Indents the filter bar by 16 + 8 = 24 px.
            filterPanel.GetPanel().Left = topSpace + topSpace / 2;

            filterPanel.GetMenu().AddItem(AppStrings.AllLecturesText(), global::TestCentre.Properties.Resources.candidate, ShowAll, Keys.None);
            filterPanel.GetMenu().AddItem(AppStrings.AccessCodeText(), global::TestCentre.Properties.Resources.password, ShowAccessCodeFilter, Keys.None);
            filterPanel.GetMenu().AddItem(AppStrings.CandidateIdText(), global::TestCentre.Properties.Resources.password, ShowCandidateIdFilter, Keys.None);
            filterPanel.GetMenu().AddItem(AppStrings.ByGroupText(), global::TestCentre.Properties.Resources.group, ShowGroupFilter, Keys.None);
            filterPanel.GetMenu().AddItem(AppStrings.ByStatusText(), global::TestCentre.Properties.Resources.status, ShowStatusFilter, Keys.None);

            // The period item calls FilterByPeriod with a title and a start and end month.
            LabelHelper.AddPeriodItem(filterPanel.GetMenu(), null, AppStrings.MonthlyDataText(), FilterByPeriod);
            filterPanel.GetMenu().AddItem(AppStrings.AdvancedFilterText(), global::TestCentre.Properties.Resources.filter_edit, ShowAdvancedFilter, Keys.None);

            editButton = DialogFactory.CreateButton(AppStrings.EditText(), 120, 32, 0, 0,
                        ButtonColors.Red, global::TestCentre.Properties.Resources.edit);

            editButton.SetFontSize(8);
            editButton.Font = ButtonFonts.Small;
            tooltip.SetToolTip(filterPanel.GetButton(), AppStrings.FilterTip());
            tooltip.SetToolTip(editButton, AppStrings.EditTip());

            //export button
            exportButton = DialogFactory.CreateButton(AppStrings.ExportText(), 100, 32, 0, 0,
                        ButtonColors.Green, global::TestCentre.Properties.Resources.export);

            exportButton.SetFontSize(8);
            exportButton.Font = ButtonFonts.Small;

            // Export and edit sit inside the filter toolbar, so SetWidth in the Resize handler
            // also lays them out.
            filterPanel.AddControl(exportButton);
            filterPanel.AddControl(editButton);

            exportMenu = new ButtonMenu();
            exportMenu.AddItem(AppStrings.ExportExcelText(), global::TestCentre.Properties.Resources.xls_export, () => { ExportData(AppStrings.XlsxExtension()); }, Keys.None);
            exportMenu.AddItem(AppStrings.ExportCsvText(), global::TestCentre.Properties.Resources.csv_export, () => { ExportData(AppStrings.CsvExtension()); }, Keys.None);
            exportMenu.AddItem(AppStrings.ShowTableText(), global::TestCentre.Properties.Resources.table, ShowDataTable, Keys.None);
            // Right-aligns the menu with the button: x = button width − menu width. A 100 px
            // button and a 180 px menu give x = −80.
            exportButton.Click += (s, o) => { exportMenu.ShowAt(exportButton, new Point(exportButton.Width - exportMenu.GetSize().Width, exportButton.Height)); };

            //record list
            flowPanel = new ButtonFlowPanel()
            {
                Width = 100,
                Height = 50,
                Top = filterPanel.GetPanel().Bottom + 4,
                Left = topSpace
            };
            // The grid sits 4 px below the filter bar and is the panel's only item.
            flowPanel.SetDirection(FlowDirection.LeftToRight);
            candidateGrid = new LectureListView();
            flowPanel.AddItem(candidateGrid);
            contentPanel.Controls.Add(flowPanel);

            contentPanel.Resize += (s, o) =>
            {
                // Fills the width from the panel's left edge to 16 px before the right edge. A
                // content width of 800 gives 800 − 16 − 16 = 768.
                flowPanel.Width = contentPanel.Width - flowPanel.Left - topSpace;
                flowPanel.Height = contentPanel.Height - flowPanel.Top;
                filterPanel.SetWidth(contentPanel.Width);
            };
            // Invoke runs RefreshLater on the panel's UI thread, so the scheduled reload and the
            // grid update happen there whatever thread raises the notification.
            LectureRepository.AddObserver(AppStrings.LecturesTitle(), () => { contentPanel.Invoke(new MethodInvoker(RefreshLater)); });
            BuildRecordMenu();
            ResetFilters(AppStrings.AllFilterTitle());
        }

        /// <summary>
        /// Every item in the edit-button menu passes the grid's GetItems result to its action.
        /// </summary>
        void BuildRecordMenu()
        {
            deleteMenu = new ButtonMenu();
            deleteMenu.AddItem(AppStrings.DeleteText(), global::TestCentre.Properties.Resources.delete, DeleteSelected, Keys.None);
            deleteMenu.AddItem(AppStrings.LicenseText(), global::TestCentre.Properties.Resources.license, ResetLicenses, Keys.None);
            deleteMenu.AddItem(AppStrings.ProgressText(), global::TestCentre.Properties.Resources.progress, ShowProgress, Keys.None);
            editButton.Click += OnEditClick;
        }

        /// <summary>
        /// Checking contentPanel for null makes the layout a one-time step, while the lecture query
        /// runs on every reload.
        /// </summary>
        public override void Reload()
        {
            if (contentPanel == null)
            {
                BuildLayout(); //create the panel for the first time
            }
            RefreshLectures();
        }

        /// <summary>
        /// Waits 1000 ms, then reloads quietly through OnRefreshDue. Both repository notifications
        /// and ImportCandidates use it.
        /// </summary>
        void RefreshLater()
        {
            Scheduler.RunLater(OnRefreshDue, 1000);
        }

        /// <summary>
        /// Quiet mode shows no wait overlay and no error box.
        /// </summary>
        void RefreshLectures()
        {
            LoadLectures(true);
        }

        /// <summary>
        /// The code field offers the keys of the candidate cache as choices. On OK the text is
        /// split on the separator with empty entries dropped, and each code is looked up in that
        /// cache; a code typed twice adds its candidate twice. The import is scheduled 500 ms after
        /// the dialog closes rather than run inside the button handler.
        /// </summary>
        void ShowAddCandidates()
        {
            ModalForm dialog = DialogFactory.CreateDialog(ModalSize.SMALL, ModalSize.SMALL);
            FieldDescriptor descriptor = FieldDescriptor.Choices(CandidateCache.Candidates.Keys.ToArray(), false, AppStrings.CandidateCodeHint(), false);
            var codeText = dialog.AddLabelText(AppStrings.CandidateCodesLabel(), 1f, AppStrings.Blank(), false, AppStrings.Blank(), descriptor);
            dialog.SetTitle(AppStrings.AddCandidatesTitle());
            dialog.AddCloseButton(AppStrings.CloseText());
            dialog.AddButton(AppStrings.OkText(), null, (s, o) =>
            {
                if (!dialog.IsValid())
                {
                    return;
                }
                string[] codes = codeText.GetText().Split(new string[] { AppStrings.Separator() }, StringSplitOptions.RemoveEmptyEntries);
                dialog.CloseDialog();
                List<CandidateTable> candidates = new List<CandidateTable>();
                foreach (string code in codes)
                {
                    candidates.Add(CandidateCache.Candidates[code]);
                }
                Scheduler.RunLater(() => { ImportCandidates(candidates); }, 500);
            }, AppStrings.Blank(), AppStrings.Blank());
            dialog.ShowDialog(this.contentPanel.FindForm());
        }

        /// <summary>
        /// With no groups, the method only shows a message. Otherwise the first group is
        /// preselected. On OK the group's candidates are fetched at once, and their import is
        /// scheduled 500 ms after the dialog closes.
        /// </summary>
        void ShowAddGroup()
        {
            List<string> groups = ServiceLocator.GetDataService().GetGroups(false);
            if (groups.Count == 0)
            {
                DialogFactory.ShowMessage(AppStrings.NoGroupsMessage(), AppStrings.AddCandidatesTitle(), AppStrings.Blank(), null, null);
                return;
            }
            ModalForm dialog = DialogFactory.CreateDialog(ModalSize.SMALL, ModalSize.SMALL);
            var groupCombo = dialog.AddLabelCombo(AppStrings.GroupLabel(), groups, 1f, AppStrings.Blank(), false, AppStrings.Blank(), null);
            groupCombo.GetCombo().SelectedIndex = 0;
            dialog.SetTitle(AppStrings.AddCandidatesTitle());
            dialog.AddCloseButton(AppStrings.CloseText());
            dialog.AddButton(AppStrings.OkText(), null, (s, o) =>
            {
                string group = groupCombo.GetValue();
                dialog.CloseDialog();
                List<CandidateTable> candidates = ServiceLocator.GetDataService().GetCandidates(new string[] { group });
                Scheduler.RunLater(() => { ImportCandidates(candidates); }, 500);
            }, AppStrings.Blank(), AppStrings.Blank());
            dialog.ShowDialog(this.contentPanel.FindForm());
        }

        /// <summary>
        /// Passes RefreshLater as the handler's callback, unlike the delete and license actions,
        /// which pass null.
        /// </summary>
        void ImportCandidates(List<CandidateTable> tables)
        {
            //do import
            ImportDataHandler importDataHandler = new ImportDataHandler(this.contentPanel.FindForm(), RefreshLater);
            importDataHandler.UpdateCandidates(tables);
        }

        /// <summary>
        /// OK or Yes both go ahead. The token that Show returns is given to Hide in the load
        /// callback, so that this overlay is the one removed once the file result arrives.
        /// </summary>
        void ImportFile(string filter)
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = filter;
            openFileDialog.Title = AppStrings.SelectImportFileTitle();
            DialogResult result = openFileDialog.ShowDialog();

            if (result == DialogResult.OK || result == DialogResult.Yes)
            {
                string waitToken = FilterService.Instance().Show(AppStrings.ImportingMessage(), global::TestCentre.Properties.Resources.xls_import, ItemAlignment.Center, null);
                string fileName = openFileDialog.FileName;
                dataService.LoadFile(fileName, vm =>
                {
                    FilterService.Instance().Hide(waitToken);
                    ShowFileResult(vm);
                });
            }
        }

        /// <summary>
        /// A failure opens a modal message box; a success shows an info message with the same text.
        /// </summary>
        void ShowFileResult(LoadResult vm)
        {
            string title = AppStrings.ImportResultTitle();
            if (!vm.IsSuccess())
            {
                DialogFactory.ShowMessage(vm.GetMessage(), title, AppStrings.Blank(), null, null);
                return;
            }
            MessageService.ShowInfo(title, vm.GetMessage(), null);
        }

        /// <summary>
        /// The label shows the plain filter title at once. After a successful query the lectures
        /// are grouped and the title gains a count: for 5 lectures in 2 groups the label becomes
        /// title + CountPrefix + 2 in CountFormat + CountSuffix. When not quiet, the overlay token
        /// is kept so the callback can hide it.
        /// </summary>
        void LoadLectures(bool quiet = true)
        {
            string title = filters[AppStrings.FilterTitleKey()].ToString();
            filterPanel.GetLabel().Text = title;
            string waitToken = AppStrings.Blank();
            if (!quiet)
            {
                waitToken = FilterService.Instance().Show(title, global::TestCentre.Properties.Resources.filter_edit, ItemAlignment.Center, null);
            }
            dataService.QueryLectures(filters, vm =>
            {
                if (!quiet)
                {
                    FilterService.Instance().Hide(waitToken);
                }

                // A failed query always empties the grid, but its message is shown only in
                // non-quiet mode.
                if (vm.IsSuccess())
                {
                    List<LectureTable> lectures = (List<LectureTable>)vm.GetData();

                    if (CandidateCache.Candidates.Count > 0)
                    {
                        List<LectureGroup> groups = LectureGroup.FromLectures(lectures, false);
                        filterPanel.GetLabel().Text = title + AppStrings.CountPrefix() + groups.Count.ToString(AppStrings.CountFormat()) + AppStrings.CountSuffix();
                        candidateGrid.SetItems(groups);
                        return;
                    }
                }
                else
                {
                    candidateGrid.SetItems(new List<LectureGroup>());
                    if (!quiet)
                    {
                        DialogFactory.ShowMessage(vm.GetMessage(), title, AppStrings.Blank(), null, null);
                    }
                }
            });
        }

        /// <summary>
        /// Overwrites all six keys on every call, so nothing from an earlier filter carries over.
        /// Month bounds go back to 0 and text filters to blank. The same dictionary instance is
        /// returned, not a copy.
        /// </summary>
        Dictionary<string, object> ResetFilters(string title = "")
        {
            filters[AppStrings.FilterTitleKey()] = title;
            filters[AppStrings.CandidateIdsKey()] = AppStrings.Blank();
            filters[AppStrings.AccessCodeKey()] = AppStrings.Blank();
            filters[AppStrings.StatusKey()] = AppStrings.Blank();
            filters[AppStrings.StartMonthKey()] = 0;
            filters[AppStrings.EndMonthKey()] = 0;
            return filters;
        }

        /// <summary>
        /// The choices come from the keys of the access code service; with none, only a message is
        /// shown. On OK the title becomes QuoteOpen + code + AccessCodeSuffix, and only the access
        /// code key is set on top of the reset.
        /// </summary>
        void ShowAccessCodeFilter()
        {
            List<string> codes = ServiceLocator.GetAccessCodeService().GetCodes().Keys.ToList();
            if (codes.Count == 0)
            {
                DialogFactory.ShowMessage(AppStrings.NoAccessCodesMessage(), AppStrings.AccessCodeText(), AppStrings.Blank(), null, null);
                return;
            }
            ModalForm dialog = DialogFactory.CreateDialog(ModalSize.SMALL, ModalSize.SMALL);
            var codeCombo = dialog.AddLabelCombo(AppStrings.AccessCodeLabel(), codes, 1f, AppStrings.Blank(), false, AppStrings.Blank(), null);
            if (codeCombo.GetCombo().Items.Count == 0)
            {
                return;
            }
            codeCombo.GetCombo().SelectedIndex = 0;
            dialog.AddCloseButton(AppStrings.CloseText());
            dialog.AddButton(AppStrings.OkText(), null, (s, o) =>
            {
                if (string.IsNullOrEmpty(codeCombo.GetValue()))
                {
                    return;
                }
                dialog.CloseDialog();
                string code = codeCombo.GetValue();
                ResetFilters(AppStrings.QuoteOpen() + code + AppStrings.AccessCodeSuffix());
                filters[AppStrings.AccessCodeKey()] = code;
                LoadLectures(false);
            }, AppStrings.Blank(), AppStrings.Blank());
            dialog.SetTitle(AppStrings.AccessCodeText());
            dialog.ShowDialog(this.contentPanel.FindForm());
        }

        /// <summary>
        /// An empty entry keeps the dialog open. The entered ids are upper-cased before they are
        /// stored under the candidate ids key.
        /// </summary>
        void ShowCandidateIdFilter()
        {
            ModalForm dialog = DialogFactory.CreateDialog(ModalSize.SMALL, ModalSize.SMALL);
            var idText = dialog.AddLabelText(AppStrings.CandidateIdLabel(), 1f, AppStrings.Blank(), false, AppStrings.Blank(), null);
            dialog.AddCloseButton(AppStrings.CloseText());
            dialog.AddButton(AppStrings.OkText(), null, (s, o) =>
            {
                if (string.IsNullOrEmpty(idText.GetValue()))
                {
                    return;
                }
                dialog.CloseDialog();
                ResetFilters(AppStrings.CandidateIdFilterTitle());
                filters[AppStrings.CandidateIdsKey()] = idText.GetValue().ToUpper();
                LoadLectures(false);
            }, AppStrings.Blank(), AppStrings.Blank());
            dialog.SetTitle(AppStrings.CandidateIdText());
            dialog.ShowDialog(this.contentPanel.FindForm());
        }

        /// <summary>
        /// If there are no groups, the method returns without showing the dialog. On OK the group's
        /// candidate ids are joined with the separator into the candidate ids key, so the query
        /// filters by ids rather than by group name.
        /// </summary>
        void ShowGroupFilter()
        {
            DataService service = ServiceLocator.GetDataService();
            ModalForm dialog = DialogFactory.CreateDialog(ModalSize.SMALL, ModalSize.SMALL);
            var groupCombo = dialog.AddLabelCombo(AppStrings.GroupLabel(), service.GetGroups(false), 1f, AppStrings.Blank(), false, AppStrings.Blank(), null);
            if (groupCombo.GetCombo().Items.Count == 0)
            {
                return;
            }
            groupCombo.GetCombo().SelectedIndex = 0;
            dialog.AddCloseButton(AppStrings.CloseText());
            dialog.AddButton(AppStrings.OkText(), null, (s, o) =>
            {
                if (string.IsNullOrEmpty(groupCombo.GetValue()))
                {
                    return;
                }
                dialog.CloseDialog();
                string[] groups = new string[] { groupCombo.GetValue() };
                List<string> ids = ServiceLocator.GetDataService().GetCandidateIds(groups);
                ResetFilters(AppStrings.QuoteOpen() + groupCombo.GetValue() + AppStrings.GroupSuffix());
                filters[AppStrings.CandidateIdsKey()] = string.Join(AppStrings.Separator(), ids);
                LoadLectures(false);
            }, AppStrings.Blank(), AppStrings.Blank());
            dialog.SetTitle(AppStrings.ByGroupText());
            dialog.ShowDialog(this.contentPanel.FindForm());
        }

        /// <summary>
        /// The combo has no preselected value, so OK does nothing until a choice is made. The
        /// stored status is the bool text: "True" for the yes option and "False" for the no option.
        /// </summary>
        void ShowStatusFilter()
        {
            ModalForm dialog = DialogFactory.CreateDialog(ModalSize.SMALL, ModalSize.SMALL);
            List<string> options = new List<string>() { AppStrings.YesText(), AppStrings.NoText() };
            var statusCombo = dialog.AddLabelCombo(AppStrings.StatusLabel(), options, 1f, AppStrings.Blank(), false, AppStrings.Blank(), null);
            dialog.AddCloseButton(AppStrings.CloseText());
            dialog.AddButton(AppStrings.OkText(), null, (s, o) =>
            {
                if (string.IsNullOrEmpty(statusCombo.GetValue()))
                {
                    return;
                }
                dialog.CloseDialog();
                string status = statusCombo.GetValue();
                ResetFilters(AppStrings.StatusPrefix() + status + AppStrings.StatusSuffix());
                filters[AppStrings.StatusKey()] = (status == AppStrings.YesText()).ToString();
                LoadLectures(false);
            }, AppStrings.Blank(), AppStrings.Blank());
            dialog.SetTitle(AppStrings.ByStatusText());
            dialog.ShowDialog(this.contentPanel.FindForm());
        }

        /// <summary>
        /// Only the title and the two month keys are set; every other filter goes back to blank.
        /// </summary>
        void FilterByPeriod(string title, int startMonth, int endMonth)
        {
            ResetFilters(title);
            filters[AppStrings.StartMonthKey()] = startMonth;
            filters[AppStrings.EndMonthKey()] = endMonth;
            LoadLectures(false);
        }

        /// <summary>
        /// Clears every filter and reloads, with the overlay and error reporting on.
        /// </summary>
        void ShowAll()
        {
            ResetFilters(AppStrings.AllFilterTitle());
            LoadLectures(false);
        }

        /// <summary>
        /// Every field is optional. Leaving the status blank stores blank; otherwise it stores
        /// "True" or "False" as in ShowStatusFilter. The access code combo gets a blank first entry
        /// for "any code". The dialog closes on Search without any validation.
        /// </summary>
        void ShowAdvancedFilter()
        {
            string title = AppStrings.AdvancedFilterTitle();
            ModalForm dialog = DialogFactory.CreateDialog(ModalSize.SMALL, ModalSize.LARGE);
            List<string> groups = ServiceLocator.GetDataService().GetGroups(true);
            var idText = dialog.AddLabelText(AppStrings.CandidateIdLabel(), 1f, AppStrings.Blank(), false, AppStrings.Blank(), null);
            var groupCombo = dialog.AddLabelCombo(AppStrings.GroupLabel(), groups, 1f, groups[0], false, AppStrings.Blank(), null);
            List<string> statusOptions = new List<string>() { AppStrings.Blank(), AppStrings.YesText(), AppStrings.NoText() };
            var statusCombo = dialog.AddLabelCombo(AppStrings.StatusFilterLabel(), statusOptions, 1f, AppStrings.Blank(), false, AppStrings.Blank(), null);
            List<string> codes = ServiceLocator.GetAccessCodeService().GetCodes().Keys.ToList();
            codes.Insert(0, AppStrings.Blank());
            var codeCombo = dialog.AddLabelCombo(AppStrings.AccessCodeLabel(), codes, 1f, AppStrings.Blank(), false, AppStrings.Blank(), null);
            var startPicker = DialogFactory.CreateMonthPicker(100, 0, 0);
            var endPicker = DialogFactory.CreateMonthPicker(100, 0, 0);
            dialog.AddLabelControl(AppStrings.FromMonthLabel(), startPicker, 1f, AppStrings.Blank(), false, AppStrings.Blank(), null);
            dialog.AddLabelControl(AppStrings.ToMonthLabel(), endPicker, 1f, AppStrings.Blank(), false, AppStrings.Blank(), null);
            dialog.SetTitle(title);
            dialog.AddCloseButton(AppStrings.CloseText());
            dialog.AddButton(AppStrings.SearchText(), null, (s, o) =>
            {
                dialog.CloseDialog();
                // The group is used only when its index is above 1; any other selection leaves the
                // group blank, so no ids are added.
                string group = groupCombo.GetCombo().SelectedIndex > 1 ? groupCombo.GetValue() : AppStrings.Blank();
                // The text is trimmed and split on commas only. Empty text gives a list with one
                // empty string, which Join turns back into an empty string when no group adds ids.
                List<string> ids = idText.GetValue().Trim().Split(new char[] { ',' }).ToList();
                if (!string.IsNullOrEmpty(group))
                {
                    ids.AddRange(ServiceLocator.GetDataService().GetCandidateIds(new string[] { group }));
                }
                string code = codeCombo.GetValue();
                string status = statusCombo.GetValue();
                if (status.Length > 0)
                {
                    status = status.Equals(AppStrings.YesText()).ToString();
                }
                // MonthConverter turns the two picked dates into the integer month bounds stored
                // in the filter.
                int startMonth = MonthConverter.ToStartMonth(startPicker.Value);
                int endMonth = MonthConverter.ToEndMonth(endPicker.Value);
                ResetFilters(title);
                filters[AppStrings.AccessCodeKey()] = code;
                filters[AppStrings.StatusKey()] = status;
                filters[AppStrings.CandidateIdsKey()] = string.Join(AppStrings.Separator(), ids);
                filters[AppStrings.StartMonthKey()] = startMonth;
                filters[AppStrings.EndMonthKey()] = endMonth;
                LoadLectures(false);
            }, AppStrings.Blank(), AppStrings.Blank());
            dialog.ShowDialog(this.contentPanel.FindForm());
        }

        /// <summary>
        /// Each pasted row fills a new LectureTable through SetProperty. CheckLectures runs
        /// synchronously, and a failed check shows its message and reopens the grid. After a
        /// passing check, the list returned by the check, not the one built here, is sent to the
        /// import.
        /// </summary>
        void ImportLectures(List<Dictionary<string, string>> rows)
        {
            List<LectureTable> lectures = new List<LectureTable>();
            foreach (Dictionary<string, string> row in rows)
            {
                LectureTable lecture = new LectureTable();
                lecture.SetProperty(row);
                lectures.Add(lecture);
            }
            string title = AppStrings.LectureImportResultTitle();
            LoadResult check = dataService.CheckLectures(lectures);
            if (!check.IsSuccess())
            {
                MessageService.ShowInfo(title, check.GetMessage(), null);
                lectureImporter.Open(contentPanel.FindForm());
                return;
            }
            dataService.ImportLectures((List<LectureTable>)check.GetData(), vm =>
            {
                // This shows the message from the import result. On failure the
                // grid is reopened; on success it is closed.
                MessageService.ShowInfo(title, vm.GetMessage(), null);
                if (!vm.IsSuccess())
                {
                    lectureImporter.Open(contentPanel.FindForm());
                    return;
                }
                lectureImporter.CloseDialog();
            });
        }

        /// <summary>
        /// An empty grid only triggers a message. The chosen name loses any extension the user
        /// typed and gets the selected one: "report.txt" with ".csv" is saved as "report.csv" in
        /// the same folder. SaveFile's boolean result decides between the finished and the failed
        /// message.
        /// </summary>
        void ExportData(string extension)
        {
            string title = AppStrings.ExportTitle();
            if (candidateGrid.GetCount() == 0) //no data
            {
                DialogFactory.ShowMessage(AppStrings.NoDataToExport(), title, AppStrings.Blank(), null, null);
                return;
            }
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = AppStrings.ExportFileName() + extension;
            dlg.DefaultExt = extension;
            dlg.Title = AppStrings.SelectExportFileTitle();
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK || result == DialogResult.Yes)
            {
                string file_name = Path.GetFileNameWithoutExtension(dlg.FileName);
                string save_file_name = file_name + extension;
                string save_path = Path.Combine(Path.GetDirectoryName(dlg.FileName), save_file_name);
                var data = candidateGrid.GetItems().Select(p => p.ToRecord()).ToList();
                if (ExportService.SaveFile(save_path, data, AppStrings.ExportingMessage()))
                {
                    MessageService.ShowInfo(title, AppStrings.ExportFinished(), null);
                    return;
                }
                DialogFactory.ShowMessage(AppStrings.ExportFailed(), title, AppStrings.Blank(), null, null);
            }
        }

        /// <summary>
        /// Converts the same records that export would write into a DataTable and shows it in a
        /// large modal dialog. An empty grid only triggers a message.
        /// </summary>
        void ShowDataTable()
        {
            string title = AppStrings.ExportTitle();
            if (candidateGrid.GetCount() == 0) //no data
            {
                DialogFactory.ShowMessage(AppStrings.NoDataToShow(), title, AppStrings.Blank(), null, null);
                return;
            }
            DataGridView dataGridView = DialogFactory.CreateGrid(200, 400);
            dataGridView.DataSource = ExportService.ToDataTable(candidateGrid.GetItems().Select(p => p.ToRecord()).ToList());
            ModalForm dialog = DialogFactory.CreateDialog(ModalSize.LARGE, ModalSize.LARGE);
            dialog.AddControl(dataGridView, 1f, 1f, true, AppStrings.Blank());
            dialog.AddCloseButton(AppStrings.BackText());
            dialog.SetTitle(AppStrings.MonthlyDataText());
            dialog.ShowDialog(this.contentPanel.FindForm());
        }

        /// <summary>
        /// The same string is the repository key that BuildLayout observes.
        /// </summary>
        public override string GetTitle()
        {
            return AppStrings.LecturesTitle();
        }

        /// <summary>
        /// The handler gets no refresh callback, so this page updates only when the repository
        /// notification arrives.
        /// </summary>
        void DeleteSelected()
        {
            ImportDataHandler handler = new ImportDataHandler(this.contentPanel.FindForm(), null);
            handler.DeleteGroups(candidateGrid.GetItems());
        }

        /// <summary>
        /// Like DeleteSelected, it passes every grid item and no refresh callback.
        /// </summary>
        void ResetLicenses()
        {
            ImportDataHandler handler = new ImportDataHandler(this.contentPanel.FindForm(), null);
            handler.ResetLicenses(candidateGrid.GetItems());
        }

        /// <summary>
        /// The progress dialog gets the current grid items.
        /// </summary>
        void ShowProgress()
        {
            ProgressDialog dialog = new ProgressDialog(candidateGrid.GetItems());
            dialog.Open();
        }

        /// <summary>
        /// Opens the record actions menu directly under the edit button.
        /// </summary>
        void OnEditClick(object sender, EventArgs e)
        {
            deleteMenu.ShowAt(editButton, new Point(0, editButton.Height));
        }

        /// <summary>
        /// Runs after the RefreshLater delay and reloads quietly, so a background refresh never
        /// opens a dialog.
        /// </summary>
        void OnRefreshDue()
        {
            RefreshLectures();
        }
    }
}
