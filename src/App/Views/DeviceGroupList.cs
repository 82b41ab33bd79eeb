/*
 * Builds one fixed-width card per entry of a ContentStore for a paged list, showing the entry's
 * key as a header, then its subject's name, author and question counts, then Details and Export
 * buttons. ItemCount and GetItem both read store.Entries(), and GetItem maps a position to a key
 * through the key order, so both must see the same collection. Details opens a modal that lists
 * each question set's codes and shows the files of the chosen code. Export zips the entry's
 * content folder through BackgroundRunner. The header's delete label asks for confirmation,
 * removes the entry through BackgroundRunner, then calls NotifyChanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using TestCentre;

using NiceViews;
using Support;
using Alerts;
using Charting;
using App.Services;
using Svg.Elements;
using ControlFactory = Charting.ControlFactory;

namespace App.Views {
	class DeviceGroupList : PageSource {

		const int CardWidth = 400;
		const int RowHeight = 32;
		const int DeleteWidth = 50;
		const int ButtonSpacing = 4;

		ContentStore store;

		public DeviceGroupList(ContentStore a) {
			this.store = a;
		}

		public override int ItemCount() {
			return store.Entries().Count;
		}
		
		public override Control GetItem(int a) {
			// The position is turned into a key by walking Keys with ElementAt. From here on the
			// key, not the index, is what the lookups and button handlers use.
			string groupName = store.Entries().Keys.ElementAt(a);
			Subject subject = store.Entries()[groupName];

			// MinimumSize and MaximumSize both pin the width to CardWidth, while their zero
			// heights leave height unlimited, so GrowAndShrink only changes the card's height as
			// rows are added.
			FlowLayoutPanel card = new FlowLayoutPanel {
				Width = CardWidth,
				MinimumSize = new Size(CardWidth, 0),
				MaximumSize = new Size(CardWidth, 0),
				FlowDirection = FlowDirection.TopDown,
				AutoSize = true,
				AutoSizeMode = AutoSizeMode.GrowAndShrink,
				BackColor = ThemeColors.PanelBackground,
				Controls = {
					CreateHeader(groupName),
					CreateInfoRow(TestCentre.Properties.Resources.content_title, StringTable.TitlePrefix() + subject.Name),
					CreateInfoRow(TestCentre.Properties.Resources.document_author, StringTable.AuthorPrefix() + subject.CompanyName)
				}
			};

			// The total is read from the subject as-is, not summed from the objective and theory
			// counts.
			int objectiveCount = subject.ObjectiveQuestionCount, theoryCount = subject.TheoryQuestionCount, totalCount = subject.QuestionCount;
			
			card.Controls.Add(CreateInfoRow(TestCentre.Properties.Resources.question_count, StringTable.ObjectiveCountPrefix() + objectiveCount));
			card.Controls.Add(CreateInfoRow(TestCentre.Properties.Resources.question_count, StringTable.TheoryCountPrefix() + theoryCount));
			card.Controls.Add(CreateInfoRow(TestCentre.Properties.Resources.count, StringTable.TotalCountPrefix() + totalCount));

			FlowLayoutPanel buttons = new FlowLayoutPanel {
				FlowDirection = FlowDirection.LeftToRight,
				AutoSize = true,
				AutoSizeMode = AutoSizeMode.GrowAndShrink,
				Margin = new Padding(4)
			};
			
			card.Controls.Add(buttons);
			
			RoundButton detailsButton = ControlFactory.CreateRoundButton(StringTable.DetailsButtonText(), 120, 32, 0, 0, Color.Beige, null);
			detailsButton.TextAlign = ContentAlignment.MiddleCenter;
			detailsButton.Margin = new Padding(4, 0, 0, 4);
			
			buttons.Controls.Add(detailsButton);
			// The handler captures the key, so the details are looked up in the store when
			// clicked, not when the card was built.
			detailsButton.Click += (object sender, EventArgs e) => ShowDetails(groupName);
			
			RoundButton exportButton = ControlFactory.CreateRoundButton(StringTable.ExportButtonText(), 100, 32, 0, 0, Color.Beige, null);
			exportButton.TextAlign = ContentAlignment.MiddleCenter;
			exportButton.Margin = new Padding(4, 0, 0, 4);
			
			buttons.Controls.Add(exportButton);
			exportButton.Click += (object sender, EventArgs e) => ExportGroup(groupName);

			return card;
		}

		void ShowDetails(string a) {
			Subject subject = store.Entries()[a];
			
			ModalForm modal = ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.MEDIUM);
			// A set is only listed when the subject reports having one; with neither, the modal
			// holds just the title and the cancel button.
			if (subject.HasObjective())
				AddQuestionSetRows(modal, StringTable.ObjectiveSetCaption(), subject.ObjectiveSet);

			if (subject.HasTheory())
				AddQuestionSetRows(modal, StringTable.TheorySetCaption(), subject.TheorySet);
			
			modal.Title = a + StringTable.DetailsTitleSuffix();

			modal.AddCancelButton(StringTable.GetString217());
			modal.AnimateOnShow = true;
			modal.AnimateOnClose = true;
			
			modal.ShowDialog();
		}
		
		void ExportGroup(string a) {
			// The content path is resolved before the save dialog opens; cancelling the dialog
			// leaves everything untouched.
			string sourceDirectory = store.GetContentPath(a);

			SaveFileDialog dialog = new SaveFileDialog();
			dialog.FileName = a;
			
			if (dialog.ShowDialog().Equals(DialogResult.OK)) {
				// The zip extension is appended to whatever name was chosen, so choosing "Math" in
				// a folder writes "Math" plus the extension there.
				string zipPath = dialog.FileName + StringTable.ZipExtension();

				// AddItem returns a handle string that the completion delegate later passes to
				// RemoveItem to clear this notice.
				string notice = StatusPanel.GetInstance().AddItem(
					StringTable.ExportingPrefix() + a + StringTable.EllipsisSuffix(),
					TestCentre.Properties.Resources.export, Lib.ItemAlignment.Center, null);

				BackgroundRunner.RunInBackground(
					() => ZipFile.CreateFromDirectory(sourceDirectory, zipPath),
					() => {
						StatusPanel.GetInstance().RemoveItem(notice);
						Notifier.ShowNotification(StringTable.ExportedTitlePrefix() + a, a + StringTable.ExportedMessageSuffix(), null);
						// The folder path is wrapped in quotes so a path containing spaces reaches
						// the command as one argument.
						Process.Start(StringTable.ExplorerCommand(), "\"" + Path.GetDirectoryName(zipPath) + "\"");
					});
			}
		}
		
		void AddQuestionSetRows(ModalForm a, string e, Subject2 questionSet) {

			List<string> codes = questionSet.QuestionCodes.ToList();
			
			DropDownField field = a.AddComboField(e, codes);
			
			a.AddLabel(StringTable.FilesCaption(), false, ContentAlignment.TopLeft, 0);
			System.Windows.Forms.Label filesLabel = a.AddLabel(StringTable.GetString11(), true, ContentAlignment.TopLeft, 0);
			
			// The handler is attached before SelectedIndex is set below, so that assignment fires
			// it and fills the files label for the first code.
			field.AsComboBox().SelectedIndexChanged += (object sender, EventArgs args) => {
				// An empty combo text is skipped so no lookup is made without a code.
				if (string.IsNullOrEmpty(field.AsComboBox().Text))
					return;

				QuestionSet question = questionSet.FindQuestion(field.AsComboBox().Text);
				filesLabel.Text = string.Join(StringTable.GetString79(), question.FileIds);
			};
			// Setting index 0 requires the set to hold at least one code.
			field.AsComboBox().SelectedIndex = 0;
		}
		
		Panel CreateHeader(string e) {
			int width = CardWidth;

			Panel header = new Panel {
				Height = RowHeight,
				Width = width,
				BackColor = ThemeColors.BaseAccent,
				Margin = new Padding(0)
			};

			int inset = 8;
			
			Label titleLabel = ControlFactory.CreateCaptionLabel(e, 0, inset, 0, 0, AppFonts.BaseBoldFont);
			titleLabel.Height = RowHeight;
			// 400 - 50 - 8 = 342, so the title's width leaves room for the inset and for the
			// delete cell, which occupies 350 to 400.
			titleLabel.Width = width - DeleteWidth - inset;
			titleLabel.TextAlign = ContentAlignment.MiddleLeft;
			titleLabel.ForeColor = Color.White;
			
			Label deleteLabel = ControlFactory.CreateCaptionLabel(StringTable.GetString232(), 0, 0, 0, 0, AppFonts.BaseBoldFont);
			deleteLabel.Width = DeleteWidth;
			deleteLabel.Height = RowHeight;
			deleteLabel.Left = width - DeleteWidth;
			deleteLabel.ForeColor = Color.White;
			deleteLabel.TextAlign = ContentAlignment.MiddleCenter;
			deleteLabel.Cursor = Cursors.Hand;

			header.Controls.Add(titleLabel);
			header.Controls.Add(deleteLabel);
			
			deleteLabel.MouseEnter += (object a, EventArgs b) => {
				deleteLabel.BackColor = ThemeColors.EditColor;
			};

			deleteLabel.MouseLeave += (object a, EventArgs b) => {
				deleteLabel.BackColor = Color.Transparent;
			};

			// The label itself is passed so ConfirmDelete can disable it and find its owning form.
			deleteLabel.Click += (object a, EventArgs b) => ConfirmDelete(deleteLabel, e);
			
			return header;
		}

		void ConfirmDelete(Control a, string e) {
			ModalForm dialog = ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.MEDIUM);
			dialog.AddLabel(StringTable.DeleteConfirmText(), false, ContentAlignment.MiddleCenter);
			dialog.AddCancelButton(StringTable.GetString138());
			dialog.PrependButton(StringTable.DeleteButtonText(), null, (object sender, EventArgs args) => {
				dialog.Dismiss();
				// Disabling the label after dismissal keeps a second click from starting another
				// removal while this one runs.
				a.Enabled = false;

				string notice = StatusPanel.GetInstance().AddItem(
					StringTable.DeletingPrefix() + e + StringTable.EllipsisSuffix(),
					TestCentre.Properties.Resources.content, Lib.ItemAlignment.Center, null);

				BackgroundRunner.RunInBackground(
					() => {
						store.RemoveContent(e);
					},
					() => {
						// NotifyChanged comes after RemoveContent so the list is rebuilt from the
						// store without the removed entry.
						NotifyChanged();
						StatusPanel.GetInstance().RemoveItem(notice);
					});
			});

			dialog.Title = StringTable.DeleteTitlePrefix() + e + StringTable.EllipsisSuffix();
			
			dialog.AnimateOnShow = true;
			dialog.AnimateOnClose = true;
			
			dialog.ShowDialog(a.FindForm());
		}

		Panel CreateInfoRow(Image a, string e) {
			// Rows are 8 narrower than the card: 392 wide.
			int width = CardWidth - 8;
			
			Panel row = new Panel {
				Height = RowHeight,
				Width = width,
				Margin = new Padding(6)
			};
			
			PictureBox icon = new PictureBox {
				Image = CustomGraphics.Tint(a, Color.Black),
				SizeMode = PictureBoxSizeMode.Zoom,
				Width = RowHeight,
				Height = RowHeight
			};

			int gap = 6;
			
			// The text starts after the 32-pixel icon plus a 6-pixel gap, at 38, and is 392 - 38 =
			// 354 wide, so it ends at the row's edge.
			Label text = new Label {
				Left = RowHeight + gap,
				Width = width - RowHeight - gap,
				Height = RowHeight,
				TextAlign = ContentAlignment.MiddleLeft,
				Text = e,
				ForeColor = Color.Black,
				Font = AppFonts.BaseFont
			};
			
			row.Controls.Add(icon);
			row.Controls.Add(text);
			return row;
		}
	}
}
