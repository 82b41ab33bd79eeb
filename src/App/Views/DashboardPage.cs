/*
 * Shows the dashboard as a grid of clickable cards, each opening a page and tab, with details
 * filled in from DashboardStats. The control is built on first activation, which also registers
 * UpdatePanel with DashboardStats. Every activation then calls DashboardStats.RefreshAsync.
 * UpdatePanel reads StatsCache and sizes the cards in pairs, so that neighbouring cards share a
 * height.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using App.Services;
using Support;
using Svg.Elements;
using Properties = TestCentre.Properties;

namespace App.Views
{
    internal class DashboardPage : PageItemBase
    {
        public const String DashboardTitle = "Dashboard";

        /// <summary>
        /// Keyed by the same titles that StatsCache is checked against, which lets UpdatePanel
        /// match stats to cards.
        /// </summary>
        private Dictionary<String, InfoCard> tiles = new Dictionary<string, InfoCard>();

        public DashboardPage(string Action, Image Icon) : base(Action, Icon)
        {

        }

        /// <summary>
        /// Built lazily on the first OnActivated. It also registers the stats callback, so it must run
        /// only once.
        /// </summary>
        private void Init()
        {
            itemControl = new Panel()
            {
                Width = 100,
                Height = 50,
                AutoScroll = true
            };
            tiles[StringTable.SettingsTitle()] = new InfoCard(StringTable.SettingsTitle(), Properties.Resources.settings, ThemeColors.FooterAccent, () => PageNavigator.NavigateToPage(StringTable.SettingsTitle(), StringTable.SettingsTab(), true));

            tiles[StringTable.ContentTitle()] = new InfoCard(StringTable.ContentTitle(), Properties.Resources.content, ThemeColors.SendColor, () => PageNavigator.NavigateToPage(StringTable.ContentTitle(), StringTable.OverviewTab(), true));

            tiles[StringTable.CandidateTitle()] = new InfoCard(StringTable.CandidateTitle(), Properties.Resources.candidate, ThemeColors.AddColor, () => PageNavigator.NavigateToPage(StringTable.CandidateTitle(), StringTable.OverviewTab(), true));

            tiles[StringTable.ExamTitle()] = new InfoCard(StringTable.ExamTitle(), Properties.Resources.exam, ThemeColors.ReplyColor, () => PageNavigator.NavigateToPage(StringTable.ExamTitle(), StringTable.OverviewTab(), true));

            tiles[StringTable.ScorecardTitle()] = new InfoCard(StringTable.ScorecardTitle(), Properties.Resources.scorecard, ThemeColors.ReplyColor, () => PageNavigator.NavigateToPage(StringTable.ScorecardTitle(), StringTable.OverviewTab(), true));

            tiles[StringTable.LectureTitle()] = new InfoCard(StringTable.LectureTitle(), Properties.Resources.lecture, ThemeColors.ReplyColor, () => PageNavigator.NavigateToPage(StringTable.LectureTitle(), StringTable.OverviewTab(), true));

            tiles[StringTable.ComputerTitle()] = new InfoCard(StringTable.ComputerTitle(), Properties.Resources.computer, ThemeColors.DeleteColor, () => PageNavigator.NavigateToPage(StringTable.ComputerTitle(), StringTable.OverviewTab(), true));

            // The account card opens the license page on its account tab, not a page with its own
            // title.
            tiles[StringTable.AccountTitle()] = new InfoCard(StringTable.AccountTitle(), Properties.Resources.account, ThemeColors.NewColor, () => PageNavigator.NavigateToPage(StringTable.LicenseTitle(), StringTable.AccountTab(), true));

            int tile_padding = 16;
            FlowLayoutPanel flp = new FlowLayoutPanel()
            {
                FlowDirection = FlowDirection.LeftToRight,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                MaximumSize = new Size(100, 0),
                Left = tile_padding,
                Top = tile_padding
            };
            itemControl.Controls.Add(flp);
            foreach (InfoCard tile in tiles.Values)
            {
                flp.Controls.Add(tile.CardPanel);
            }
            itemControl.Resize += (sender, e) =>
            {
                flp.MaximumSize = new Size((int)tile_padding, 0);
                // Cards wrap within the panel width minus padding on both sides.
                flp.MaximumSize = new Size(itemControl.Width - tile_padding * 2, 0);
                Alerts.ControlFactory.KeepWrappedHeight(flp);
            };
            DashboardStats.Register(StringTable.DashboardName(), UpdatePanel);
        }
        public override void OnActivated()
        {
            if (itemControl == null)
            {
                Init();
            }

            // Runs on every activation, not only the first, so the stats are requested each time
            // the page is shown.
            ClearProgressCallback();
        }

        public void ClearProgressCallback()
        {
            DashboardStats.RefreshAsync(null);
        }
        private void UpdatePanel()
        {
            Dictionary<String, Dictionary<String, String>> candidates = DashboardStats.StatsCache;
            int height = 100;
            String prev_name = StringTable.GetString11();
            // Only tiles with an entry in the cache take part, and panel_index counts just those,
            // so pairs form from cache hits rather than from tile positions.
            int panel_index = -1;
            foreach (String tile_name in tiles.Keys)
            {
                if (candidates.ContainsKey(tile_name))
                {
                    panel_index++;
                    int tile_height = tiles[tile_name].SetDetails(candidates[tile_name], height);
                    // For the second card of a pair, SetDetails was given the first card's height,
                    // and its returned height is applied to the first card too. For example, if
                    // the first returns 140 and the second, given 140, returns 160, the first is
                    // set to 160. height then resets to 100 for the next pair.
                    if ((panel_index % 2) == 1)
                    {
                        tiles[prev_name].CardPanel.Height = tile_height;
                        height = 100;
                    }
                    else
                    {
                        height = tile_height;
                    }

                    prev_name = tile_name;
                }
            }
        }

        public override String GetName()
        {
            return StringTable.DashboardName();
        }
    }
}
