/*
 * Turns a list of scorecard tables into an on-demand summary report. Show groups the tables by
 * content code into two lookups, one holding the tables and one holding each content's subjects
 * and their distinct seasons. It then opens a dialog whose cascading combo boxes are filled from
 * those lookups. Create passes the chosen content, subject, season and mode to ShowSummary, which
 * picks the matching table codes, builds the HTML off the UI thread and shows it in a printable
 * browser window.
 */
using Alerts;
using Charting;
using Lib;
using NiceViews;
using Support;
using Svg.Elements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using TestCentre;
using ControlFactory = Charting.ControlFactory;

namespace App.Services {
	internal class ReportSettingsDialog {
		/// <summary>
		/// Maps content code to subject to distinct seasons and feeds the subject and season boxes;
		/// Show fills and clears it together with tablesByContent, so both hold the same content
		/// keys.
		/// </summary>
		private Dictionary<string, Dictionary<string, List<string>>> seasonsByContent = new Dictionary<string, Dictionary<string, List<string>>>();
		private List<ScorecardTable> tables;
		private Form owner;
		private Dictionary<string, List<ScorecardTable>> tablesByContent = new Dictionary<string, List<ScorecardTable>>();

		public ReportSettingsDialog(List<ScorecardTable> tables, Form owner = null) {
			this.tables = tables;
			this.owner = owner;
		}

		public void Show() {
			if (tables.Count == 0) { ControlFactory.ShowMessageDialog(StringTable.GetNoTablesText(), StringTable.GetSummaryTitle(), StringTable.GetString11()); } // Error, no tables selected
			else {
				// Cleared first so that calling Show again rebuilds the lookups from the current
				// tables instead of adding to the old ones.
				tablesByContent.Clear();
				seasonsByContent.Clear();

				foreach (ScorecardTable table in tables) {
					string contentCode = table.ContentCode;

					// Both lookups get a content key at the same time, so checking one of them is
					// enough.
					if (!tablesByContent.ContainsKey(contentCode)) {
						seasonsByContent[contentCode] = new Dictionary<string, List<string>>();
						tablesByContent[contentCode] = new List<ScorecardTable>();
					}

					tablesByContent[contentCode].Add(table);

					Dictionary<string, List<string>> subjects = seasonsByContent[contentCode];
					if (!subjects.ContainsKey(table.Subject)) { subjects[table.Subject] = new List<string>(); }
					// Seasons stay unique per subject: tables (A, Math, S1), (A, Math, S1) and (A,
					// Art, S2) give tablesByContent[A] three tables but seasonsByContent[A] =
					// {Math: [S1], Art: [S2]}.
					if (!subjects[table.Subject].Contains(table.Season)) { subjects[table.Subject].Add(table.Season); }
				}

				ShowOptionsDialog();
			}
		}

		private void ShowOptionsDialog() {
			List<string> contentCodes = seasonsByContent.Keys.ToList(); contentCodes.Sort();

			// Prepare a window to choose what to summarise
			ModalForm modal = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.LARGE);
			modal.Title = StringTable.GetSummaryTitle();

			// contentCodes[0] exists because Show only gets here with at least one table, and so
			// at least one content code.
			ComboBox contentBox = modal.AddComboField(StringTable.GetContentLabel(), contentCodes, 1, contentCodes[0], false, StringTable.GetString11()).AsComboBox();
			ComboBox subjectBox = modal.AddComboField(StringTable.GetSubjectLabel(), new List<string>(), 1, StringTable.GetString11(), false, StringTable.GetString11()).AsComboBox();
			ComboBox seasonBox = modal.AddComboField(StringTable.GetSeasonLabel(), new List<string>(), 1, StringTable.GetString11(), false, StringTable.GetString11()).AsComboBox();
			ComboBox modeBox = modal.AddComboField(StringTable.GetModeLabel(), new List<string>() { StringTable.GetModeOption0(), StringTable.GetModeOption1(), StringTable.GetModeOption2() }, 1, StringTable.GetModeOption0(), false, StringTable.GetString11()).AsComboBox();

			Action fillSubjects = delegate {
				if (contentBox.SelectedIndex < 0) { return; }

				List<string> subjects = seasonsByContent[contentBox.Text].Keys.ToList(); subjects.Sort();
				// Clearing the items resets the index to -1, so setting it to 0 raises
				// SelectedIndexChanged and the season box is refilled as well.
				subjectBox.Items.Clear(); subjectBox.Items.AddRange(subjects.ToArray()); subjectBox.SelectedIndex = 0;
			};

			contentBox.SelectedIndexChanged += delegate { fillSubjects(); };

			subjectBox.SelectedIndexChanged += delegate {
				if (subjectBox.SelectedIndex < 0) { return; }

				// Sort works in place, so the season list stored in the lookup is itself
				// reordered.
				List<string> seasons = seasonsByContent[contentBox.Text][subjectBox.Text]; seasons.Sort();
				seasonBox.Items.Clear(); seasonBox.Items.AddRange(seasons.ToArray()); seasonBox.SelectedIndex = 0;
			};

			// Fills the subject and season boxes for the content selected when the dialog opens;
			// with no selection the guard leaves them empty.
			fillSubjects();
			modal.AnimateOnClose = false;
			modal.AddCancelButton(StringTable.GetString138());

			modal.PrependButton(StringTable.GetCreateButtonText(), null, delegate {
				string content = contentBox.Text, subject = subjectBox.Text, season = seasonBox.Text;	// Get the selected content, subject and season
				int mode = modeBox.SelectedIndex == 2 ? -1 : modeBox.SelectedIndex;		// Ternary operator to get the index, accounting for the fact the 2 index should be -1

				// The selections are read into locals before the dialog is dismissed and the
				// summary starts.
				modal.Dismiss();

				ShowSummary(content, subject, season, mode);
			}, StringTable.GetString11(), StringTable.GetString11());

			_ = modal.ShowDialog(owner);
		}

		private async void ShowSummary(string content, string subject, string season, int mode) {
			ResultAggregator aggregator = new ResultAggregator(subject, season, (from table in tablesByContent[content] where table.Subject.Equals(subject) && table.Season.Equals(season) select table.Code).ToList()); // Create a new summary from this data.

			string progressItem = StatusPanel.GetInstance().AddItem(StringTable.GetSummaryTitle(), TestCentre.Properties.Resources.analyze, ItemAlignment.Center, null); // Show a progress message
			// BuildSummary runs on a thread-pool thread so the window stays responsive, and the
			// code after the await resumes on the UI thread, where the status panel and the new
			// window are used.
			string html = await Task.Run(() => aggregator.BuildSummary(mode));
			StatusPanel.GetInstance().RemoveItem(progressItem); // Hide the progress message

			if (string.IsNullOrEmpty(html)) { ControlFactory.ShowMessageDialog(StringTable.GetNoResultsText(), StringTable.GetSummaryTitle(), StringTable.GetString11()); } // Nothing returned
			else {
				ModalForm summary = ControlFactory.CreateModal(ModalSize.LARGE, ModalSize.LARGE);
				summary.Title = StringTable.GetSummaryTitlePrefix() + content + StringTable.GetTitleSeparator() + subject + StringTable.GetTitleSeparator() + season; // Set title

				WebBrowser browser = ControlFactory.CreateBrowser(0, 0, 100, 50); browser.ScrollBarsEnabled = true;
				summary.AddControlSized(browser, 1, 1, false, StringTable.GetString11());
				browser.DocumentText = html;

				summary.AddCancelButton(StringTable.GetString217());
				summary.PrependButton(StringTable.GetString7(), null, delegate { browser.ShowPrintDialog(); }, StringTable.GetString11(), StringTable.GetString11());

				summary.ShowDialog(owner);
			}
		}
	}
}
