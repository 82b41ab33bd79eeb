/*
 * Supplies scorecard tiles to a paged list: ItemCount and GetItem let the PageSource base build
 * one fixed-size panel per scorecard. A submitted scorecard's tile shows score, candidate and
 * report details, plus a numbered tag and a button. The button records the tile's scorecard as the
 * current selection and opens a shared context menu, whose actions use that selection with
 * ScorecardDialogs. SetScorecards swaps in a new list and notifies the base to refresh.
 */
using Alerts;
using App.Services;
using Charting;
using NiceViews;
using Support;
using Svg.Elements;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TestCentre;
using TestCentre.Properties;
using ControlFactory = Charting.ControlFactory;
using CandidateRepository = App.Services.CandidateRepository;

namespace App.Views
{
    class ScorecardListView : PageSource
    {
        const int TILE_WIDTH = 450;
        const int TILE_HEIGHT = 280;
        List<ScorecardTable> markSheets;
        ContextMenuBuilder menu;
        ScorecardTable selected;
        /// <summary>
        /// The menu is built once and shared by all tiles, so its actions read the selected field
        /// at click time rather than capturing a scorecard.
        /// </summary>
        public ScorecardListView()
        {
            markSheets = new List<ScorecardTable>();
            // Created without an owner form or update callback, so its dialogs open unowned.
            ScorecardDialogs sender = new ScorecardDialogs();
            menu = new ContextMenuBuilder();
            menu.AddItem(StringTable.GetString2645(), Resources.test_result, () => sender.ShowReport(selected), Keys.None);
            menu.AddItem(StringTable.GetString1772(), Resources.correction, () => sender.ShowReportByCode(selected), Keys.None);
            menu.AddItem(StringTable.GetString1417(), Resources.sms, () => sender.ComposeSmsForCandidates(new List<ScorecardTable> { selected }), Keys.None);
        }
        public override int ItemCount()
        {
            return markSheets.Count;
        }

        public override Control GetItem(int index)
        {
            Panel panel = new Panel { Width = TILE_WIDTH, Height = TILE_HEIGHT, BackColor = ThemeColors.PanelBackground };
            FlowLayoutPanel mm = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.TopDown,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Padding = new Padding(8)
            };
            panel.Controls.Add(mm);
            int spls = 8;
            ScorecardService choose = new ScorecardService();
            ScorecardTable scorecard = markSheets[index];
            // An unsubmitted scorecard still gets a tile-sized panel, but an empty one, so the
            // layout keeps its slots.
            if (scorecard.HasSubmitted() == false)
                return panel;

            var candidate = CandidateRepository.CandidatesByRegno[scorecard.Regno];
            var marks = choose.DecryptReport(scorecard);
            mm.Controls.Add(CreateInfoLabel(StringTable.GetString1148(), marks.ScoreRounded().ToString() + StringTable.GetString17() + marks.ValueRounded().ToString(), true));
            mm.Controls.Add(CreateInfoLabel(StringTable.GetString1788(), candidate.Regno));
            mm.Controls.Add(CreateInfoLabel(StringTable.GetString336(), candidate.Name));
            mm.Controls.Add(CreateInfoLabel(StringTable.GetString2646(), marks.SourceName()));
            mm.Controls.Add(CreateInfoLabel(StringTable.GetString1640(), marks.Owner()));
            mm.Controls.Add(CreateInfoLabel(StringTable.GetString2647(), marks.Title()));
            DateTime d = TimeConverter.GetDateTime(marks.Timestamp());
            mm.Controls.Add(CreateInfoLabel(StringTable.GetString2356(), d.ToLocalTime().ToString(StringTable.GetString2648())));

            RoundedLabel maintile = ControlFactory.CreateTag(StringTable.GetString697() + (index + 1).ToString(), null, null);
            maintile.Left = spls;
            maintile.Top = spls;
            panel.Controls.Add(maintile);

            RoundButton actionbtn = ControlFactory
            .CreateRoundButton(
                StringTable.GetString11(),
                40, 32, 0, 0,
                ThemeColors.AddColor,
                Resources.arrow_down1);
            actionbtn.ImageAlign = ContentAlignment.MiddleCenter;
            actionbtn.Top = spls;
            // Right-aligns the button with the same 8-pixel margin as the tag's left inset.
            actionbtn.Left = panel.Width - actionbtn.Width - spls;
            panel.Controls.Add(actionbtn);

            // Starts the details below whichever of the tag or the button reaches lower, plus a
            // 4-pixel gap.
            mm.Top = Math.Max(actionbtn.Bottom,maintile.Bottom) + 4;
            actionbtn.Click += (a,b) =>
            {
                // Sets the selection before the menu opens, so the menu actions act on this tile's
                // scorecard.
                selected = scorecard;
                menu.ShowAt(actionbtn, new Point(actionbtn.Width - menu.ContextMenu().Width, actionbtn.Height));
            };
            return panel;
        }

        Control CreateInfoLabel(string left,string right, bool bold= false)
        {
            Padding mg = new Padding(4);
            Label data = ControlFactory
                .CreateCaptionLabel(left + StringTable.GetString83() + right, 0, 0, 0, 0,
                bold ? AppFonts.BaseBoldFont : AppFonts.BaseFont);
            data.Margin = mg;
            data.AutoSize = true;
            // Width is capped at 450 - 2*4 - 50 = 392 pixels and height at 40; longer text is cut
            // with an ellipsis.
            data.MaximumSize= new Size(TILE_WIDTH - 2* mg.Left - 50, 40);
            data.AutoEllipsis = true;
            return data;
        }
        public void SetScorecards(List<ScorecardTable> exm)
        {
            // When a different list arrives, the current one is cleared first; the list held from
            // the last call is the caller's own object, so it is emptied too.
            if (!ReferenceEquals(markSheets, exm))
            {
                markSheets.Clear();
            }
            // The list is stored by reference, not copied, so later changes by the caller show up
            // in ItemCount and GetItem.
            markSheets = exm;
            NotifyChanged();
        }     
        public List<ScorecardTable> GetScorecards()
        {
            // Returns the live list, so callers share it with this view.
            return markSheets;
        }
    }
}
