/*
 * Defines the home page, which holds a single dashboard item and builds that item's control on
 * request.
 */
using System;
using System.Windows.Forms;
using Support;
using Svg.Elements;
using Properties = TestCentre.Properties;

namespace App.Views
{
    internal class HomeScreen : PageDefinition
    {
        public const String HomeTitle = "Home";

        public HomeScreen() : base(StringTable.HomeName(), Properties.Resources.home)
        {
            items.Add(new DashboardPage(StringTable.DashboardName(), Properties.Resources.dashboard));
        }

        public override Control CreateItemControl(int ItemIndex)
        {
            // OnActivated has to run first, because the dashboard creates its control there on
            // first use.
            items[ItemIndex].OnActivated();
            return items[ItemIndex].ItemControl();
        }

        public override string GetTitle()
        {
            return StringTable.HomeName();
        }
    }
}
