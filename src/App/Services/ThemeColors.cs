/*
 * Holds the shared palette as static Color fields, most parsed from hex strings supplied by
 * StringTable through ColorTranslator.FromHtml. Fields with initializers are set when the type is
 * first used. The rest stay Color.Empty until InitializeColors runs, so it must be called before
 * any view reads them; SmsForm reads AddColor, SendColor, ReplyColor and DeleteColor while
 * building its buttons. Derived colors come from ControlPaint or CustomGraphics and are assigned
 * after their sources.
 */
using System.Drawing;
using System.Windows.Forms;
using Lib;
using Support;
using Alerts;

namespace App.Services
{
    class ThemeColors
    {
        /// <summary>
        /// None of these has an initializer; InitializeColors assigns every one of them.
        /// </summary>
        public static Color PrimaryBackground, SecondaryBackground, AccentBase, AccentLight, HeaderBackground, PrimaryForeground, SecondaryForeground, AccentForeground, AccentContrast, SelectionBackground, HighlightBackground, BlackText, HighlightAlt, SelectionAlt, WhiteText, BlackAccent, BlackSecondary, BorderColor, DeleteColor, EditColor, SendColor, ReplyColor, NewColor, BaseBackground, BaseAccent, AddColor, HeaderColor, HeaderShade, FooterColor, FooterLight, FooterAccent;

        public static Color DefaultText = Color.Black;
        public static Color MutedBackground = Color.LightGray;
        /// <summary>
        /// A string that FromHtml cannot parse here would make static initialization of the whole
        /// type fail, not just this field.
        /// </summary>
        public static Color LinkColor = ColorTranslator.FromHtml(StringTable.GetString242());
        public static Color LightText = Color.White;
        public static Color DarkPanel = Color.FromArgb(40, 40, 40);
        public static Color SubtleBorder = ColorTranslator.FromHtml(StringTable.GetSubtleBorderHex());
        public static Color ShadowColor = ControlPaint.Dark(Color.DarkGray, 0f);
        public static Color GridLine = ColorTranslator.FromHtml(StringTable.GetGridLineHex());
        public static Color WarningColor = ColorTranslator.FromHtml(StringTable.GetWarningHex());
        public static Color InfoColor = ColorTranslator.FromHtml(StringTable.GetInfoHex());
        /// <summary>
        /// Parsed from the same StringTable.GetString258 value that InitializeColors also gives
        /// PrimaryBackground and BaseBackground.
        /// </summary>
        public static Color PanelBackground = ColorTranslator.FromHtml(StringTable.GetString258());
        /// <summary>
        /// A very light shade of the color that SendColor is parsed from.
        /// </summary>
        public static Color PanelHighlight = ControlPaint.LightLight(ColorTranslator.FromHtml(StringTable.GetSendHex()));

        public static Image PlaceholderImage = null, SecondaryPlaceholderImage = null, TertiaryPlaceholderImage = null;

        public static void InitializeColors()
        {
            PrimaryBackground = ColorTranslator.FromHtml(StringTable.GetString258());
            SecondaryBackground = ColorTranslator.FromHtml(StringTable.GetString225());
            AccentBase = ColorTranslator.FromHtml(StringTable.GetAccentHex());

            // These are derived from the backgrounds parsed just above, so they must stay after
            // those assignments.
            PrimaryForeground = CustomGraphics.ForeColorFromBackColor(PrimaryBackground);
            SecondaryForeground = CustomGraphics.ForeColorFromBackColor(SecondaryBackground);
            AccentForeground = CustomGraphics.ForeColorFromBackColor(AccentBase);

            AccentContrast = CustomGraphics.ContrastColor(AccentBase, true);
            AccentLight = CustomGraphics.LinearChangeColorTone(AccentBase, 0.8f);
            HeaderBackground = ColorTranslator.FromHtml(StringTable.GetHeaderBackgroundHex());
            HighlightBackground = ColorTranslator.FromHtml(StringTable.GetHighlightHex());
            SelectionBackground = ColorTranslator.FromHtml(StringTable.GetSelectionHex());
            BlackText = Color.Black;
            // Color is a struct, so these copies keep the value their source had at this call;
            // later changes to the source carry over only if InitializeColors runs again.
            HighlightAlt = HighlightBackground;
            SelectionAlt = SelectionBackground;
            WhiteText = Color.White;
            BlackAccent = Color.Black;
            BlackSecondary = Color.Black;
            BorderColor = SubtleBorder;
            DeleteColor = ColorTranslator.FromHtml(StringTable.GetString248());
            EditColor = ColorTranslator.FromHtml(StringTable.GetEditHex());
            AddColor = ColorTranslator.FromHtml(StringTable.GetAddHex());
            SendColor = ColorTranslator.FromHtml(StringTable.GetSendHex());
            ReplyColor = ColorTranslator.FromHtml(StringTable.GetString262());
            NewColor = ColorTranslator.FromHtml(StringTable.GetNewHex());
            BaseBackground = ColorTranslator.FromHtml(StringTable.GetString258());
            BaseAccent = ColorTranslator.FromHtml(StringTable.GetBaseAccentHex());

            HeaderColor = ColorTranslator.FromHtml(StringTable.GetHeaderHex());
            // Derived from HeaderColor, so it must follow HeaderColor's assignment; FooterLight
            // likewise depends on FooterColor.
            HeaderShade = ControlPaint.Dark(HeaderColor, 0.2f);
            FooterColor = ColorTranslator.FromHtml(StringTable.GetString244());
            FooterLight = ControlPaint.Light(FooterColor);
            FooterAccent = ColorTranslator.FromHtml(StringTable.GetString242());
        }
    }
}
