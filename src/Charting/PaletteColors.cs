/*
 * Provides the default series color cycle and several fixed label lists, all taken from
 * StringTable. GetPaletteColor maps a non-negative index onto PaletteNames and parses the chosen
 * name with SvgUtilities.ParseColor.
 */
using Alerts;

using Support;

using SkiaSharp;

namespace Charting {
    /// 默认颜色序列.
    internal class PaletteColors {
        /// <summary>
        /// The index wraps modulo the ten palette names, so index 12 picks entry 2. A negative
        /// index leaves a negative remainder, since C# % keeps the dividend's sign, and the array
        /// lookup then fails.
        /// </summary>
        public static SKColor GetPaletteColor(int index) {
            var colorName = PaletteNames[index % PaletteNames.Length];
            return SvgUtilities.ParseColor(colorName);
        }

        /// <summary>
        /// The label sets are public static arrays, so a change to any entry is seen by every later
        /// reader.
        /// </summary>
        public static string[] LabelSet1 = {
            StringTable.oem(),
            StringTable.oen(),
            StringTable.oeo(),
            StringTable.oep()
        };

        public static string[] LabelSet2 = {
            StringTable.oeq(),
            StringTable.oer(),
            StringTable.oes(),
            StringTable.oet()
        };

        public static string[] LabelSet3 = {
            StringTable.oeu(),
            StringTable.oev(),
            StringTable.oew(),
            StringTable.oex()
        };

        public static string[] LabelSet4 = {
            StringTable.oey(),
            StringTable.oez(),
            StringTable.ofa(),
            StringTable.ofb()
        };

        public static string[] LabelSet5 = {
            StringTable.ofc(),
            StringTable.ofd(),
            StringTable.ofe(),
            StringTable.off(),
            StringTable.ofg(),
            StringTable.ofh(),
            StringTable.ofi()
        };

        /// <summary>
        /// The fifth entry, StringTable.ofg(), is the same one LabelSet5 uses.
        /// </summary>
        public static string[] LabelSet6 = {
            StringTable.ofj(),
            StringTable.ofk(),
            StringTable.ofl(),
            StringTable.ofm(),
            StringTable.ofg(),
            StringTable.ofn(),
            StringTable.ofo()
        };

        public static string[] LabelSet7 = {
            StringTable.ofp(),
            StringTable.ofq(),
            StringTable.ofr(),
            StringTable.ofs(),
            StringTable.oft(),
            StringTable.ofu()
        };

        public static string[] LabelSet8 = {
            StringTable.ofv(),
            StringTable.ofw(),
            StringTable.ofx(),
            StringTable.ofy(),
            StringTable.ofz(),
            StringTable.oga(),
            StringTable.ogb()
        };

        /// <summary>
        /// Names are parsed on every GetPaletteColor call rather than cached; the number of entries
        /// sets the cycle length.
        /// </summary>
        public static string[] PaletteNames = {
            StringTable.ogc(),
            StringTable.ogd(),
            StringTable.oge(),
            StringTable.ogf(),
            StringTable.ogg(),
            StringTable.ogh(),
            StringTable.ogi(),
            StringTable.ogj(),
            StringTable.ogk(),
            StringTable.ogl()
        };
    }
}
