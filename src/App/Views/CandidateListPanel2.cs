/*
 * Shows a paged list of candidate records that the user can add to, import, filter, export and act
 * on. Controls are built the first time the page is activated, and every activation reloads the
 * list. Each filter dialog rebuilds the shared filter dictionary and hands it to LoadCandidates.
 * LoadCandidates sends that dictionary to the importer's SaveFromPayload and groups the returned
 * lectures into the list view. Export, table view and edit actions all read the candidates
 * currently held by that list view, so they act on whatever the last filter produced.
 */
using Lib;
using NiceViews;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Alerts;
using Charting;
using App.Services;
using Support;
using Svg.Elements;
using PageNavigator = Alerts.PageNavigator;
using ControlFactory = Charting.ControlFactory;

namespace App.Views
{
    /// <summary>
    /// A page item whose controls live under itemControl, which stays null until BuildLayout runs
    /// on the first activation.
    /// </summary>
    internal class CandidateListPanel2 : PageItemBase
	{
        /// <summary>
        /// Query state shared by every filter dialog. ResetFilter writes the title, regnos, code,
        /// status and both date keys, and LoadCandidates passes the whole dictionary to
        /// SaveFromPayload.
        /// </summary>
        private Dictionary<string, object> filter;
        /// <summary>
        /// Shared importer instance from GetInstance, used for file import, row validation and
        /// saving, and loading the filtered list.
        /// </summary>
        private LectureImporter importer;
        private ToolTip toolTip;
        private ContextMenuBuilder addMenu;
        private ContextMenuBuilder importMenu;
        private ContextMenuBuilder exportMenu;
        private ContextMenuBuilder editMenu;
        private DropdownPanel filterPanel;
        private RoundButton exportButton;
        private RoundButton editButton;
        /// <summary>
        /// Created once in BuildLayout and reused. It is shown again after a failed validation or
        /// save and cleared only after a successful save.
        /// </summary>
        private DataEntryDialog entryDialog;
        private PageNavigator navigator;
        /// <summary>
        /// Holds the groups from the last successful load. Export, table view and every edit-menu
        /// action read their candidates from here.
        /// </summary>
        private CandidateListView listView;

        /// <summary>
        /// Builds no controls. The filter keys stay absent until BuildLayout calls ResetFilter, so
        /// LoadCandidates must not run before that.
        /// </summary>
        public CandidateListPanel2(string title, System.Drawing.Image icon) : base(title, icon)
        {
            filter = new Dictionary<string, object>();
            importer = LectureImporter.GetInstance();
        }

        private void BuildLayout()
        {
            // Starting size only. The host resizes itemControl, and the Resize handler below then
            // stretches the navigator and filter panel to fit.
            itemControl = new Panel { Width = 100, Height = 50 };
            int spacing = 16;

            FlowLayoutPanel flowLayoutPanel1 = new FlowLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                FlowDirection = FlowDirection.LeftToRight,
                Left = 32,
                Top = spacing
            };
			
			toolTip = new ToolTip
			{
				IsBalloon = true
			};
            itemControl.Controls.Add(flowLayoutPanel1);

            int buttonHeight = 32;
            // Adds a right margin of spacing / 2 (8 pixels) so the buttons in the flow panel sit 8
            // pixels apart.
            Padding buttonMargin = new Padding(0, 0, spacing / 2, 0);


            RoundButton addButton = ControlFactory.CreateRoundButton(StringTable.AddText(), 120, buttonHeight, 0, 0,
                            ThemeColors.AddColor, 
                            TestCentre.Properties.Resources.add);
            addButton.Margin = buttonMargin;

            addMenu = new ContextMenuBuilder();
            addMenu.AddItem(StringTable.AddCandidatesText(), TestCentre.Properties.Resources.candidate, ShowAddCandidatesDialog, Keys.None);
            addMenu.AddItem(StringTable.AddGroupText(), TestCentre.Properties.Resources.group, ShowAddGroupDialog, Keys.None);
            // Opens the add menu just below the button, at y equal to the button's height.
            addButton.Click += (sender, e) => {  addMenu.ShowAt(addButton, new System.Drawing.Point(0, addButton.Height)); };

            flowLayoutPanel1.Controls.Add(addButton);


            // Builds the manual-entry grid columns from the keys LectureTable exports once
            // ImportExcludedColumns are left out. Every column is typed as string, and ImportRows
            // receives the entered rows.
            Dictionary<string, Type> columns = new Dictionary<string, Type>();
            TestCentre.LectureTable t = new TestCentre.LectureTable();
            foreach(var item in t.ToExportData(t.ImportExcludedColumns()).Keys)
            {
                columns[item] = typeof(string);
            }
            entryDialog = new DataEntryDialog(columns, StringTable.ImportDialogTitle(), 
                          ImportRows,
                          StringTable.ConfirmText() );

            RoundButton importButton = ControlFactory.CreateRoundButton(StringTable.ImportText(), 120, buttonHeight, 0, 0,
                ThemeColors.SendColor,
                TestCentre.Properties.Resources.import);
            importButton.Margin = buttonMargin;
            importButton.ImagePad = 8;
            importMenu = new ContextMenuBuilder();
            // The XLS and CSV items differ only in the file-dialog filter. Both go through
            // ImportFile and so through the importer's ImportFromExcel.
            importMenu.AddItem(StringTable.ImportXlsText(), TestCentre.Properties.Resources.xls_import, () => ImportFile(StringTable.XlsFilter()), Keys.None);
            importMenu.AddItem(StringTable.ImportCsvText(), TestCentre.Properties.Resources.csv_import, () => ImportFile(StringTable.CsvFilter()), Keys.None);
            importMenu.AddItem(StringTable.ImportTableText(), TestCentre.Properties.Resources.table, () => entryDialog.Show(itemControl.FindForm()), Keys.None);
            importButton.Click += (sender, e) => {  importMenu.ShowAt(importButton, new System.Drawing.Point(0, importButton.Height));};
            
            flowLayoutPanel1.Controls.Add(importButton);

            RoundButton contentButton = ControlFactory.CreateRoundButton(StringTable.ContentText(), 160, buttonHeight, 0, 0,
                ThemeColors.ReplyColor, 
                TestCentre.Properties.Resources.content);
            // A new ReportLauncher, owned by the page's form, is created on each click.
            contentButton.Click += (sender, e) => { ReportLauncher launcher = new ReportLauncher(itemControl.FindForm());   launcher.ShowCourseSelection();};
            flowLayoutPanel1.Controls.Add(contentButton);
            // Keeps the flow panel at least one button high plus 2 pixels, even when it shrinks to
            // fit its contents.
            flowLayoutPanel1.MinimumSize = new System.Drawing.Size(0, buttonHeight + 2);
            
            filterPanel = new DropdownPanel();
            itemControl.Controls.Add(filterPanel.Panel());
            // Places the filter panel one spacing below the button row. Its left edge is 16 + 8 =
            // 24 pixels.
            filterPanel.Panel().Top = flowLayoutPanel1.Bottom + spacing;
            filterPanel.Panel().Left = spacing + (spacing / 2);

            filterPanel.MenuBuilder().AddItem(StringTable.AllCandidatesText(), TestCentre.Properties.Resources.candidate, ShowAll, Keys.None);
            filterPanel.MenuBuilder().AddItem(StringTable.CodeFilterText(), TestCentre.Properties.Resources.password, ShowCodeFilterDialog, Keys.None);
            filterPanel.MenuBuilder().AddItem(StringTable.RegnoFilterText(), TestCentre.Properties.Resources.password, ShowRegnoFilterDialog, Keys.None);
            filterPanel.MenuBuilder().AddItem(StringTable.GroupFilterText(), TestCentre.Properties.Resources.group, ShowGroupFilterDialog, Keys.None);
            filterPanel.MenuBuilder().AddItem(StringTable.StatusFilterText(), TestCentre.Properties.Resources.status, ShowStatusFilterDialog, Keys.None);
            // Adds preset date-range items under DateRangeText. Each preset calls ApplyDateRange
            // with its own title and int bounds.
            DateRangeMenu.AddPresetItems(filterPanel.MenuBuilder(), null, StringTable.DateRangeText(), ApplyDateRange);
            filterPanel.MenuBuilder().AddItem(StringTable.CustomFilterText(), TestCentre.Properties.Resources.filter_edit, ShowCustomFilterDialog, Keys.None);
            exportButton = ControlFactory.CreateRoundButton(StringTable.ExportText(), 100, 32, 0, 0,
                ThemeColors.SendColor, 
                TestCentre.Properties.Resources.export);
            exportButton.ImagePad = 8;
            exportButton.Font = AppFonts.TinyFont;

			editButton = ControlFactory.CreateRoundButton(StringTable.EditText(), 120, 32, 0, 0,
				ThemeColors.ReplyColor, 
				TestCentre.Properties.Resources.edit);
			editButton.ImagePad = 8;
			editButton.Font = AppFonts.TinyFont;

			toolTip.SetToolTip(filterPanel.ToggleButton(), StringTable.FilterTooltip());
			toolTip.SetToolTip(editButton, StringTable.EditTooltip());

			filterPanel.AddButton(exportButton);
            filterPanel.AddButton(editButton);
            exportMenu = new ContextMenuBuilder();
            exportMenu.AddItem(StringTable.ExportXlsText(), TestCentre.Properties.Resources.xls_export, () => ExportToFile(StringTable.XlsExtension()), Keys.None);
            exportMenu.AddItem(StringTable.ExportCsvText(), TestCentre.Properties.Resources.csv_export, () => ExportToFile(StringTable.CsvExtension()), Keys.None);
            exportMenu.AddItem(StringTable.ShowTableText(), TestCentre.Properties.Resources.table, ShowTableView, Keys.None);
            // Aligns the menu's right edge with the button's right edge. For example, a 100-wide
            // button and a 180-wide menu give x = 100 - 180 = -80.
            exportButton.Click += (sender, e) => {  exportMenu.ShowAt(exportButton, new System.Drawing.Point(exportButton.Width - exportMenu.ContextMenu().Width, exportButton.Height));};

            // Placed 4 pixels below the filter panel. Its width and height are recomputed on each
            // itemControl resize.
            navigator = new PageNavigator
            {
                Width = 100,
                Height = 50,
                Top = filterPanel.Panel().Bottom + 4,
                Left = spacing
            };
            navigator.ItemDirection = FlowDirection.LeftToRight;
            this.listView = new CandidateListView();
            // The navigator is given the list view as its Source, so the candidates appear inside
            // the navigator.
            navigator.Source = listView;

            itemControl.Controls.Add(navigator);

            itemControl.Resize += (sender, e) =>
            {
                // Fills the remaining width minus a right gap of spacing, and all of the height
                // below the navigator's top.
                navigator.Width = itemControl.Width - navigator.Left - spacing;
                navigator.Height = itemControl.Height - navigator.Top;
                filterPanel.SetWidth(itemControl.Width);
            };

            // Registers under the same ModuleKey that GetName returns. The callback goes through
            // itemControl.Invoke, so ScheduleReload runs on the UI thread even when the callback
            // comes from another thread.
            LectureRepository.ProcessRegno(StringTable.ModuleKey(), () => itemControl.Invoke(new MethodInvoker(ScheduleReload)));

			// Must run after editButton has been created above, because it attaches the Click
			// handler to that button.
			BuildEditMenu();

			// Seeds every filter key with the all-candidates title, so the first LoadCandidates
			// from OnActivated finds the title key.
			ResetFilter(StringTable.AllCandidatesTitle());
		}
		
		private void BuildEditMenu()
		{
			editMenu = new ContextMenuBuilder();
			editMenu.AddItem(StringTable.DeleteText(), TestCentre.Properties.Resources.delete, ConfirmSelected, Keys.None);
			editMenu.AddItem(StringTable.LicenseText(), TestCentre.Properties.Resources.license, ExportSelected, Keys.None);
			editMenu.AddItem(StringTable.ProgressText(), TestCentre.Properties.Resources.progress, ShowProgress, Keys.None);
			editButton.Click += ShowEditMenu;
		}

        /// <summary>
        /// The first activation builds the layout and then loads. Later activations only reload,
        /// using whatever filter was last set.
        /// </summary>
        public override void OnActivated()
        {

            if (itemControl == null)
            {
                BuildLayout();
            }

            Reload();
        }

        private void ScheduleReload()
        {
			// Defers the reload by handing ReloadFromTimer to BackgroundRunner with the value
			// 1000.
			BackgroundRunner.RunInBackground(ReloadFromTimer, 1000);
        }
		
        /// <summary>
        /// A silent load: no status item is shown, and no error dialog appears on failure.
        /// </summary>
        private void Reload()
        {
            LoadCandidates(true);
        }

        private void ShowAddCandidatesDialog()
        {

			ModalForm modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
			
			// The validator is built from the keys of CandidatesByRegno, and those same keys are
			// used for the lookups on confirm.
			FieldValidator validator = FieldValidator.CreateRegnoFromList(App.Services.CandidateRepository.CandidatesByRegno.Keys.ToArray(), false, StringTable.RegnoValidationLabel(), false);
            
			var regnoField = modal.AddTextField(StringTable.RegnosLabel(), 1.0f, StringTable.GetString11(), false, StringTable.GetString11(), validator);
			modal.Title = StringTable.AddCandidatesTitle();
			modal.AddCancelButton(StringTable.GetString138());
			modal.PrependButton(StringTable.ConfirmText(), null, (sender, e) =>
           {
			   // On failed validation the modal stays open so the user can correct the input.
			   if (!modal.ValidateInputs())
			   {
				   return;
			   }

			   // Splits the entered text with the same separator string that the group filter uses
			   // in Join. RemoveEmptyEntries drops blank pieces, for example those left by
			   // consecutive separators.
			   string[] regnos = regnoField.DisplayValue().Split(new string[]{StringTable.GetString33()}, StringSplitOptions.RemoveEmptyEntries);
			   // The modal is closed before the work starts. The candidates are collected here,
			   // and the actual add is handed to BackgroundRunner.
			   modal.Dismiss();
			   
			   
			   
			   List<TestCentre.CandidateTable> candidates = new List<TestCentre.CandidateTable>();
			   foreach (string regno in regnos)
			   {
				   candidates.Add(App.Services.CandidateRepository.CandidatesByRegno[regno]);
			   }
			   
			   BackgroundRunner.RunInBackground(delegate
			   {
				   
				   AddCandidates(candidates);
				   
			   }, 500);
           }, StringTable.GetString11(), StringTable.GetString11());
			modal.ShowDialog(itemControl.FindForm());

        }
		
		private void ShowAddGroupDialog()
        {

			// Passes false to GetClassNames, while the custom filter passes true.
			List<string> groups = ServiceLocator.GetSyncService().GetClassNames(false);
			
			// With no groups there is nothing to pick, so a message is shown and no modal is
			// built.
			if (groups.Count == 0)
			{
				ControlFactory.ShowMessageDialog( (StringTable.NoGroupsMessage()), (StringTable.AddCandidatesTitle()), (StringTable.GetString11()), null, null);
				return;
			}
			
			ModalForm modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
			
			var groupField = modal.AddComboField(StringTable.GroupLabel(), groups,
                1.0f, StringTable.GetString11(), false, StringTable.GetString11(), null);
			var comboBox = groupField.AsComboBox();

			// Safe to select the first entry because the empty case returned above.
			comboBox.SelectedIndex = 0;
			modal.Title = StringTable.AddCandidatesTitle();
			modal.AddCancelButton(StringTable.GetString138());
			modal.PrependButton(StringTable.ConfirmText(), null, (sender, e) =>
           {
			   string group = groupField.Value();
			   modal.Dismiss();
			   
			   
			   // Fetches every candidate of the chosen group before the background add starts.
			   List<TestCentre.CandidateTable> candidates = ServiceLocator.GetSyncService().GetCandidatesByClass(new string[]{group});
			   BackgroundRunner.RunInBackground(delegate
			   {
				   
				   AddCandidates(candidates);
				   
			   }, 500);
           }, StringTable.GetString11(), StringTable.GetString11());
			modal.ShowDialog(itemControl.FindForm());

        }

        private void AddCandidates(List<TestCentre.CandidateTable> candidates)
        {
			// The reload callback makes the list refresh after the import confirmation.
			// ConfirmSelected and ExportSelected pass null instead, so they trigger no reload.
			LectureActions actions = new LectureActions(itemControl.FindForm(), (System.Action) ScheduleReload);
			actions.ConfirmImport(candidates);
        }

        private void ImportFile(string fileFilter)
        {
            
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = fileFilter;
			dialog.Title = StringTable.OpenFileTitle();

			DialogResult result = dialog.ShowDialog();
			// Yes is accepted alongside OK. Any other result, such as Cancel, skips the import.
			if (result == DialogResult.OK || result == DialogResult.Yes)
			{
				// The id returned by AddItem is captured so the completion callback can remove
				// exactly this status item.
				string statusItem = StatusPanel.GetInstance().AddItem(StringTable.ImportingText(), TestCentre.Properties.Resources.xls_import, ItemAlignment.Center, null);
				string fileName = dialog.FileName;
				
				importer.ImportFromExcel(fileName,(importResult)=>
				{
					StatusPanel.GetInstance().RemoveItem(statusItem);
					ShowImportResult(importResult);
				});
			}
            
        }

        /// <summary>
        /// Failures get a blocking dialog. Successes get only a notification with the result
        /// message.
        /// </summary>
        private void ShowImportResult(OperationResult importResult)
        {
            string title = StringTable.ImportResultTitle();
			if (!importResult.IsSuccess())
			{
				ControlFactory.ShowMessageDialog(importResult.GetMessage(),title,StringTable.GetString11(), null, null);
				return;
			}
            Notifier.ShowNotification(title, importResult.GetMessage(), null);
        }

        /// <summary>
        /// silent controls only the status item and the error dialog. The filter, the title label
        /// and the list update are handled the same way in both modes.
        /// </summary>
        private void LoadCandidates(bool silent = true)
        {

			
            // The title key is always present once ResetFilter has run, and every filter path
            // calls it before loading.
            string title = filter[StringTable.GetString139()].ToString();

			// The label shows the bare title immediately. After a grouped load it is replaced with
			// the title plus the group count.
			filterPanel.SelectedLabel().Text = title;

            string statusItem = StringTable.GetString11();
            if (!silent)
            {
				statusItem = StatusPanel.GetInstance().AddItem(title, TestCentre.Properties.Resources.filter_edit, ItemAlignment.Center, null);
            }

            importer.SaveFromPayload(filter, ( loadResult)=>
            {
                if (!silent)
                {
					StatusPanel.GetInstance().RemoveItem(statusItem);
                }

                if (loadResult.IsSuccess())
                {
                    List<TestCentre.LectureTable> lectures = (List<TestCentre.LectureTable>)loadResult.GetPayload();
					
					if (App.Services.CandidateRepository.CandidatesByRegno.Count > 0)
					{
						List<CourseGroup> groups = CourseGroup.CreateGroups(lectures, false);
						// For example, a title followed by CountPrefix, the group count formatted
						// with CountFormat, then GetString174.
						filterPanel.SelectedLabel().Text = (title + StringTable.CountPrefix() + groups.Count.ToString(StringTable.CountFormat()) + StringTable.GetString174());
						listView.SetCandidates(groups);
						return;
					}
                }
                else
                {
                    // On failure the list is emptied, so exports and edit actions never act on
                    // stale results.
                    listView.SetCandidates(new List<CourseGroup>());
					if (!silent)
					{
						ControlFactory.ShowMessageDialog(loadResult.GetMessage(),title,StringTable.GetString11(), null, null);
					}
                }
            });
        }
		
		/// <summary>
		/// Every filter dialog calls this first and then sets only its own key. Doing it the other
		/// way round would wipe the value just set. Both dates reset to 0.
		/// </summary>
		private Dictionary<string, object> ResetFilter(string title = "")
		{
			filter[StringTable.GetString139()] = title;
			filter[StringTable.RegnosKey()] = StringTable.GetString11();
			filter[StringTable.CodeKey()] = StringTable.GetString11();
			filter[StringTable.StatusKey()] = StringTable.GetString11();
			filter[StringTable.FromDateKey()] = 0;
			filter[StringTable.ToDateKey()] = 0;
			return filter;
		}
		
		private void ShowCodeFilterDialog()
		{
			// Codes come from the keys of GetEntriesWithParts. An empty result shows a message
			// instead of the modal.
			List<string> codes = ServiceLocator.GetApiService().GetEntriesWithParts().Keys.ToList();

			if (codes.Count == 0)
			{
				ControlFactory.ShowMessageDialog((StringTable.NoCodesMessage()), (StringTable.CodeFilterText()), (StringTable.GetString11()), null, null);
				return;
			}
			
			ModalForm modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
			
			var codeField = modal.AddComboField(StringTable.CodeLabel(), codes,
                1.0f, StringTable.GetString11(), false, StringTable.GetString11(), null);
			var comboBox = codeField.AsComboBox();
			if (comboBox.Items.Count == 0)
			{
				return;
			}
			comboBox.SelectedIndex = 0;
			modal.AddCancelButton(StringTable.GetString138());
			modal.PrependButton(StringTable.ConfirmText(), null, (sender, e) =>
           {
           	// An empty selection leaves the modal open and changes nothing.
           	if (string.IsNullOrEmpty(codeField.Value()))
           	{
           		return;
           	}
           	modal.Dismiss();

			string code = codeField.Value();
			   
           	// Only the title and the code key differ from a reset filter, so any earlier regno,
           	// status or date filter is dropped.
           	ResetFilter((StringTable.FilterPrefix() + code + StringTable.CodeSuffix()));
           	filter[StringTable.CodeKey()] = code;

           	LoadCandidates(false);
               
               
               
           }, StringTable.GetString11(), StringTable.GetString11());
			modal.Title = StringTable.CodeFilterText();
			modal.ShowDialog(itemControl.FindForm());



        }
		
		private void ShowRegnoFilterDialog()
		{
			ModalForm modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
			
			var regnoField = modal.AddTextField(StringTable.RegnoInputLabel(), 1.0f, StringTable.GetString11(), false, StringTable.GetString11(), null);
            
			modal.AddCancelButton(StringTable.GetString138());
			modal.PrependButton(StringTable.ConfirmText(), null, (sender, e) =>
           {
				if (string.IsNullOrEmpty(regnoField.Value()))
				{
					return;
				}
				modal.Dismiss();
			   
			   
				ResetFilter((StringTable.RegnoFilterTitle()));
				// The text is stored upper-cased as a single value under RegnosKey.
				filter[StringTable.RegnosKey()] = regnoField.Value().ToUpper();
			   
			   
				LoadCandidates(false);


           }, StringTable.GetString11(), StringTable.GetString11());
			modal.Title = StringTable.RegnoFilterText();
			modal.ShowDialog(itemControl.FindForm());
			
		
		}
		
		private void ShowGroupFilterDialog()
		{
			
			ModalForm modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
			
			Charting.CandidateRepository repository = ServiceLocator.GetSyncService();
			
			List<string> groups = repository.GetClassNames(false);
            
			var groupField = modal.AddComboField(StringTable.GroupLabel(), groups,
                1.0f, StringTable.GetString11(), false, StringTable.GetString11(), null);
			var comboBox = groupField.AsComboBox();
			// Unlike the add-group dialog, an empty group list returns silently without showing
			// anything.
			if (comboBox.Items.Count == 0)
			{
				return;
			}
			comboBox.SelectedIndex = 0;
			modal.AddCancelButton(StringTable.GetString138());
			modal.PrependButton(StringTable.ConfirmText(), null, (sender, e) =>
           {
           	if (string.IsNullOrEmpty(groupField.Value()))
           	{
           		return;
           	}
           	modal.Dismiss();
			
			string[] selectedGroups = new string[]{groupField.Value()};
           	
			   
			   // The group is turned into its regnos here. The filter then stores them joined with
			   // the separator string, under the same RegnosKey as a typed regno.
			   List<string> regnos = repository.GetRegnosByClass(selectedGroups);
           	
			   ResetFilter((StringTable.FilterPrefix() + groupField.Value() + StringTable.GroupSuffix()));
           	filter[StringTable.RegnosKey()] = string.Join(StringTable.GetString33(), regnos);
			   
			   LoadCandidates(false);


           }, StringTable.GetString11(), StringTable.GetString11());
			modal.Title = StringTable.GroupFilterText();
			modal.ShowDialog(itemControl.FindForm());
			
		
		}
		
		private void ShowStatusFilterDialog()
		{
			ModalForm modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);

			List<string> source = new List<string>
			{
				StringTable.StatusYesText(),
				StringTable.StatusNoText()
			};
            
			var statusField = modal.AddComboField(StringTable.StatusLabel(), source,
                1.0f, StringTable.GetString11(), false, StringTable.GetString11(), null);
			modal.AddCancelButton(StringTable.GetString138());
			modal.PrependButton(StringTable.ConfirmText(), null, (sender, e) =>
           {
           	if (string.IsNullOrEmpty(statusField.Value()))
           	{
           		return;
           	}
           	modal.Dismiss();
           	string status = statusField.Value();

           	ResetFilter( (StringTable.StatusPrefix() + status + StringTable.StatusSuffix() ));

			   
			   
			   // Stored as bool.ToString(), so the Yes choice becomes "True" and the No choice
			   // "False".
			   filter[StringTable.StatusKey()] = (status == StringTable.StatusYesText()).ToString();
           	
           	LoadCandidates(false);


           }, StringTable.GetString11(), StringTable.GetString11());
			modal.Title = StringTable.StatusFilterText();
			modal.ShowDialog(itemControl.FindForm());
			
		
		}



		/// <summary>
		/// Called by the preset date-range menu items. Only the two date keys are set after the
		/// reset, so other filter criteria are cleared.
		/// </summary>
		private void ApplyDateRange(string title, int fromDate, int toDate)
		{

			ResetFilter(title);
			filter[StringTable.FromDateKey()] = fromDate;
			filter[StringTable.ToDateKey()] = toDate;

			LoadCandidates(false);
		}
		
		private void ShowAll()
		{
			
			// Returns the filter to its starting state and reloads with a visible status item.
			ResetFilter(StringTable.AllCandidatesTitle());
			LoadCandidates(false);
			

		}
		
		private void ShowCustomFilterDialog()
		{
			string title = StringTable.CustomFilterTitle();
			ModalForm modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.LARGE);
			List<string> groups = ServiceLocator.GetSyncService().GetClassNames(true);
			
			var regnoField = modal.AddTextField(StringTable.RegnoInputLabel(),1.0f, StringTable.GetString11(), false, StringTable.GetString11(), null) ;
			
			// The first entry of GetClassNames(true) is the field's default value.
			var groupField = modal.AddComboField(StringTable.GroupLabel(), groups,1.0f, groups[0], false, StringTable.GetString11(), null) ;
			
			List<string> statuses = new List<string>
			{
				StringTable.GetString11(),
				StringTable.StatusYesText(),
				StringTable.StatusNoText()
			};

			var statusField = modal.AddComboField(StringTable.StatusFieldLabel(), statuses, 1.0f, StringTable.GetString11(), false, StringTable.GetString11(), null);
			
			List<string> codes = ServiceLocator.GetApiService().GetEntriesWithParts().Keys.ToList();
			// Puts the same GetString11 value used as the fields' default first in the list, so
			// the combo does not open on a real code.
			codes.Insert(0, StringTable.GetString11());
			var codeField = modal.AddComboField(StringTable.CodeLabel(), codes, 1.0f, StringTable.GetString11(), false, StringTable.GetString11(), null);

			var fromPicker = ControlFactory.CreateWideDatePicker(100, 0, 0);
            var toPicker = ControlFactory.CreateWideDatePicker(100, 0, 0);
			modal.AddHostedField(StringTable.FromDateLabel(), fromPicker, 1.0f, StringTable.GetString11(), false, StringTable.GetString11(), null);
			modal.AddHostedField(StringTable.ToDateLabel(), toPicker, 1.0f, StringTable.GetString11(), false, StringTable.GetString11(), null);

            modal.Title = title;
            modal.AddCancelButton(StringTable.GetString138());
			modal.PrependButton(StringTable.ApplyText(), null, (sender, e) =>
           {
			   modal.Dismiss();
			   string group = groupField.AsComboBox().SelectedIndex > 1 ? groupField.Value() : StringTable.GetString11();
			   List<string> regnos = regnoField.Value().Trim().Split(',').ToList();
			   // When a group is chosen, its regnos are appended after the typed ones, and both
			   // are stored together under RegnosKey.
			   if (!string.IsNullOrEmpty(group))
			   {
				   regnos.AddRange(ServiceLocator.GetSyncService().GetRegnosByClass(new string[]{group}));
			   }
				
           	
			   string code = codeField.Value();
			   string status = statusField.Value();
			   // A non-empty status is converted the same way as in the status filter. Otherwise
			   // it is stored unchanged.
			   if (status.Length > 0)
			   {
				   status = status.Equals(StringTable.StatusYesText()).ToString();
			   }

			   // The start date is converted with ToPhpDateOnly and the end date with
			   // ToPhpEndDateOnly. The int results replace the zeros that ResetFilter put in the
			   // date keys.
			   int fromDate = TimeConverter.ToPhpDateOnly(fromPicker.Value);
               int toDate =  TimeConverter.ToPhpEndDateOnly(toPicker.Value);

			   // The reset happens after all field values are read and before the keys are
			   // written, so every field of this dialog is applied together.
			   ResetFilter(title);
			   
			   filter[StringTable.CodeKey()] = code;
			   filter[StringTable.StatusKey()] = status;
			   filter[StringTable.RegnosKey()] = string.Join(StringTable.GetString33(), regnos);
			   filter[StringTable.FromDateKey()] = fromDate;
			   filter[StringTable.ToDateKey()] = toDate;
			   
			   LoadCandidates(false);
           }, StringTable.GetString11(), StringTable.GetString11());
			modal.ShowDialog(itemControl.FindForm());

		}






        /// <summary>
        /// Receives the rows typed into the entry dialog. Each row becomes a LectureTable through
        /// SetProperty before the whole batch is validated.
        /// </summary>
        private void ImportRows(List<Dictionary<string, string>> rows)
        {
            
            List<TestCentre.LectureTable> lectures = new List<TestCentre.LectureTable>();
            foreach(var item in rows)
            {
                TestCentre.LectureTable lecture = new TestCentre.LectureTable();
                lecture.SetProperty(item);
                lectures.Add(lecture);
            }
			string title = StringTable.ImportRowsTitle();
			OperationResult validation = importer.ValidateAll(lectures);
			// On failed validation the notification explains why, and the dialog is reopened so
			// the entered rows can be corrected.
			if (!validation.IsSuccess())
			{
				Notifier.ShowNotification(title, validation.GetMessage(), null);
				entryDialog.Show(itemControl.FindForm());
				return;
			}
			// Saves the list carried in the validation result's payload, not the locally built
			// one.
			importer.SplitAndSave((List<TestCentre.LectureTable>)validation.GetPayload(), ( saveResult)=>
			{
				// The notification shows the save result's message; the grid is
				// cleared only when the save succeeds.
				Notifier.ShowNotification(title, saveResult.GetMessage(), null);
				if (!saveResult.IsSuccess())
				{
					entryDialog.Show(itemControl.FindForm());
					return;
				}
				
				entryDialog.ResetGrid();
			});
		}

		private void ExportToFile(string extension)
		{
			string title = StringTable.ExportTitle();
			// Nothing is exported when the list is empty, and the user is told why.
			if (listView.ItemCount() == 0)
			{
				ControlFactory.ShowMessageDialog(StringTable.NothingToExportMessage(),title,StringTable.GetString11(), null, null);
				return;
			}
			
			SaveFileDialog dialog = new SaveFileDialog
			{
				FileName = StringTable.ExportFileName() + extension,
				DefaultExt = extension,
				Title = StringTable.SaveFileTitle()
			};
			


			DialogResult result = dialog.ShowDialog();
			if (result == DialogResult.OK || result == DialogResult.Yes)
			{
                // Rebuilds the path so the chosen extension always applies. For example, if the
                // user types C:\out\list.txt, the file is saved as C:\out\list followed by the
                // menu's extension.
                string path = Path.Combine(Path.GetDirectoryName(dialog.FileName),
                                            Path.GetFileNameWithoutExtension(dialog.FileName) + extension);

                // Each candidate group becomes one row through ToSummary. SaveRecords returns
                // false on failure, which leads to the failure dialog below.
                List<Dictionary<string, object>> rows = listView.GetCandidates().Select(a => a.ToSummary()).ToList();
                if (ExcelExporter.SaveRecords(path,rows,StringTable.ExportSheetName()))
				{
					Notifier.ShowNotification(title, StringTable.ExportSuccessMessage(), null);
					return;
				}
				ControlFactory.ShowMessageDialog(StringTable.ExportFailedMessage(),title,StringTable.GetString11(), null, null);
			}
		}

		private void ShowTableView()
		{
			string title = StringTable.ExportTitle();
			if (listView.ItemCount() == 0)
			{
				ControlFactory.ShowMessageDialog(StringTable.NothingToShowMessage(), title, StringTable.GetString11(), null, null);
				return;
			}
			// Shows the same ToSummary rows as the export, as a DataTable bound to a grid in a
			// large modal.
			DataGridView grid = ControlFactory.CreateGrid(200, 400);
            var rows = listView.GetCandidates().Select(a => a.ToSummary()).ToList();
			grid.DataSource = ExcelExporter.ToDataTable(rows);
			ModalForm modal = ControlFactory.CreateModal(ModalSize.LARGE, ModalSize.LARGE);
			modal.AddControlSized(grid, 1f, 1f, true, StringTable.GetString11());
			modal.AddCancelButton(StringTable.GetString217());
			modal.Title = StringTable.DateRangeText();
			modal.ShowDialog(itemControl.FindForm());

		}

        /// <summary>
        /// Returns the same ModuleKey this page registers with in BuildLayout.
        /// </summary>
        public override string GetName()
        {
            return StringTable.ModuleKey();
        }

        /// <summary>
        /// Acts on every candidate in the list view, not on a user selection, and passes no reload
        /// callback.
        /// </summary>
        private void ConfirmSelected()
        {
            LectureActions actions = new LectureActions(itemControl.FindForm(), null);
            actions.ConfirmImport(listView.GetCandidates());
		}

        private void ExportSelected()
        {
            LectureActions actions = new LectureActions(itemControl.FindForm(), null);
            actions.ExportCandidates(listView.GetCandidates());
        }

		private void ShowProgress()
		{
			// Opens the results grid for every candidate currently in the list view.
			ResultsGridDialog dialog = new ResultsGridDialog(listView.GetCandidates());
			dialog.ShowResultsGrid();
        }

        /// <summary>
        /// Opens the edit menu just below the edit button.
        /// </summary>
        private void ShowEditMenu(object sender, EventArgs e)
        {
            editMenu.ShowAt(editButton, new System.Drawing.Point(0, editButton.Height));
        }

        /// <summary>
        /// Called through BackgroundRunner from ScheduleReload and performs the same silent reload
        /// as an activation.
        /// </summary>
        private void ReloadFromTimer()
        {
            Reload();
        }
    }
}
