/*
 * Holds fixed pixel sizes for spacing, widths, heights, icons and buttons. It also caches the size
 * of the primary screen's working area the first time either dimension is asked for.
 */
using System.Drawing;
using System.Windows.Forms;

namespace App.Services
{
    internal static class ScreenMetrics
    {
        public const int SpacingMinimal = 2;
        public const int SpacingSmall = 4;
        public const int SpacingMedium = 8;
        public const int SpacingLarge = 16;
        public const int SpacingXLarge = 24;
        public const int SpacingXXLarge = 32;
        public const int SpacingHuge = 48;
        public const int SpacingGiant = 60;
        public const int WidthStandard = 100;
        public const int WidthWide = 120;
        public const int WidthExtraWide = 160;
        public const int HeightCompact = 40;
        public const int IconSize = 32;
        public const int ButtonSize = 32;

        /// <summary>
        /// A value of -1 means the size has not been read yet. Each getter fills both fields, so
        /// after the first call from either one the working area is never read again. Later
        /// changes, such as a moved taskbar, are not picked up.
        /// </summary>
        private static int screenWidth = -1;
        private static int screenHeight = -1;

        public static int GetScreenWidth()
        {
            if (screenWidth < 0)
            {
                Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
                screenWidth = workingArea.Width;
                screenHeight = workingArea.Height;
            }
            return screenWidth;
        }

        public static int GetScreenHeight()
        {
            if (screenHeight < 0)
            {
                Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
                screenWidth = workingArea.Width;
                screenHeight = workingArea.Height;
            }
            return screenHeight;
        }
    }
}
