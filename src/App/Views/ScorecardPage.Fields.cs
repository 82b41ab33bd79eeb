using System.Collections.Generic;
using System.Windows.Forms;
using NiceViews;
using Svg.Elements;
using PageNavigator = Alerts.PageNavigator;

namespace App.Views
{
    /// <summary>
    /// The fields of the scorecard results page. The page's own panel is the item control the
    /// navigator shows, so mainPanel stands for it.
    /// </summary>
    partial class ScorecardPage
    {
        Panel mainPanel { get { return (Panel)itemControl; } set { itemControl = value; } }
        ToolTip toolTip;
        RoundButton sortButton;
        RoundButton groupButton;
        RoundButton exportButton;
        ContextMenuBuilder sortMenu;
        ContextMenuBuilder analyzeMenu;
        ContextMenuBuilder exportMenu;
        DropdownPanel commandBar;
        PageNavigator gridPanel;
        ScorecardListView scorecardGrid;
        Dictionary<string, object> reportOptions;
        string currentFilter;
    }
}
