/*
 * Holds the shared captions and images for the quiz screens as static members of one class. The
 * captions are compile-time constants. The images are static fields that C# initializes once, in
 * declaration order, the first time the class is used, and several of them are tinted to theme
 * colors through CustomGraphics.Tint.
 */
using Alerts;
using App.Services;
using System.Drawing;

namespace Charting
{
    class ReportResources
    {
        public const string ProvideAnswerText = "Provide Your Answer";
        public const string LogOutText = "Log Out";
        public const string CalculatorText = "Calculator";
        public const string PreviousText = "Previous";
        public const string NextText = "Next";
        public const string SubmitText = "Submit";
        public const string ResultText = "Result";
        public const string ShowAnswerText = "Show Answer";
        public const string HideAnswerText = "Hide Answer";
        public const string ShowText = "Show";
        public const string HideText = "Hide";
        public const string SubmitConfirmationText = "Do you really want to submit and end this exam?";
        public const string SummaryText = "Summary";
        public const string DetailText = "Detail";
        public const string TopicText = "Topic";
        public const string CloseText = "Close";
        public const string SlipText = "Slip";
        public const string BarChartText = "Bar Chart";
        public const string ColumnChartText = "Column Chart";
        public const string PieChartText = "Pie Chart";
        public const string DoughnutChartText = "Doughnut Chart";
        public const string FunnelChartText = "Funnel Chart";
        public const string TableText = "Table";

        /// <summary>
        /// Each tinted copy is made once and shared, so every control using one of these fields
        /// gets the same Image instance, and disposing it would affect them all.
        /// </summary>
        public static Image ArrowDownIcon = CustomGraphics.Tint(TestCentre.Properties.Resources.arrow_down1, ThemeColors.BaseAccent);
        public static Image ArrowRightIcon = CustomGraphics.Tint(TestCentre.Properties.Resources.arrow_right1, ThemeColors.BaseAccent);
        public static Image AudioStartIcon = CustomGraphics.Tint(TestCentre.Properties.Resources.audio_icon_start, ThemeColors.BaseAccent);
        public static Image LogoutIcon = TestCentre.Properties.Resources.logout;
        public static Image UserIcon = TestCentre.Properties.Resources.user;
        public static Image CalculatorIcon = TestCentre.Properties.Resources.calculator;
        public static Image SubmitIcon = CustomGraphics.Tint(TestCentre.Properties.Resources.submit, ThemeColors.SendColor);
        public static Image CancelIcon = CustomGraphics.Tint(TestCentre.Properties.Resources.cancel, ThemeColors.EditColor);
        public static Image AttemptedIcon = CustomGraphics.Tint(TestCentre.Properties.Resources.attempted, ThemeColors.BaseAccent);
        /// <summary>
        /// Used as the icon of the print buttons in the result views.
        /// </summary>
        public static Image PrintIcon = CustomGraphics.Tint(TestCentre.Properties.Resources.print, Color.White);
        /// <summary>
        /// Read from AppConfig once at class initialization; later reassignments there are not
        /// picked up here.
        /// </summary>
        public static Image AppImage = AppConfig.LogoImage;
        public static Icon AppIcon = AppConfig.LogoIcon;
    }
}
