using Charting;
using App.Services;
using Svg.Elements;
using Lib;
using Support;
using System.Windows.Forms;

namespace App.Views
{
    internal class DevicePage : PageDefinition
    {
        public const string ClientName = "Client";

        public DevicePage()
                    : base(StringTable.qrw(), TestCentre.Properties.Resources.device)
        {
            items.Add(new ManageView(StringTable.qhc(), TestCentre.Properties.Resources.manage_device));
        }

        /// <summary>
        /// Unlike LicensePage, there is no bounds check, so an index past the items throws.
        /// </summary>
        public override Control CreateItemControl(int index)
        {
            items[index].OnActivated();
            return items[index].ItemControl();
        }

        public override string GetTitle()
        {
            // The title string differs from the one passed to the base constructor.
            return StringTable.paz();
        }
    }
}
