/*
 * Builds the input panels used in forms and gives each one the same look. That look is a caption
 * font, an input font and idle, focus and error colours, all held in static fields. The static
 * constructor fills those fields from the string table, and ApplyAltTheme can overwrite some of
 * them later. Every Create method builds its panel and passes it through ConfigureField, which
 * reads the fields at that moment. A theme change therefore affects only panels built after it.
 */
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Svg.Elements;
using Support;
using App.Services;

using System.Drawing.Imaging;


namespace Alerts
{
    class ControlFactory
    {
        private static Font captionFont;
        private static Font inputFont;
        private static Color focusColor;
        private static Color errorColor;
        private static Color idleColor;

        static ControlFactory()
        {
             // Both fonts use the family read from the string table and differ only in size: 10
             // for captions and 14 for typed input.
             captionFont = new Font(StringTable.GetString239(), 10, FontStyle.Regular);
             inputFont = new Font(StringTable.GetString239(), 14, FontStyle.Regular);
             focusColor = ColorTranslator.FromHtml(StringTable.GetString247());
             errorColor = ColorTranslator.FromHtml(StringTable.GetString248());
             idleColor = ColorTranslator.FromHtml(StringTable.GetString249());
        }
        
        /// <summary>
        /// Leaves the caption font and the error colour as they were.
        /// </summary>
        public static void ApplyAltTheme() {
            inputFont = AppFonts.BaseFont;
            focusColor = ThemeColors.SecondaryForeground;
            idleColor = Color.Black;
        }

        /// <summary>
        /// The text becomes the caption. The panel itself uses the caption font, while its Input
        /// control gets the larger input font.
        /// </summary>
        private static void ConfigureField(BaseInputPanel a, string text, int width = 260, int height = 80,int margin = 4) {
            a.Text = text;
            a.Width = width;
            a.Height = height;
            a.Font = captionFont;
            a.Margin = new Padding(margin);
            a.IdleColor = idleColor;
            a.FocusColor = focusColor;
            a.ErrorColor = errorColor;
            a.Input.Font = inputFont;
        }
       public static PasswordInputPanel CreateInputField(string a, int width = 260, int height = 80, int margin = 4) {
            PasswordInputPanel b = new PasswordInputPanel();
            ConfigureField(b,a, width, height, margin);
            return b;
        }
        public static TextInputPanel CreateOptionField(string a, int width = 260, int height = 80, int margin = 4) {
            TextInputPanel b = new TextInputPanel();
            ConfigureField(b,a, width, height, margin);
            return b;
        }
        public static DropDownField CreateDropDownField(string a, int width = 260, int height = 80, int margin = 4)
        {
            DropDownField b = new DropDownField();
            ConfigureField(b,a, width, height, margin);
            _ = b.Input;
            return b;
        }
        public static ControlHost CreateControlHost(string a, int width = 260, int height = 80, int margin = 4)
        {
            ControlHost b = new ControlHost();
            ConfigureField(b,a, width, height, margin);
            return b;
        }
        /// <summary>
        /// Mono sizes an auto-sized flow panel as one row when it is asked without a width, so
        /// the height of the wrapped rows within the maximum width is kept as its minimum.
        /// </summary>
        public static void KeepWrappedHeight(FlowLayoutPanel panel)
        {
            // A zero width leaves the panel free to shrink sideways; only the height is pinned.
            panel.MinimumSize = new Size(0, panel.GetPreferredSize(panel.MaximumSize).Height);
        }
    }
}
