/*
 * Defines the test category page, passing its title and icon to the base class and holding three
 * items in a fixed order: general information, results and settings.
 */
using Support;
using Svg.Elements;
using System.Collections.Generic;
using TestCentre.Properties;
namespace App.Views
{
    class TestsTab : PageDefinition
    {
        public const string TestName = "Test";
        public TestsTab() : base(StringTable.GetTestCategoryTitle(), Resources.exam)
        {
            this.items = new List<PageItemBase>();
            this.items.Add(new CandidateHomePanel(StringTable.GetGeneralInfoLabel(), Resources.computer));
            this.items.Add(new ReportPage(StringTable.GetTestResultsLabel(), Resources.test_result));
            this.items.Add(new SettingsPanel(StringTable.GetTestSettingsLabel(), Resources.test_settings));
        }

        public override string GetTitle()
        {
            return StringTable.GetTestCategoryTitle();
        }

        /// <summary>
        /// Activates the item before returning its control; index follows the add order above, and
        /// a value outside 0 to 2 makes the list indexer throw.
        /// </summary>
        public override System.Windows.Forms.Control CreateItemControl(int index)
        {
            this.items[index].OnActivated();
            return this.items[index].ItemControl();
        }
    }
}
