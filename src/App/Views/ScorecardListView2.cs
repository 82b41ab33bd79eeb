/*
 * Each scorecard is shown as a fixed-size card with the candidate's photo, a status tag, detail
 * lines and a drop-down button that opens one shared context menu. The menu is built once in the
 * constructor. Clicking a card's button stores that card's scorecard in selectedST, refreshes each
 * menu item's enabled state from menuEnabledCheckerList, then shows the menu. Each menu action
 * reads selectedST and opens a ScorecardScheduler for just that scorecard, parented to the form
 * holding cRow. SetScorecards swaps the list and calls NotifyChanged so the pages are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using TestCentre;
using System.Windows.Forms;
using NiceViews;
using Alerts;
using Charting;
using App.Services;
using Support;
using Svg.Elements;
using ControlFactory = Charting.ControlFactory;
using CandidateRepository = App.Services.CandidateRepository;

namespace App.Views
{
    class ScorecardListView2 : PageSource
    {
        private const int ROW_WIDTH = 500;
        private const int ROW_HEIGHT = 280;

        private const int IMAGE_SIZE = 24;
        private static readonly int IMAGE_MARGIN = 50;


        private const int COMMON_SPACE = 8;

        private static readonly int IMAGE_HEIGHT = 80;

        private List<ScorecardTable> scList = new List<ScorecardTable>();

        private ContextMenuBuilder cMenu;

        /// <summary>
        /// Keyed by menu item text, so each key must equal the caption given to AddItem; items
        /// without an entry, here delete and SMS, are never switched by the click handler.
        /// </summary>
        private Dictionary<string, Func<bool>> menuEnabledCheckerList = new Dictionary<string, Func<bool>>();
        /// <summary>
        /// Set by a card's button click before the menu opens; the checker methods read it without
        /// a null check.
        /// </summary>
        private ScorecardTable selectedST;
        /// <summary>
        /// Holds the last panel GetItem built, not the clicked one; it is used only to find the
        /// owning form for dialogs.
        /// </summary>
        private Panel cRow;
        private ToolTip tooltip;

        /// <summary>
        /// Menu items are added in the order edit, license, delete, unlicense, SMS; edit and
        /// license share the same icon.
        /// </summary>
        public ScorecardListView2()
        {
            cMenu = new ContextMenuBuilder();
            menuEnabledCheckerList = new Dictionary<string, Func<bool>>();
            menuEnabledCheckerList[StringTable.GetString117()] = CanEditSelected;
            menuEnabledCheckerList[StringTable.GetMenuLicense()] = IsSelectedPending;
            menuEnabledCheckerList[StringTable.GetMenuUnlicense()] = IsSelectedUnlicensed;


            tooltip = new ToolTip();

            cMenu.AddItem(StringTable.GetString117(), TestCentre.Properties.Resources.edit, () => EditSelected(), Keys.None);
            cMenu.AddItem(StringTable.GetMenuLicense(), TestCentre.Properties.Resources.edit, () => LicenseSelected(), Keys.None);
            cMenu.AddItem(StringTable.GetMenuDelete(), TestCentre.Properties.Resources.delete, () => DeleteSelected(), Keys.None);
            cMenu.AddItem(StringTable.GetMenuUnlicense(), TestCentre.Properties.Resources.license, () => UnlicenseSelected(), Keys.None);
            cMenu.AddItem(StringTable.GetMenuSms(), TestCentre.Properties.Resources.sms, () => SmsSelected(), Keys.None);
        }

        public override int ItemCount()
        {
            return scList.Count();
        }

        /// <summary>
        /// A new panel is built on every call. The candidate indexer throws if the card's regno is
        /// missing from the repository.
        /// </summary>
        public override Control GetItem(int index)
        {
            ScorecardTable st = scList[index];
           
            CandidateTable cand = CandidateRepository.CandidatesByRegno[st.Regno];

            Panel panel = new Panel()
            {
                Width = ROW_WIDTH,
                Height = ROW_HEIGHT,
                BackColor = ThemeColors.PanelBackground,
            };

            RoundedLabel lbl = ControlFactory.CreateTag(StringTable.GetCandidateCaption() + (index + 1).ToString(), null, null);
            lbl.Left = 8;
            lbl.Top = 8;
            panel.Controls.Add(lbl);



            // The bundled user icon is shown unless a photo file exists at the sync service's path
            // for this candidate.
            Image imageBox = TestCentre.Properties.Resources.user;

            var photoPath = ServiceLocator.GetSyncService().GetPhotoPath(cand);

            if (System.IO.File.Exists(photoPath))
            {
                imageBox = CustomGraphics.ImageFromFile(photoPath);
            }

            PictureBox pb = new PictureBox()
            {
                Width = IMAGE_HEIGHT,
                Height = IMAGE_HEIGHT,
                Left = 8,
                Top = 8 + lbl.Bottom,
                SizeMode = PictureBoxSizeMode.Zoom,
                Image = imageBox
            };

            panel.Controls.Add(pb);


            int right = pb.Right;
            // Licensed cards show their own Status in the highlight colour; the rest show the
            // qualified caption in the grid-line colour.
            string status = st.IsLicensed() ? st.Status : StringTable.GetQualified();
            Color color = st.IsLicensed() ? ThemeColors.PanelHighlight : ThemeColors.GridLine;
            RoundedLabel status_label = ControlFactory.CreateTag(status, color, null);
            status_label.Left = right + 8;
            status_label.Top = 8;
            panel.Controls.Add(status_label);


            // 菜单按钮

            RoundButton btnMore = ControlFactory.CreateRoundButton(StringTable.GetString11(), IMAGE_SIZE + 2*8, 32, 0, 8, ThemeColors.AddColor, TestCentre.Properties.Resources.arrow_down1);
            btnMore.ImageAlign = ContentAlignment.MiddleCenter;
            btnMore.Top = 8;
            // Right-aligned inside the 500-pixel row with an 8-pixel gap: Left = 500 − button
            // width − 8.
            btnMore.Left = panel.Width - btnMore.Width - COMMON_SPACE;
            panel.Controls.Add(btnMore);




            FlowLayoutPanel subpanel = new FlowLayoutPanel();
            subpanel.FlowDirection = FlowDirection.TopDown;
            subpanel.AutoSize = true;
            subpanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            subpanel.Left = right + 8;
            // Details start 4 pixels below whichever of the button or status tag ends lower, so
            // neither overlaps the first line.
            subpanel.Top = Math.Max(btnMore.Bottom, status_label.Bottom) + 4; 
            panel.Controls.Add(subpanel);

            subpanel.Controls.Add(LabelLine( StringTable.GetString336() , cand.Name));
            subpanel.Controls.Add(LabelLine( StringTable.GetCandidateNumber() , cand.Regno));
            subpanel.Controls.Add(LabelLine( StringTable.GetBatchNo() , st.BatchNo));
            subpanel.Controls.Add(LabelLine( StringTable.GetContentCodeCaption() , st.ContentCode));
            subpanel.Controls.Add(LabelLine( StringTable.GetSubject() , st.Subject));
            subpanel.Controls.Add(LabelLine( StringTable.GetSeasonCaption() , st.Season));
            // A missing start or deadline shows the current time, so both ends of the range can
            // display the same date.
            var d1 = st.HasStartDate() ? TimeConverter.GetDateTime(st.StartDate) : DateTime.Now;
            var d2 = st.HasDeadline() ? TimeConverter.GetDateTime(st.Deadline) : DateTime.Now;
            subpanel.Controls.Add(LabelLine(StringTable.GetTestTime() , d1.ToLocalTime().ToString( StringTable.GetDateFormat()) + StringTable.GetTimeSeparator() + d2.ToLocalTime().ToString(StringTable.GetDateFormat())));
                 

            this.cRow = panel;

         

            // The handler captures this card's st, so each button selects its own scorecard even
            // though the menu and selectedST are shared.
            btnMore.Click += (object sender, EventArgs e) =>
            {
       

                selectedST = st;
          

                foreach (var item in cMenu.ContextMenu().Items)
                {
                    var tsi = item as ToolStripItem;

                    // Lookup by displayed text; the checkers run now, against the scorecard just
                    // selected.
                    if (menuEnabledCheckerList.ContainsKey(tsi.Text))
                    {
                        // 根据选中元素决定是否置灰操作
                        tsi.Enabled = menuEnabledCheckerList[tsi.Text]();
                    }
                }

                // x = button width − menu width lines the menu's right edge up with the button's,
                // just below it.
                cMenu.ShowAt(btnMore, new Point(btnMore.Width - cMenu.ContextMenu().Width, btnMore.Height));
            };

            return panel;
        }

        /// <summary>
        /// One caption line as key, separator and text. The width is capped at 420 − 16 − 8 = 396
        /// pixels and the height at 40, so longer text is cut with an ellipsis. sz_title switches
        /// to the bold font.
        /// </summary>
        private Control LabelLine(string key, string text, bool sz_title = false)
        {
            Padding padding = new Padding(4);
            var label = ControlFactory.CreateCaptionLabel(key + StringTable.GetString83() + text, 0, 0, 0, 0, sz_title ? AppFonts.BaseBoldFont : AppFonts.BaseFont);
            label.Margin = padding;
            label.AutoSize = true;
            label.MaximumSize = new Size(420 - 16 - padding.Left * 2, 40);
            label.AutoEllipsis = true;
    
            return label;
        }

        /// <summary>
        /// Adds a black-tinted icon and a label to subpanel. Clicking the label copies its text to
        /// the clipboard and shows a notification. The copy hint goes on the shared tooltip, which
        /// SetScorecards clears.
        /// </summary>
        private void LabelLineH(FlowLayoutPanel subpanel, Image image, string text, Padding padding)
        {
            Label label;

            PictureBox pb = new PictureBox()
            {
                Image = CustomGraphics.Tint(image, Color.Black),
                SizeMode = PictureBoxSizeMode.Zoom,
                Width = IMAGE_SIZE,
                Height = IMAGE_SIZE,
                Margin = new Padding(0, 0, 2, 0)
            };

            subpanel.Controls.Add(pb);

            label = new Label()
            {
                Height = IMAGE_SIZE,
                AutoSize = true,
                Text = text,
                ForeColor = ThemeColors.DefaultText,
                Font = AppFonts.BaseFont,
                MinimumSize = new Size(0, IMAGE_SIZE),
                TextAlign = ContentAlignment.MiddleLeft,
                Cursor = Cursors.Hand,
                Margin = padding
            };

            tooltip.SetToolTip(label, StringTable.GetCopyHint());

            label.Click += (object sender, EventArgs e) =>
            {
                Common.CopyToClipboard(label.Text);

                Notifier.ShowNotification(StringTable.GetCopied(), label.Text, null);
            };

            subpanel.Controls.Add(label);
        }





        /// <summary>
        /// Tooltips are cleared first because they belong to labels on the previous cards. Passing
        /// the list already held skips the clear and only triggers the refresh.
        /// </summary>
        public void SetScorecards(List<ScorecardTable> scList)
        {
            tooltip.RemoveAll();

            // Clear empties the old list object when a different list is passed, so a caller still
            // holding the previous list sees it emptied.
            if (!ReferenceEquals(this.scList, scList))
            {
                this.scList.Clear();
            }
            this.scList = scList;
            NotifyChanged();
        }

        /// <summary>
        /// Returns the held list itself, so changes made by the caller show up here.
        /// </summary>
        public List<ScorecardTable> GetScorecards()
        {
            return scList;
        }

        /// <summary>
        /// Drives the enabled state of the edit item.
        /// </summary>
        private bool CanEditSelected()
        {
            return selectedST.CanEdit();
        }

        private bool IsSelectedPending()
        {
            return selectedST.IsPending();
        }

        private bool IsSelectedUnlicensed()
        {
            return !selectedST.IsLicensed();
        }

        /// <summary>
        /// CanEdit is checked again even though the menu item is already disabled by it, and an
        /// error dialog is shown if it fails.
        /// </summary>
        private void EditSelected()
        {
            TestCentre.ScorecardTable st = this.selectedST;

            if (st == null)
            {
                return;
            }

            if (!st.CanEdit())
            {
                ControlFactory.ShowMessageDialog(StringTable.GetCannotEditMessage(), StringTable.GetErrorTitle(), StringTable.GetString11(), null, null);
                return;
            }

            ScorecardScheduler editView = new ScorecardScheduler(cRow.FindForm(), null);
            editView.CreateScorecards(new List<ScorecardTable>() { st});
        
        }

        /// <summary>
        /// The same double check as editing, but for pending state before the reschedule dialog
        /// opens.
        /// </summary>
        private void LicenseSelected()
        {
            ScorecardTable st = this.selectedST;

            if (st == null)
            {
                return;
            }

            if (!st.IsPending())
            {
                ControlFactory.ShowMessageDialog(StringTable.GetNotPendingMessage(), StringTable.GetErrorTitle(), StringTable.GetString11(), null, null);
                return;
            }

            ScorecardScheduler editView = new ScorecardScheduler(this.cRow.FindForm(), null);
            editView.ShowRescheduleDialog(new List<ScorecardTable>() { st });
        }

        /// <summary>
        /// No state check here; confirming the deletion is left to ConfirmDelete.
        /// </summary>
        private void DeleteSelected()
        {
            ScorecardTable st = this.selectedST;

            if(st == null)
            {
                return;
            }
    
            ScorecardScheduler editView = new ScorecardScheduler(this.cRow.FindForm(), null);
            editView.ConfirmDelete(new List<ScorecardTable>() { st });

        }

        /// <summary>
        /// Opens the license dialog for the selected scorecard alone.
        /// </summary>
        private void UnlicenseSelected()
        {
            ScorecardTable st = this.selectedST;

            if (st == null)
            {
                return;
            }

            ScorecardScheduler sIV = new ScorecardScheduler(this.cRow.FindForm(), null);
            List<ScorecardTable> stlist = new List<ScorecardTable>();
            stlist.Add(st);
            sIV.ShowLicenseDialog(stlist );
        }

        /// <summary>
        /// Opens the SMS composer for the selected scorecard alone.
        /// </summary>
        private void SmsSelected()
        {
            ScorecardTable st = this.selectedST;

            if (st == null)
            {
                return;
            }

            ScorecardScheduler scorecardInfoView = new ScorecardScheduler(this.cRow.FindForm(), null);
            scorecardInfoView.ShowSmsComposer(new List<ScorecardTable>() { st });
        }
    }
}
