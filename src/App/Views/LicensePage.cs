using System.Windows.Forms;
using Lib;
using Svg.Elements;
using TestCentre;
using App.Services;
using Support;

namespace App.Views
{
    internal class LicensePage : PageDefinition
    {
        public const string PageKey = "License";

        public LicensePage()
            : base(StringTable.phw(), TestCentre.Properties.Resources.license)
        {
            items.Add(new AccountPanel(StringTable.qha(), TestCentre.Properties.Resources.account));
            items.Add(new WalletPage(StringTable.qrt(), TestCentre.Properties.Resources.buy_transfer));
        }

        public override string GetTitle()
        {
            return StringTable.phw();
        }

        /// <summary>
        /// An index past the item list yields a blank placeholder panel instead of throwing.
        /// </summary>
        public override Control CreateItemControl(int index)
        {
            if (items.Count > index)
            {
                // Each item is activated before its control is fetched, so every switch to a tab
                // activates it again.
                items[index].OnActivated();
                return items[index].ItemControl();
            }
            return new Panel()
            {
                BackColor = System.Drawing.Color.BlanchedAlmond
            };
        }
    }
}
