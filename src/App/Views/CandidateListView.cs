/*
 * Supplies one card per course group to a paged list view. ItemCount and GetItem are the
 * PageSource overrides, and SetCandidates replaces the data and calls NotifyChanged. Each card
 * shows the candidate found by the group's registration number, a photo or default image, an
 * active or upcoming tag, and info rows. Its drop-down button records the clicked group in
 * mSelectedLicense and opens a shared context menu, whose four handlers act on that group through
 * the form that owns mPanel.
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
using NiceViews;
using Support;
using Svg.Elements;
using TestCentre;
using ControlFactory = Charting.ControlFactory;
using CandidateRepository = App.Services.CandidateRepository;
using Properties = TestCentre.Properties;

namespace App.Views
{
    internal class CandidateListView : PageSource
    {
        private const int PANEL_WIDTH = 500;
        private const int PANEL_HEIGHT = 260;
        private const int OUTER_PADDING = 24;
        private const int HEADER_HEIGHT = 50;
        private const int BLANK_IMAGE_PADDING = 8;
        private const int BLANK_IMAGE_SIZE = 80;
        /// <summary>
        /// Every card shares this one menu, so the handlers learn which card was clicked only
        /// through mSelectedLicense.
        /// </summary>
        private ContextMenuBuilder mMenu;
        private CourseGroup mSelectedLicense;
        private List<CourseGroup> mLicenseData = new List<CourseGroup>();
        private Panel mPanel;
        private ToolTip mToolTip;
        public CandidateListView()
        {
            mMenu = new ContextMenuBuilder();
            mToolTip = new ToolTip();

            mMenu.AddItem(StringTable.GetString117(), Properties.Resources.edit, _EditCandidate, Keys.None);
            mMenu.AddItem(StringTable.DeregisterLabel(), Properties.Resources.delete, _ExportCandidate, Keys.None);
            mMenu.AddItem(StringTable.LicenseTitle(), Properties.Resources.license, _ConfirmExport, Keys.None);
            mMenu.AddItem(StringTable.ProgressLabel(), Properties.Resources.progress, _ViewStatistics, Keys.None);
        }

        public override int ItemCount()
        {
            return mLicenseData.Count();
        }

        public override Control GetItem(int PanelIndex)
        {
            #region Generate Data
            CourseGroup data = mLicenseData[PanelIndex];
            // The candidate is looked up directly by the group's Regno, with no fallback when it
            // is absent.
            CandidateTable candidate = CandidateRepository.CandidatesByRegno[data.Regno];

            Panel panel = new Panel()
            {
                Width = PANEL_WIDTH,
                Height = PANEL_HEIGHT,
                BackColor = ThemeColors.PanelBackground
            };
            // The tag numbers cards from one, so index 0 shows as 1 after the header text.
            RoundedLabel title = ControlFactory.CreateTag(StringTable.GroupHeader() + (PanelIndex + 1).ToString(), null, null);
            title.Left = BLANK_IMAGE_PADDING;
            title.Top = BLANK_IMAGE_PADDING;
            panel.Controls.Add(title);

            Image image = Properties.Resources.user;
            String candidatePhoto = ServiceLocator.GetSyncService().GetPhotoPath(candidate);
            // The default user image stays unless the sync service's photo path points to an
            // existing file.
            if (System.IO.File.Exists(candidatePhoto))
            {
                image = CustomGraphics.ImageFromFile(candidatePhoto);
            }
            PictureBox picture = new PictureBox()
            {
                Width = BLANK_IMAGE_SIZE,
                Height = BLANK_IMAGE_SIZE,
                Left = BLANK_IMAGE_PADDING,
                Top = BLANK_IMAGE_PADDING + title.Bottom,
                SizeMode = PictureBoxSizeMode.Zoom,
                Image = image
            };
            panel.Controls.Add(picture);

            int statu_panel_left = picture.Right;
            // A card is tagged active only when every lecture passes both checks in
            // CountLicensedLectures. An empty group also qualifies.
            bool hasActiveContent = data.IsFullyLicensed();
            String panel_message = hasActiveContent ? StringTable.ActiveLabel() : StringTable.UpcomingLabel();
            Color panel_color = hasActiveContent ? ThemeColors.PanelHighlight : ThemeColors.GridLine;

            RoundedLabel activeLabel = ControlFactory.CreateTag(panel_message, panel_color, null);
            activeLabel.Left = statu_panel_left + BLANK_IMAGE_PADDING;
            activeLabel.Top = BLANK_IMAGE_PADDING;
            panel.Controls.Add(activeLabel);

            RoundButton dropDown = ControlFactory.CreateRoundButton(StringTable.GetString11(), 40, 32, 0, BLANK_IMAGE_PADDING, ThemeColors.AddColor, Properties.Resources.arrow_down1);
            dropDown.ImageAlign = ContentAlignment.MiddleCenter;
            dropDown.Top = BLANK_IMAGE_PADDING;
            // Right-aligns the button inside the panel width, keeping the same padding as the left
            // edge.
            dropDown.Left = panel.Width - dropDown.Width - BLANK_IMAGE_PADDING;
            panel.Controls.Add(dropDown);

            FlowLayoutPanel flp = new FlowLayoutPanel()
            {
                FlowDirection = FlowDirection.TopDown,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Left = statu_panel_left + BLANK_IMAGE_PADDING,
                Top = Math.Max(dropDown.Bottom, activeLabel.Bottom) + 4
            };
            panel.Controls.Add(flp);

            flp.Controls.Add(CreateInfoRow(StringTable.GetString336(), candidate.Name));
            flp.Controls.Add(CreateInfoRow(StringTable.RegnoLabel(), candidate.Regno));
            flp.Controls.Add(CreateInfoRow(StringTable.ClassNameLabel(), candidate.ClassName));
            flp.Controls.Add(CreateInfoRow(StringTable.ContentTitle(), data.ContentCode));
            flp.Controls.Add(CreateInfoRow(StringTable.SubjectTitle(), string.Join(StringTable.GetString272(), data.GetSubjects())));
            // Progress reads as licensed count, separator, total; for example, 3 licensed out of 5
            // lectures gives 3, the separator, then 5.
            flp.Controls.Add(CreateInfoRow(StringTable.ProgressCountLabel(), data.CountLicensedLectures().ToString() + StringTable.GetString17() + data.Lectures.Count.ToString()));
            #endregion
            // Only the most recently built card is kept. The menu handlers use it just to find the
            // owning form.
            mPanel = panel;
            dropDown.Click += (sender, e) =>
            {
                // The closure captures this card's group, so the shared menu acts on the card that
                // was clicked.
                mSelectedLicense = data;

                // An x offset of button width minus menu width lines up the menu's right edge with
                // the button's right edge, just below the button.
                mMenu.ShowAt(dropDown, new Point(dropDown.Width - mMenu.ContextMenu().Width, dropDown.Height));
            };

            return panel;
        }

        private Control CreateInfoRow(String Topic, String Content, Boolean Bold = false)
        {
            Padding padding = new Padding(4);
            Label label = ControlFactory.CreateCaptionLabel(Topic + StringTable.GetString83() + Content, 0, 0, 0, 0,
                    Bold ? AppFonts.BaseBoldFont : AppFonts.BaseFont);
            label.Margin = padding;
            label.AutoSize = true;
            // Row width is capped at 500 minus 80 minus 8 minus 16, which is 396, and height at
            // 40. Longer text is ellipsized instead of spilling past the card.
            label.MaximumSize = new Size(PANEL_WIDTH - BLANK_IMAGE_SIZE - (padding.Left * 2) - (BLANK_IMAGE_PADDING * 2), 40);
            label.AutoEllipsis = true;
            return label;
        }
        public List<CourseGroup> GetCandidates() { return mLicenseData; }
        public void SetCandidates(List<CourseGroup> inValue)
        {
            mToolTip.RemoveAll();
            // When a different list is passed, the old list is emptied before it is replaced.
            // Passing the same list back keeps its contents. Tooltips are cleared in both cases.
            if (!ReferenceEquals(mLicenseData, inValue))
            {
                mLicenseData.Clear();
            }
            mLicenseData = inValue;
            NotifyChanged();
        }

        private void _EditCandidate()
        {
            // Each handler does nothing until a drop-down click has selected a group.
            if (mSelectedLicense == null) { return; }
            LectureActions actions = new LectureActions(mPanel.FindForm(), null);
            actions.ShowCandidateEditor(mSelectedLicense);

        }
        private void _ExportCandidate()
        {
            if (mSelectedLicense == null) { return; }
            LectureActions actions = new LectureActions(mPanel.FindForm(), null);
            actions.ExportCandidate(mSelectedLicense);

        }

        private void _ConfirmExport()
        {
            if (mSelectedLicense == null) { return; }
            LectureActions actions = new LectureActions(mPanel.FindForm(), null);
            actions.ConfirmExport(mSelectedLicense);
        }
        private void _ViewStatistics()
        {
            if (mSelectedLicense == null) { return; }
            ContentStatsForm dialog = new ContentStatsForm(mSelectedLicense);
            dialog.BuildForm();
        }
    }
}
