/*
 * Supplies one card control per test for a paged view: ItemCount and GetItem read the list set
 * through SetTests. Each card shows the candidate's photo, a status tag, an optional accreditation
 * tag and a column of label/value fields. All cards share one context menu. A card's menu button
 * stores its test in currentTest, enables items through the rules in menuConditions and shows the
 * menu. The chosen On* handler then acts on currentTest, mostly by handing it to a
 * TestScheduleEditor, or by opening a viewer for the images ImageStore holds for that test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TestCentre;
using Support;
using Alerts;
using Charting;
using App.Services;
using Svg.Elements;
using ControlFactory = Charting.ControlFactory;
using CandidateRepository = App.Services.CandidateRepository;

namespace App.Views
{
	class TestCardList : PageSource
	{

		/// <summary>
		/// Pixel sizes for the card layout; Spacing plus PhotoSize (8 + 80 = 88) fixes where the
		/// text column starts, and CardWidth bounds the centring of the accreditation tag.
		/// </summary>
		const int CardWidth = 500, CardHeight = 360, IconSize = 24, RowHeight = 50, Spacing = 8, PhotoSize = 80;

		ContextMenuBuilder menu;
		/// <summary>
		/// Test whose card's menu button was clicked last; every Can* rule and On* handler reads
		/// it.
		/// </summary>
		TestTable currentTest;
		/// <summary>
		/// Last card built by GetItem; the handlers use it only to find the owning form through
		/// FindForm.
		/// </summary>
		Panel cardPanel;
		ToolTip toolTip;
		List<TestTable> tests = new();
		/// <summary>
		/// Maps a menu item's text to its enable rule; items added with other texts, such as those
		/// for OnDelete, OnSendSms, OnSubmitOfflineResults and OnShowCapturedImages, are never
		/// disabled by the click handler.
		/// </summary>
		Dictionary<string, Func<bool>> menuConditions = new();

		public TestCardList()
		{
			menu = new ContextMenuBuilder();

			menuConditions = new Dictionary<string, Func<bool>>
			{
				[StringTable.GetString117()] = CanEditTest,
				[StringTable.qwi()] = CanChangeSchedule,
				[StringTable.pxp()] = CanChangeDuration,
				[StringTable.pzp()] = CanChangeAccreditation,
				[StringTable.phw()] = CanConfirmLicensing,
				[StringTable.pyp()] = CanConfirmOnlineResults
			};

			toolTip = new();

			// Items are matched to menuConditions by their display text, so each item's text here
			// must equal its key above.
			menu.AddItem(StringTable.GetString117(), TestCentre.Properties.Resources.edit, OnEditTests, Keys.None);

			menu.AddItem(StringTable.qwi(), TestCentre.Properties.Resources.edit, OnChangeSchedule, Keys.None);

			menu.AddItem(StringTable.pxp(), TestCentre.Properties.Resources.time, OnChangeDuration, Keys.None);

			menu.AddItem(StringTable.pob(), TestCentre.Properties.Resources.delete, OnDelete, Keys.None);

			menu.AddItem(StringTable.phw(), TestCentre.Properties.Resources.license, OnConfirmLicensing, Keys.None);

			menu.AddItem(StringTable.pzp(), TestCentre.Properties.Resources.approval, OnChangeAccreditation, Keys.None);

			menu.AddItem(StringTable.oxv(), TestCentre.Properties.Resources.sms, OnSendSms, Keys.None);

			menu.AddItem(StringTable.qag(), TestCentre.Properties.Resources.internet, OnSubmitOfflineResults, Keys.None);

			menu.AddItem(StringTable.pyp(), TestCentre.Properties.Resources.local_network, OnConfirmOnlineResults, Keys.None);

			menu.AddItem(StringTable.qxe(), TestCentre.Properties.Resources.webcam, OnShowCapturedImages, Keys.None);

		}

		public override int ItemCount()
		{
			return tests.Count();
		}

		public override Control GetItem(int idx)
		{
			TestTable test = tests[idx];
			CandidateTable candidate = CandidateRepository.CandidatesByRegno[test.Regno];

			Panel panel = new() { Width = CardWidth, Height = CardHeight, BackColor = ThemeColors.PanelBackground };

			RoundedLabel indexLabel = ControlFactory.CreateTag($"{StringTable.nwd()}{idx + 1}");
			indexLabel.Left = Spacing; indexLabel.Top = Spacing;
			panel.Controls.Add(indexLabel);

			// Falls back to the bundled user image when the sync service's photo path has no file.
			Image photo = TestCentre.Properties.Resources.user;
			string photoPath = ServiceLocator.GetSyncService().GetPhotoPath(candidate);

			if(System.IO.File.Exists(photoPath))
			{
				photo = CustomGraphics.ImageFromFile(photoPath);
			}

			PictureBox photoBox = new() { Width = PhotoSize, Height = PhotoSize, Left = Spacing, Top = Spacing + indexLabel.Bottom, SizeMode = PictureBoxSizeMode.Zoom, Image = photo };
			panel.Controls.Add(photoBox);

			int contentLeft = photoBox.Right;
			// Unlicensed tests show a fixed table string instead of Status; a posted-online test
			// gets a suffix in either case, while the colour depends only on licensing.
			string status = test.IsLicensed() ? test.Status : StringTable.qpd();

			if(test.IsPostedOnline())
			{
				status += StringTable.qyi();
			}

			Color statusColor = test.IsLicensed() ? ThemeColors.PanelHighlight : ThemeColors.GridLine;
			RoundedLabel statusLabel = ControlFactory.CreateTag(status, statusColor);
			statusLabel.Left = contentLeft + Spacing;
			statusLabel.Top = Spacing;
			panel.Controls.Add(statusLabel);

			if(test.HasAccreditation())
			{
				RoundedLabel accreditationLabel = ControlFactory.CreateTag(test.IsAccredited() ? StringTable.qpa() : StringTable.qyj(), test.IsAccredited() ? ThemeColors.PanelHighlight : ThemeColors.GridLine);
				// Centres the tag in the space right of the photo: with contentLeft 88 and a tag
				// 100 wide, Left = 88 + (412 - 100) / 2 = 244.
				accreditationLabel.Left = contentLeft + ((CardWidth - contentLeft) - accreditationLabel.Width) / 2;
				accreditationLabel.Top = Spacing;
				panel.Controls.Add(accreditationLabel);
			}

			NiceViews.RoundButton moreButton = ControlFactory.CreateRoundButton(StringTable.GetString11(), 40, 32, 0, Spacing, ThemeColors.AddColor, TestCentre.Properties.Resources.arrow_down1);
			moreButton.ImageAlign = ContentAlignment.MiddleCenter;
			moreButton.Top = Spacing;
			moreButton.Left = panel.Width - moreButton.Width - Spacing;
			panel.Controls.Add(moreButton);

			// The fields start 4 px below whichever is lower, the menu button or the status tag,
			// so neither overlaps the first row.
			FlowLayoutPanel fields = new()
			{
				FlowDirection = FlowDirection.TopDown,
				AutoSize = true,
				AutoSizeMode = AutoSizeMode.GrowAndShrink,
				Left = contentLeft + Spacing,
				Top = Math.Max(moreButton.Bottom, statusLabel.Bottom) + 4
			};
			panel.Controls.Add(fields);

			fields.Controls.Add(CreateField(StringTable.GetString336(), candidate.Name));
			fields.Controls.Add(CreateField(StringTable.pmc(), candidate.Regno));

			fields.Controls.Add(CreateField(StringTable.pmd(), test.BatchNo));
			fields.Controls.Add(CreateField(StringTable.pat(), test.ContentCode));

			fields.Controls.Add(CreateField(StringTable.pfs(), test.Subjects));
			fields.Controls.Add(CreateField(StringTable.qkr(), test.Seasons));

			fields.Controls.Add(CreateField(StringTable.pmg(), test.QuestionNumbers));
			fields.Controls.Add(CreateField(StringTable.pxp(), TimeConverter.ToCountDownHMS(test.Duration)));

			// A missing start or deadline shows the current time; DateTime.Now is already local,
			// so ToLocalTime leaves that fallback unchanged.
			DateTime start = test.HasStartDate() ? TimeConverter.GetDateTime(test.StartDate) : DateTime.Now;
			DateTime deadline = test.HasDeadline() ? TimeConverter.GetDateTime(test.Deadline) : DateTime.Now;
			fields.Controls.Add(CreateField(StringTable.pxq(), $"{start.ToLocalTime().ToString(StringTable.omw())}{StringTable.qyk()}{deadline.ToLocalTime().ToString(StringTable.omw())}"));
			fields.Controls.Add(CreateField(StringTable.pzp(), test.Accreditation));

			cardPanel = panel;

			moreButton.Click += (sender, e) =>
			{
				// currentTest must be set before the rules run, because each of them dereferences
				// it without a null check.
				currentTest = test;

				// Items with a rule are enabled or disabled for this test on every click; the
				// other items keep their state.
				foreach(ToolStripItem item in menu.ContextMenu().Items)
				{
					if(menuConditions.ContainsKey(item.Text))
					{
						item.Enabled = menuConditions[item.Text]();
					}
				}

				// An x offset of the button width minus the menu width lines the menu's right edge
				// up with the button's, just below it.
				menu.ShowAt(moreButton, new Point(moreButton.Width - menu.ContextMenu().Width, moreButton.Height));
			};

			return panel;
		}

		/// <summary>
		/// Renders one label/value pair as a single auto-sized label; title switches it to the bold
		/// font.
		/// </summary>
		Control CreateField(string label, string value, bool title = false)
		{
			Padding margin = new(4);

			Label fieldLabel = ControlFactory.CreateCaptionLabel($"{label}{StringTable.GetString83()}{value}", 0, 0, 0, 0, title ? AppFonts.BaseBoldFont : AppFonts.BaseFont);
			fieldLabel.Margin = margin;
			fieldLabel.AutoSize = true;
			// 420 minus 2 × 4 margin minus 2 × 8 spacing gives a 396 px width cap with a 40 px
			// height; longer text is cut with an ellipsis.
			fieldLabel.MaximumSize = new Size(420 - 2 * margin.Left - 2 * Spacing, 40);
			fieldLabel.AutoEllipsis = true;

			return fieldLabel;
		}

		/// <summary>
		/// Appends a black-tinted icon and a clickable label to layout; a click copies the label's
		/// current text to the clipboard and shows a notification with that text.
		/// </summary>
		void AddCopyableItem(FlowLayoutPanel layout, Image image, string text, Padding margin)
		{

			PictureBox icon = new()
			{
				Image = CustomGraphics.Tint(image, Color.Black),
				SizeMode = PictureBoxSizeMode.Zoom,
				Width = IconSize,
				Height = IconSize,
				Margin = new Padding(0, 0, 2, 0)
			};

			layout.Controls.Add(icon);

			Label textLabel = new()
			{
				Height = IconSize,
				AutoSize = true,
				Text = text,
				ForeColor = ThemeColors.DefaultText,
				Font = AppFonts.BaseFont,
				MinimumSize = new Size(0, IconSize),
				TextAlign = ContentAlignment.MiddleLeft,
				Cursor = Cursors.Hand,
				Margin = margin
			};

			// Tooltips set here are cleared by SetTests through toolTip.RemoveAll.
			toolTip.SetToolTip(textLabel, StringTable.qsc());

			textLabel.Click += (sender, e) =>
			{
				Common.CopyToClipboard(textLabel.Text);
				Notifier.ShowNotification(StringTable.ret(), textLabel.Text, null);
			};

			layout.Controls.Add(textLabel);
		}

		/// <summary>
		/// Keeps the given list by reference. When it is a different list, the old one is cleared
		/// first, and because GetTests returns that same live list, a list obtained from it earlier
		/// ends up empty. Passing the current list again skips the clear, which would otherwise
		/// empty the incoming list.
		/// </summary>
		public void SetTests(List<TestTable> array)
		{
			toolTip.RemoveAll();
			if(!ReferenceEquals(tests, array))
			{
				tests.Clear();
			}
			tests = array;
			NotifyChanged();
		}

		public List<TestTable> GetTests()
		{
			// Returns the live list, not a copy.
			return tests;
		}

		/// <summary>
		/// The Can* rules set the menu's enabled state; some matching On* handlers check the same
		/// rule again before acting.
		/// </summary>
		bool CanEditTest()
		{
			return currentTest.CanEdit();
		}

		bool CanChangeSchedule()
		{
			return currentTest.IsPending();
		}

		bool CanChangeDuration()
		{
			return currentTest.IsPending();
		}

		bool CanChangeAccreditation()
		{
			return currentTest.CanEdit();
		}

		bool CanConfirmLicensing()
		{
			return !currentTest.IsLicensed();
		}

		bool CanConfirmOnlineResults()
		{
			return currentTest.IsPostedOnline() && currentTest.IsPending();
		}

		/// <summary>
		/// Each On* handler copies currentTest, returns quietly while no card's menu has been
		/// opened, and passes a one-element list to a new TestScheduleEditor owned by the form that
		/// holds cardPanel.
		/// </summary>
		void OnEditTests()
		{
			TestTable t = currentTest;

			if(t == null)
			{
				return;
			}

			// Checks the rule again and shows a message dialog instead of opening the editor when
			// editing is not allowed.
			if(!t.CanEdit())
			{
				ControlFactory.ShowMessageDialog(StringTable.qyl(), StringTable.pzh(), StringTable.GetString11(), null, null);
				return;
			}

			new TestScheduleEditor(cardPanel.FindForm(), null).EditTests(new List<TestTable> { t }, 0, StringTable.GetString11());
		}

		void OnChangeSchedule()
		{
			TestTable t = currentTest;

			if(t == null)
			{
				return;
			}

			if(!t.IsPending())
			{
				ControlFactory.ShowMessageDialog(StringTable.qym(), StringTable.pzh(), StringTable.GetString11(), null, null);
				return;
			}

			new TestScheduleEditor(cardPanel.FindForm(), null).ChangeSchedule(new List<TestTable> { t });
		}

		void OnChangeDuration()
		{
			TestTable t = currentTest;

			if(t == null)
			{
				return;
			}

			// Uses the same pending check and message text as OnChangeSchedule.
			if(!t.IsPending())
			{
				ControlFactory.ShowMessageDialog(StringTable.qym(), StringTable.pzh(), StringTable.GetString11(), null, null);
				return;
			}

			new TestScheduleEditor(cardPanel.FindForm(), null).ChangeDuration(new List<TestTable> { t });
		}

		void OnDelete()
		{
			TestTable t = currentTest;

			if(t == null)
			{
				return;
			}

			// Deleting has no entry in menuConditions, and this handler applies no check of its
			// own.
			new TestScheduleEditor(cardPanel.FindForm(), null).ConfirmDelete(new List<TestTable> { t });
		}

		void OnConfirmLicensing()
		{
			TestTable t = currentTest;

			if(t == null)
			{
				return;
			}

			new TestScheduleEditor(cardPanel.FindForm(), null).ConfirmLicensing(new List<TestTable> { t });
		}

		void OnChangeAccreditation()
		{
			TestTable t = currentTest;

			if(t == null)
			{
				return;
			}

			if(!t.CanEdit())
			{
				// Same CanEdit check as OnEditTests, with a different second dialog text.
				ControlFactory.ShowMessageDialog(StringTable.qyl(), StringTable.qyn(), StringTable.GetString11(), null, null);
				return;
			}

			new TestScheduleEditor(cardPanel.FindForm(), null).ChangeAccreditation(new List<TestTable> { t });
		}

		void OnSendSms()
		{
			TestTable t = currentTest;

			if(t == null)
			{
				return;
			}

			new TestScheduleEditor(cardPanel.FindForm(), null).SendSms(new List<TestTable> { t });
		}

		void OnSubmitOfflineResults()
		{
			TestTable t = currentTest;

			if(t == null)
			{
				return;
			}

			new TestScheduleEditor(cardPanel.FindForm(), null).SubmitOfflineResults(new List<TestTable> { t });
		}

		void OnConfirmOnlineResults()
		{
			TestTable t = currentTest;

			if(t == null)
			{
				return;
			}

			new TestScheduleEditor(cardPanel.FindForm(), null).ConfirmOnlineResults(new List<TestTable> { t });
		}

		void OnShowCapturedImages()
		{
			TestTable t = currentTest;

			if(t == null)
			{
				return;
			}

			// Lists files in the candidate's image folder whose names start with the test's Code,
			// the prefix SaveDatedImage puts first when it is given that code.
			List<string> files = ImageStore.ListFiles(t.Regno, t.Code);

			// With no matching images a message dialog is shown and no viewer opens.
			if(files.Count == 0)
			{
				ControlFactory.ShowMessageDialog(StringTable.qxh(), StringTable.qxe(), StringTable.GetString11(), null, null);
				return;
			}

			CandidateTable candidate = CandidateRepository.CandidatesByRegno[t.Regno];
			ImageSlideshowForm viewer = new(files, candidate.Name);
			viewer.ShowViewer(cardPanel.FindForm());
		}
	}
}
