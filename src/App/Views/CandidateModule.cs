using Support;
using Svg.Elements;
using System.Collections.Generic;
using TestCentre.Properties;
namespace App.Views
{
    /// <summary>
    /// Candidates page holding the candidate panel. The dashboard's candidate tile navigates to it
    /// by its title.
    /// </summary>
    class CandidateModule : PageDefinition
    {
        public CandidateModule() : base(StringTable.CandidateTitle(), Resources.candidate)
        {
            this.items = new List<PageItemBase>();
            this.items.Add(new CandidatePanel(StringTable.qhc(), Resources.manage_person));
        }

        public override string GetTitle()
        {
            return StringTable.CandidateTitle();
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
