using Support;
using Svg.Elements;
using System.Collections.Generic;
using TestCentre.Properties;
namespace App.Views
{
    /// <summary>
    /// Scorecards page holding the scorecard manager and the scorecard results. The order they are
    /// added in is the index CreateItemControl receives.
    /// </summary>
    class ScorecardPage2 : PageDefinition
    {
        public ScorecardPage2() : base(StringTable.ScorecardTitle(), Resources.scorecard)
        {
            this.items = new List<PageItemBase>();
            this.items.Add(new ManagePanel(StringTable.qhc(), Resources.new_score));
            this.items.Add(new ScorecardPage(StringTable.PageTitle(), Resources.result_chart));
        }

        public override string GetTitle()
        {
            return StringTable.ScorecardTitle();
        }

        public override System.Windows.Forms.Control CreateItemControl(int index)
        {
            // The item is activated every time its control is requested, before the control is
            // returned.
            this.items[index].OnActivated();
            return this.items[index].ItemControl();
        }
    }
}
