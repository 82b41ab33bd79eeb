/*
 * Shows a device management page: three header bars with total, connected and testing counts, a
 * filter dropdown, sort and command menus, and a paged device list. The layout is built once, on
 * the first OnActivated; each activation then starts the refresh timer and asks DeviceRepository
 * for fresh devices, as does every timer tick. Through its subscription the repository calls
 * UpdateCounts, which recounts and reapplies the current filter. Every filter choice goes through
 * the shared filters dictionary: ResetFilter restores defaults and sets the caption, the choice
 * sets its own keys, and ApplyFilter filters and sorts through DeviceQuery into DeviceListPanel.
 * Commands act on the devices the list panel returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TestCentre;

using NiceViews;
using Support;
using Alerts;
using Charting;
using App.Services;
using Svg.Elements;
using PageNavigator = Alerts.PageNavigator;
using ControlFactory = Charting.ControlFactory;

namespace App.Views {
	class ManageView : PageItemBase {

		public const string PageName = "Manage";

		TwoToneBar totalBar, connectedBar, testingBar;
		PageNavigator navigator;
		RoundButton sortButton, commandButton;
		ContextMenuBuilder sortMenu, commandMenu;
		DropdownPanel dropdown;
		DeviceListPanel deviceList = null;
		DeviceQuery deviceQuery;
		/// <summary>
		/// Shared filter state read by DeviceQuery: a caption entry, connected and testing values
		/// defaulting to 2, search text, and start and end times defaulting to 0. The custom range
		/// dialog can overwrite entries with strings, so values of mixed types reach the query.
		/// </summary>
		Dictionary<string, object> filters = new Dictionary<string, object>();
		Timer refreshTimer;
		int totalCount = 0, connectedCount = 0, testingCount = 0;
		string sortKey = StringTable.DefaultSortKey();

		public ManageView(string a, Image e)
			: base(a, e) {
		}

		void BuildLayout() {
			// OnActivated treats a null itemControl as "not built", so assigning it here makes
			// this method run once. The starting size is only a starting point; the Resize handler
			// below follows the host's sizing.
			itemControl = new Panel { Width = 100, Height = 50 };
			deviceQuery = new DeviceQuery();
			
			int margin = 8;
			
			int barHeight = 30;
			
			FlowLayoutPanel header = new FlowLayoutPanel {
				FlowDirection = System.Windows.Forms.FlowDirection.LeftToRight,
				AutoSize = true,
				AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink,
				Left = 2 * margin,
				Top = margin
			};
			
				Padding barMargin = new Padding(0, 0, 10, 0);
				int barWidth = 180;
				totalBar = ControlFactory.CreateHeaderBar(StringTable.TotalDevicesCaption(), barWidth, barHeight, 65);
				totalBar.Margin = barMargin;
				totalBar.Font = AppFonts.BaseBoldFont;
				
				connectedBar = ControlFactory.CreateHeaderBar(StringTable.ConnectedCaption(), barWidth, barHeight, 65);
				connectedBar.Margin = barMargin;
				connectedBar.Font = AppFonts.BaseBoldFont;
				
				testingBar = ControlFactory.CreateHeaderBar(StringTable.TestingCaption(), barWidth, barHeight, 65);
				testingBar.Margin = barMargin;
				testingBar.Font = AppFonts.BaseBoldFont;
				
				header.Controls.Add(totalBar);
				header.Controls.Add(connectedBar);
				header.Controls.Add(testingBar);
			
			itemControl.Controls.Add(header);
			
			sortButton = ControlFactory.CreateRoundButton(StringTable.SortButtonText(), 100, 32, 0, 0, ThemeColors.SendColor, TestCentre.Properties.Resources.sort);
			commandButton = ControlFactory.CreateRoundButton(StringTable.CommandButtonText(), 120, 32, 0, 0, null, TestCentre.Properties.Resources.command);
			
			sortMenu = new ContextMenuBuilder();
			sortMenu.AddItem(StringTable.SortDefaultText(), TestCentre.Properties.Resources.descending_sorting, () => SetSortOrder(StringTable.DefaultSortKey()));
			sortMenu.AddItem(StringTable.SortStatusText(), TestCentre.Properties.Resources.ascending_sorting, () => SetSortOrder(StringTable.StatusSortKey()));
			sortMenu.AddItem(StringTable.SortNameText(), TestCentre.Properties.Resources.ascending_sorting, () => SetSortOrder(StringTable.NameSortKey()));
			sortMenu.AddItem(StringTable.GetString336(), TestCentre.Properties.Resources.ascending_sorting, () => SetSortOrder(StringTable.DateSortKey()));
			sortMenu.AddItem(StringTable.SortDurationText(), TestCentre.Properties.Resources.ascending_sorting, () => SetSortOrder(StringTable.SearchKey()));
			
			commandMenu = new ContextMenuBuilder();
			// The message window gets a new list holding the devices the panel currently returns,
			// so later filtering does not change what it was opened with.
			commandMenu.AddItem(StringTable.MessageWindowText(), TestCentre.Properties.Resources.webcam, () => {
				DeviceManager manager = new DeviceManager(itemControl.FindForm());
				manager.OpenMessageWindow(new List<DeviceTable>(deviceList.GetDevices()));
			});
			commandMenu.AddItem(StringTable.LogoutText(), TestCentre.Properties.Resources.logout, LogoutSelected);
			commandMenu.AddItem(StringTable.SubmitText(), TestCentre.Properties.Resources.submit, SubmitSelected);
			commandMenu.AddItem(StringTable.RestartAppsText(), TestCentre.Properties.Resources.refresh, RestartSelectedApps);
			commandMenu.AddItem(StringTable.CloseAppsText(), TestCentre.Properties.Resources.close, CloseSelectedApps);
			commandMenu.AddItem(StringTable.RestartDevicesText(), TestCentre.Properties.Resources.refresh, RestartSelectedDevices);
			commandMenu.AddItem(StringTable.ShutdownText(), TestCentre.Properties.Resources.shutdown, ShutdownSelectedDevices);

			dropdown = new DropdownPanel();
			dropdown.Panel().Top = margin + header.Bottom;
			dropdown.Panel().Left = margin;
			
			dropdown.MenuBuilder().AddItem(StringTable.AllDevicesText(), TestCentre.Properties.Resources.device, () => { ResetFilter(StringTable.AllDevicesText()); ApplyFilter(false); });
			// ResetFilter returns the dictionary so one key can be set inline. For example, this
			// item sets the connected value to 1 while the testing value stays at the default 2.
			dropdown.MenuBuilder().AddItem(StringTable.ConnectedFilterText(), TestCentre.Properties.Resources.connected, () => { ResetFilter(StringTable.ConnectedFilterLabel())[StringTable.ConnectedKey()] = 1; ApplyFilter(false); });
			dropdown.MenuBuilder().AddItem(StringTable.DisconnectedFilterText(), TestCentre.Properties.Resources.disconnected, () => { ResetFilter(StringTable.DisconnectedFilterLabel())[StringTable.ConnectedKey()] = 0; ApplyFilter(false); });
			dropdown.MenuBuilder().AddItem(StringTable.TestingFilterText(), TestCentre.Properties.Resources.device, () => { ResetFilter(StringTable.TestingFilterLabel())[StringTable.TestingKey()] = 1; ApplyFilter(false); });
			dropdown.MenuBuilder().AddItem(StringTable.SearchFilterText(), TestCentre.Properties.Resources.device, ShowSearchDialog);
			
			DateRangeMenu.AddPresetItems(dropdown.MenuBuilder(), null, StringTable.DateRangePrefix(), ApplyDateRange);
			dropdown.MenuBuilder().AddItem(StringTable.CustomRangeText(), TestCentre.Properties.Resources.custom_date, () => {
				string title = StringTable.CustomRangeText();
				
				ModalForm rangeDialog = ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.LARGE);
				
				rangeDialog.AddTextField(StringTable.SearchFieldCaption(), 1f, StringTable.GetString11(), false, StringTable.SearchKey(), null);

				List<string> connectedChoices = new List<string>() { StringTable.DisconnectedChoice(), StringTable.ConnectedCaption(), StringTable.AnyChoice() };
				List<string> testingChoices = new List<string>() { StringTable.IdleChoice(), StringTable.TestingCaption(), StringTable.AnyChoice() };
				
				rangeDialog.AddComboField(StringTable.ConnectedFilterText(), connectedChoices, 1f, connectedChoices[2], false, StringTable.ConnectedKey(), null);
				rangeDialog.AddComboField(StringTable.TestingFilterText(), testingChoices, 1f, testingChoices[2], false, StringTable.TestingKey(), null);
				
				DateTimePicker[] pickers = ControlFactory.AddDateRangeRows(rangeDialog);

				rangeDialog.AddCancelButton(StringTable.GetString138());
				rangeDialog.PrependButton(StringTable.ApplyText(), null, (sender, args) => {
					rangeDialog.Dismiss();
					// Both picker values go through file time and CSharpToPhPTime and are narrowed
					// to int.
					int start = (int)Common.CSharpToPhPTime(pickers[0].Value.ToFileTime());
					int end = (int)Common.CSharpToPhPTime(pickers[1].Value.ToFileTime());

					// Integer division snaps start to the beginning and end to the last second of
					// their 86400-second blocks. For example, 100000 gives a start of 86400 and an
					// end of 86400 + 86399 = 172799.
					start = (start / 86400) * 86400;
					end = (end / 86400) * 86400 + 86399;

					Dictionary<string, string> values = rangeDialog.CollectValues();

					// The reset comes first so keys the dialog does not return keep their
					// defaults. The times are written after the dialog values, so they win over
					// any entry with the same name.
					ResetFilter(StringTable.CustomRangeLabel());
					foreach(string key in values.Keys)
						filters[key] = values[key];
					
					filters[StringTable.StartTimeKey()] = start;
					filters[StringTable.EndTimeKey()] = end;
					ApplyFilter(false);
				});

				rangeDialog.Title = title;
				
				rangeDialog.ShowDialog(itemControl.FindForm());
			});

			dropdown.AddButton(commandButton);
			dropdown.AddButton(sortButton);
			
			// A menu x of button width minus menu width lines the menu's right edge up with the
			// button's, and y = button height drops it just below.
			commandButton.Click += (object a, EventArgs e) => commandMenu.ShowAt(commandButton, new Point(commandButton.Width - commandMenu.ContextMenu().Width, commandButton.Height));
			sortButton.Click += (object a, EventArgs e) => sortMenu.ShowAt(sortButton, new Point(sortButton.Width - sortMenu.ContextMenu().Width, sortButton.Height));

			itemControl.Controls.Add(dropdown.Panel());
			
			deviceList = new DeviceListPanel();
			navigator = new PageNavigator { Width = 100, Height = 50, Top = dropdown.Panel().Bottom + 4, Left = margin };
			
			navigator.ItemDirection = FlowDirection.LeftToRight;
			navigator.PageSize = 10;
			
			navigator.Source = deviceList;
			itemControl.Controls.Add(navigator);
			
			// The navigator stretches to fill the space below the dropdown, keeping the margin on
			// the right.
			itemControl.Resize += (object a, EventArgs e) => {
				navigator.Width = itemControl.Width - navigator.Left - margin;
				navigator.Height = itemControl.Height - navigator.Top;
				this.dropdown.SetWidth(itemControl.Width);
			};
			
			// The refresh period is read in seconds and turned into milliseconds for the Forms
			// timer. OnActivated reads it again, so a changed setting takes effect on the next
			// activation.
			ServerSettings set = new ServerSettings(true);
			// The Forms Timer rejects intervals below 1, so the setting must be at least one
			// second.
			refreshTimer = new Timer {
				Interval = set.RefreshInterval * 1000
			};

			refreshTimer.Tick += OnTimerTick;
			// Resetting here fills every filter key before the subscription can trigger
			// ApplyFilter, whose caption lookup needs the caption key present.
			ResetFilter(StringTable.AllDevicesText());
			// UpdateCounts runs after each successful device refresh and fills the header counts.
			DeviceRepository.Subscribe(StringTable.ManageTitle(), UpdateCounts);
		}

		/// <summary>
		/// Ticks only request a refresh; the counts and list change later, through the
		/// subscription.
		/// </summary>
		void OnTimerTick(object a, EventArgs e) {
			DeviceRepository.RefreshDevicesAsync(null);
		}

		public override void OnActivated() {
			if (itemControl == null)
				BuildLayout();
			
			ServerSettings set = new ServerSettings(true);
			refreshTimer.Interval = set.RefreshInterval * 1000;
			// OnDeactivated stops the timer, so automatic refreshes only run while the page is
			// active.
			refreshTimer.Enabled = true;
			
			// An immediate refresh avoids waiting a whole interval for data after activation.
			RefreshData();
		}

		public override void OnDeactivated() {
			base.OnDeactivated();
			
			refreshTimer.Stop();
		}
		
		public void RefreshData() {
			DeviceRepository.RefreshDevicesAsync(null);
		}
		
		/// <summary>
		/// Passing false shows a "no results" dialog when nothing matches. Choices the user makes
		/// pass false, while UpdateCounts and the date presets pass true, so automatic refreshes
		/// never open a dialog.
		/// </summary>
		void ApplyFilter(bool a = true) {
			string caption = filters[StringTable.GetString139()].ToString();
			dropdown.SelectedLabel().Text = caption;
			List<DeviceTable> devices = this.deviceQuery.FilterDevices(this.filters);
			devices = this.deviceQuery.SortDevices(devices, this.sortKey);
			this.deviceList.SetDevices(devices);

			if (!a && devices.Count == 0)
				ControlFactory.ShowMessageDialog(StringTable.NoResultsTitle(), caption, StringTable.GetString11());
		}
		
		Dictionary<string, object> ResetFilter(string a = "") {
			filters[StringTable.GetString139()] = a;
			
			filters[StringTable.ConnectedKey()] = 2;
			filters[StringTable.TestingKey()] = 2;
			
			filters[StringTable.SearchKey()] = StringTable.GetString11();
			
			filters[StringTable.StartTimeKey()] = 0;
			filters[StringTable.EndTimeKey()] = 0;
			
			return filters;
		}

		void ShowSearchDialog() {
			ModalForm searchDialog = ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.SMALL);
			TextInputPanel input = searchDialog.AddTextField(StringTable.SearchFieldCaption(), 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);
			searchDialog.AddCancelButton(StringTable.GetString138());
			searchDialog.PrependButton(StringTable.ApplyText(), null, (sender, args) => {
				// Returning before Dismiss keeps the dialog open on empty input, and the current
				// filter stays as it was.
				if (string.IsNullOrEmpty(input.Value()))
					return;

				searchDialog.Dismiss();
				ResetFilter(StringTable.SearchResultsLabel());
				filters[StringTable.SearchKey()] = input.Value();
				ApplyFilter(false);
			});
			searchDialog.Title = StringTable.SearchDialogTitle();
			searchDialog.ShowDialog(itemControl.FindForm());
		}

		void ApplyDateRange(string caption, int start, int end) {
			ResetFilter(caption);
			filters[StringTable.StartTimeKey()] = start;
			filters[StringTable.EndTimeKey()] = end;
			ApplyFilter(true);
		}

		void SetSortOrder(string key) {
			sortKey = key;
			ApplyFilter(false);
		}

		void UpdateCounts() {
			// Counts cover every device in the repository, whatever the filter, and one device can
			// add to both the connected and the testing count.
			totalCount = DeviceRepository.DevicesByCode.Count;
			connectedCount = 0;
			testingCount = 0;

			foreach (DeviceTable device in DeviceRepository.DevicesByCode.Values) {
				if (device.IsConnected())
					connectedCount++;

				if (device.IsTestOngoing())
					testingCount++;
			}

			totalBar.RightText = totalCount.ToString();
			connectedBar.RightText = connectedCount.ToString();
			testingBar.RightText = testingCount.ToString();
			// Reapplying the stored filter and sort lets the list pick up the refreshed devices
			// without changing the user's choices.
			ApplyFilter(true);
		}

		/// <summary>
		/// Each command builds a new DeviceManager owned by the page's form and targets the devices
		/// the list panel returns at that moment.
		/// </summary>
		void LogoutSelected() =>
			new DeviceManager(itemControl.FindForm()).LogoutDevices(deviceList.GetDevices());

		void SubmitSelected() =>
			new DeviceManager(itemControl.FindForm()).SubmitTests(deviceList.GetDevices());
		
		void RestartSelectedApps() =>
			new DeviceManager(itemControl.FindForm()).RestartApplications(deviceList.GetDevices());
		
		void CloseSelectedApps() =>
			new DeviceManager(itemControl.FindForm()).CloseApplications(deviceList.GetDevices());
		
		void RestartSelectedDevices() =>
			new DeviceManager(itemControl.FindForm()).RestartDevices(deviceList.GetDevices());
		
		void ShutdownSelectedDevices() =>
			new DeviceManager(itemControl.FindForm()).ShutdownDevices(deviceList.GetDevices());
		
		public override string GetName() {
			return StringTable.ManageTitle();
		}
	}
}
