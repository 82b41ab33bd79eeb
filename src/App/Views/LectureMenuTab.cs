/*
 * Defines the lecture tab with a single candidate-list item; building an item's control calls
 * OnActivated on it first and then returns its ItemControl.
 */
namespace App.Views
{
    using System.Windows.Forms;
    using TestCentre;
    using TestCentre.Properties;
    using Alerts;
    using Support;
    using Svg.Elements;
    using Lib;

    class LectureMenuTab : PageDefinition
    {
        public const string LectureLabel = "Lecture";
        public LectureMenuTab() : base(StringTable.LectureTabTitle(), Resources.teacher)
        {
            this.items.Add(new CandidateListPanel2(StringTable.CandidateListTitle(), Resources.computer));
        }
        public override string GetTitle()
        {
            return StringTable.LecturePageTitle();
        }
        /// <summary>
        /// Each call activates the item again before returning its control.
        /// </summary>
        public override Control CreateItemControl(int index)
        {
            items[index].OnActivated();
            return items[index].ItemControl();
        }
    }
}
