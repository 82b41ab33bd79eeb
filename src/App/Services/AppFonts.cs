/*
 * Keeps one shared set of fonts for the app: a single family name and five integer sizes feed ten
 * static Font objects, a regular and a bold one at each size. The fonts are built once, when the
 * class is first used, and every caller gets the same instances, so changing a size here restyles
 * every control that uses it.
 */
using System.Drawing;
using Support;

namespace App.Services
{
    class AppFonts
    {
        /// <summary>
        /// Static field initializers run in textual order, so the family name and sizes must stay
        /// above the Font fields that read them.
        /// </summary>
        public static string FontFamilyName = StringTable.GetString239();
        public static int BaseFontSize = 11;
        public static int SmallFontSize = 10;
        public static int TinyFontSize = 8;
        public static int LargeFontSize = 14;
        public static int HeadingFontSize = 24;

        public static Font BaseFont = new Font(FontFamilyName, AppFonts.BaseFontSize, FontStyle.Regular);
        public static Font BaseBoldFont = new Font(FontFamilyName, AppFonts.BaseFontSize, FontStyle.Bold);
        public static Font SmallFont = new Font(FontFamilyName, AppFonts.SmallFontSize, FontStyle.Regular);
        public static Font SmallBoldFont = new Font(FontFamilyName, AppFonts.SmallFontSize, FontStyle.Bold);

        public static Font TinyFont = new Font(FontFamilyName, AppFonts.TinyFontSize, FontStyle.Regular);
        public static Font TinyBoldFont = new Font(FontFamilyName, AppFonts.TinyFontSize, FontStyle.Bold);

        public static Font LargeFont = new Font(FontFamilyName, AppFonts.LargeFontSize, FontStyle.Regular);
        public static Font LargeBoldFont = new Font(FontFamilyName, AppFonts.LargeFontSize, FontStyle.Bold);

        public static Font HeadingFont = new Font(FontFamilyName, AppFonts.HeadingFontSize, FontStyle.Regular);
        public static Font HeadingBoldFont = new Font(FontFamilyName, AppFonts.HeadingFontSize, FontStyle.Bold);

    }
}
