/*
 * Holds the attributes of one SVG element as typed fields and turns them into SkiaSharp values for
 * drawing. The XElement constructor sends each attribute through SetAttribute, and sends each
 * declaration of the one attribute it treats as a style list through ParseStyle first.
 * SetAttribute fills a field by dispatching on the name's length and one of its characters;
 * numeric values go through ParseNumber, which also records any leftover suffix text in
 * AttributeValues. Names and values are also kept in RawAttributes, so ApplyAttributes,
 * InheritRawAttributes and ApplyClassStyles can replay them later. Clone and Merge build new
 * elements from the fields, and the getters map the stored strings to colours, typefaces, stroke
 * caps and joins, fill types and tile modes.
 */
using SkiaSharp;
using System.Collections.Generic;
using System.Linq;
using Support;
using Svg.Elements;
using System.Xml.Linq;
using System;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Alerts
{
    class SvgElement
    {
        /// <summary>
        /// Both matrices start as identity. CopyTo, Merge and ApplyTransform treat identity as "no
        /// transform" and skip or replace it rather than combine with it. SetAttribute replaces
        /// these matrices outright when it parses a transform or gradient-transform value.
        /// </summary>
        public SKMatrix Transform = SKMatrix.CreateIdentity(), GradientTransform = SKMatrix.CreateIdentity();
        public const string IdAttribute = "id";
        public const string NameAttribute = "name";
        public const string WidthAttribute = "width";
        public const string HeightAttribute = "height";
        public const string RadiusAttribute = "r";
        public const string CenterXAttribute = "cx";
        public const string CenterYAttribute = "cy";
        public const string RadiusXAttribute = "rx";
        public const string RadiusYAttribute = "ry";
        public const string XAttribute = "x";
        public const string YAttribute = "y";
        public const string X1Attribute = "x1";
        public const string Y1Attribute = "y1";
        public const string X2Attribute = "x2";
        public const string Y2Attribute = "y2";
        public const string DeltaXAttribute = "dx";
        public const string DeltaYAttribute = "dy";
        public const string FocusXAttribute = "fx";
        public const string FocusYAttribute = "fy";
        public const string FillAttribute = "fill";
        public const string StrokeAttribute = "stroke";
        public const string StrokeWidthAttribute = "stroke-width";
        public const string TransformAttribute = "transform";
        public const string PreserveAspectRatioAttribute = "preserveAspectRatio";
        public const string ViewBoxAttribute = "viewBox";
        public const string HrefAttribute = "href";
        public const string XlinkHrefAttribute = "xlink:href";
        public const string OffsetAttribute = "offset";
        public const string StopColorAttribute = "stop-color";
        public const string StopOpacityAttribute = "stop-opacity";
        public const string PointsAttribute = "points";
        public const string FillRuleAttribute = "fill-rule";
        public const string FillOpacityAttribute = "fill-opacity";
        public const string StrokeLinecapAttribute = "stroke-linecap";
        public const string StrokeLinejoinAttribute = "stroke-linejoin";
        public const string StrokeMiterLimitAttribute = "stroke-miterlimit";
        public const string StrokeDashArrayAttribute = "stroke\u2011dasharray";
        public const string StrokeDashOffsetAttribute = "stroke-dashoffset";
        public const string StrokeOpacityAttribute = "stroke-opacity";
        public const string FontSizeAttribute = "font-size";
        public const string FontFamilyAttribute = "font-family";
        public const string FontWeightAttribute = "font-weight";
        public const string RotateAttribute = "rotate";
        public const string TextDecorationAttribute = "text\u2011decoration";
        public const string SpreadMethodAttribute = "spreadMethod";
        public const string GradientUnitsAttribute = "gradientUnits";
        public const string PathDataAttribute = "d";
        public const string GradientTransformAttribute = "gradientTransform";
        public const string ClassAttribute = "class";
        public const string DisplayAttribute = "display";
        public const string ClipPathAttribute = "clip-path";
        public const string OpacityAttribute = "opacity";
        public const string ZIndexAttribute = "zindex";
        public const string SourceAttribute = "src";

        /// <summary>
        /// Plain string and float fields hold their default value (null or 0) until SetAttribute
        /// assigns them. Merge reads null, empty or zero as "not set" for some of them.
        /// </summary>
        public string Id, ClassNames, Display, Name;
        public float Width, Height, Radius, CenterX, CenterY, RadiusX, RadiusY, X, Y, DeltaX, DeltaY, X1, Y1, X2, Y2, FocusX, FocusY;
        public string Fill, Stroke;
        public float StrokeWidth;
        public ArgumentPair ClipSource;
        public ViewBoxTransform ViewBox;
        public string FillRule;
        public float DashOffset;
        public string StopColor;
        public float[] Points;
        public string FillRuleValue, StrokeLinecap, StrokeLinejoin;
        public float MiterLimit;
        public float[] DashArray, Values;
        public string FontWeight;
        public float[] RotateValues;
        public string TextDecoration, GradientUnits, SpreadMethod;
        public int Rotate;
        public string PathData;
        public string ClipPathReference;

        /// <summary>
        /// -1 marks an opacity as unset. ResolveColor applies an opacity only when it is zero or
        /// above, and Merge fills one from the other element only while it is still negative.
        /// FontSize starts at 14, so Merge's zero test for it passes only after a size of zero has
        /// been set.
        /// </summary>
        public float StopOpacity = -1f, FillOpacity = -1f, StrokeOpacity = -1f, Opacity = -1f;
        public int FontSize = 14;
        /// <summary>
        /// Both defaults come from StringTable. Merge replaces FontFamily only when it is empty, so
        /// with this default a merged element normally keeps its own family.
        /// </summary>
        public string FontFamily = StringTable.GetString230(), PreserveAspectRatio = StringTable.GetString11();
        /// <summary>
        /// AttributeValues maps an attribute name to the non-numeric text that ParseNumber stripped
        /// from its value, and IsInherited and IsNone read it. RawAttributes keeps names and values
        /// as they were passed to SetAttribute, so they can be replayed onto this element or onto
        /// another one.
        /// </summary>
        public Dictionary<string, string> AttributeValues = new Dictionary<string, string>(), RawAttributes = new Dictionary<string, string>();
        /// <summary>
        /// ClassList collects clip-path references found by SetAttribute and entries that Merge
        /// brings in from another element. It is kept apart from the ClassNames string.
        /// </summary>
        public List<string> ClassList = new List<string>();

        public SvgElement() { }
        
        /// <summary>
        /// Attributes are applied in document order, so a later attribute or style declaration
        /// overwrites an earlier one that sets the same field.
        /// </summary>
        public SvgElement(XElement xElement)
        {
            foreach (XAttribute attribute in xElement.Attributes())
            {
                // An attribute in a namespace is named with the prefix declared for that namespace
                // in scope, giving "prefix:local". Unprefixed attributes, and any whose namespace
                // has no prefix in scope, use only the local name.
                string prefix = attribute.Name.Namespace == XNamespace.None ? null : xElement.GetPrefixOfNamespace(attribute.Name.Namespace);
                string attributeName = prefix == null ? attribute.Name.LocalName : prefix + ":" + attribute.Name.LocalName, attributeValue = attribute.Value;

                // The attribute that matches this StringTable entry holds declarations and is
                // expanded by ParseStyle with AddToCSS true. All other attributes go to
                // SetAttribute with AddToCSS false.
                if (attributeName.Equals(StringTable.ntx()))
                    ParseStyle(attributeValue);
                else
                    SetAttribute(attributeName, attributeValue, false);
            }
        }
        
        /// <summary>
        /// Splits the text on ';' and drops empty pieces, then splits each piece on ':'. Only a
        /// piece with exactly one colon is applied, so "a:b:c" and a piece with no colon are both
        /// ignored. Names and values are trimmed before they reach SetAttribute.
        /// </summary>
        public void ParseStyle(string siq)
        {
            string[] anyArray = siq.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string text in anyArray)
            {
                string[] array = text.Split(new char[] { ':' });

                if (array.Length == 2)
                    SetAttribute(array[0].Trim(), array[1].Trim(), true);
            }
        }
        
        /// <summary>
        /// Each branch compares the name with only one or two StringTable entries. A name that
        /// matches no comparison still goes into RawAttributes but sets no field. AddToCSS defaults
        /// to true, and ApplyAttributes relies on that default.
        /// </summary>
        public void SetAttribute(string Attribute_Name, string Attribute_Value, bool AddToCSS = true)
        {
            // The name tested here is the same one that sets Id further down. When it arrives with
            // AddToCSS true, from a style declaration or a replay, it is not written into
            // RawAttributes. Every other name is stored and overwrites any earlier value.
            if (!AddToCSS || Attribute_Name != StringTable.nty())
                RawAttributes[Attribute_Name] = Attribute_Value;

            if (Attribute_Name == null) { return; }
            switch (Attribute_Name.Length)
            {
                
                // For two-letter names the first letter selects a pair of fields: centre, delta,
                // focus, radius, or the x or y end points. A StringTable comparison then decides
                // which field of the pair is set.
                case 2:
                    switch (Attribute_Name[0])
                    {
                        case 'c':
                            if (Attribute_Name == StringTable.ntz())
                                CenterX = ParseNumber(Attribute_Name, Attribute_Value);
                            else if (Attribute_Name == StringTable.nua())
                                CenterY = ParseNumber(Attribute_Name, Attribute_Value);
                            return;


                        case 'd':
                            if (Attribute_Name == StringTable.nuh())
                                DeltaX = ParseNumber(Attribute_Name, Attribute_Value);
                            else if (Attribute_Name == StringTable.nui())
                                DeltaY = ParseNumber(Attribute_Name, Attribute_Value);
                            return;

                        case 'f':
                            if (Attribute_Name == StringTable.nuj())
                                FocusX = ParseNumber(Attribute_Name, Attribute_Value);
                            else if (Attribute_Name == StringTable.nuk())
                                FocusY = ParseNumber(Attribute_Name, Attribute_Value);
                            return;

                        case 'i':
                            // This is the only branch that sets Id, and it stores the value
                            // untrimmed.
                            if (Attribute_Name == StringTable.nty())
                                Id = Attribute_Value;
                            return;

                        case 'r':
                            if (Attribute_Name == StringTable.nub())
                                RadiusX = ParseNumber(Attribute_Name, Attribute_Value);
                            else if (Attribute_Name == StringTable.nuc())
                                RadiusY = ParseNumber(Attribute_Name, Attribute_Value);
                            return;

                        case 'x':
                            if (Attribute_Name == StringTable.nud())
                                X1 = ParseNumber(Attribute_Name, Attribute_Value);
                            else if (Attribute_Name == StringTable.nue())
                                X2 = ParseNumber(Attribute_Name, Attribute_Value);
                            return;

                        case 'y':
                            if (Attribute_Name == StringTable.nuf())
                                Y1 = ParseNumber(Attribute_Name, Attribute_Value);
                            else if (Attribute_Name == StringTable.nug())
                                Y2 = ParseNumber(Attribute_Name, Attribute_Value);
                            return;

                        default:
                            return;
                    }
                
                // Five-letter names are split by their first letter into the class-name string and
                // the width.
                case 5:
                    switch (Attribute_Name[0])
                    {
                        case 'c':
                            if (Attribute_Name == StringTable.nul())
                                ClassNames = Attribute_Value;
                            return;

                        case 'w':
                            if (Attribute_Name == StringTable.nun())
                                Width = ParseNumber(Attribute_Name, Attribute_Value);
                            break;

                        default:
                            return;
                    }
                    return;

                // Seven-letter names cover display, opacity and the view box. The view box value
                // is trimmed before ViewBoxTransform parses it.
                case 7:
                    switch (Attribute_Name[0])
                    {
                        case 'd':
                            if (Attribute_Name == StringTable.nuo())
                                Display = Attribute_Value;
                            break;

                        case 'o':
                            if (Attribute_Name == StringTable.nup())
                                Opacity = ParseNumber(Attribute_Name, Attribute_Value);
                            break;

                        case 'v':
                            if (Attribute_Name == StringTable.nuq())
                                ViewBox = new ViewBoxTransform(Attribute_Value.Trim());
                            break;

                        default:
                            return;
                    }
                    return;

                // Four-letter names are split by their first letter. The fill value is stored
                // trimmed, and the name value is stored as given.
                case 4:
                    switch (Attribute_Name[0])
                    {
                        case 'f':
                            if (Attribute_Name == StringTable.nus())
                                Fill = Attribute_Value.Trim();
                            return;

                        case 'h':
                            if (Attribute_Name == StringTable.nut())
                                FillRule = Attribute_Value.Trim();
                            break;

                        case 'n':
                            if (Attribute_Name == StringTable.nur())
                                Name = Attribute_Value;
                            break;

                        default:
                            return;
                    }
                    return;

                // Six-letter names are split by their first letter. 'q' is accepted but sets
                // nothing.
                case 6:
                    switch (Attribute_Name[0])
                    {
                        case 'h':
                            if (Attribute_Name == StringTable.nuu())
                                Height = ParseNumber(Attribute_Name, Attribute_Value);
                            return;

                        case 'o':
                            if (Attribute_Name == StringTable.nuw())
                                DashOffset = ParseNumber(Attribute_Name, Attribute_Value);
                            return;

                        case 'p':
                            // The value is split on commas and spaces, empty pieces are dropped,
                            // and each piece is parsed with the invariant culture. For "10,20
                            // 30,40" this gives [10, 20, 30, 40], a flat list with no pairing
                            // kept. Convert.ToSingle throws on a piece that is not a number.
                            if (Attribute_Name == StringTable.nux())
                                Points = Attribute_Value.Trim().Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => Convert.ToSingle(s, CultureInfo.InvariantCulture)).ToArray();
                            return;

                        case 'q':
                            return;

                        case 'r':
                            if (Attribute_Name == StringTable.nuy())
                                RotateValues = Attribute_Value.Trim().Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => Convert.ToSingle(s, CultureInfo.InvariantCulture)).ToArray();
                            return;

                        case 's':
                            if (Attribute_Name == StringTable.nuv())
                                Stroke = Attribute_Value.Trim();
                            return;

                        case 'z':
                            // The cast truncates toward zero, so 45.9 becomes 45 and -45.9 becomes
                            // -45.
                            if (Attribute_Name == StringTable.nuz())
                                Rotate = (int)ParseNumber(Attribute_Name, Attribute_Value);
                            return;

                        default:
                            return;
                    }
                
                // One-letter names set their field without any StringTable comparison. Any name
                // "d", "r", "x" or "y" lands here.
                case 1:
                    switch (Attribute_Name[0])
                    {
                        case 'd':
                            // Path data is kept as trimmed text and is not parsed here.
                            PathData = Attribute_Value.Trim();
                            return;

                        case 'r':
                            Radius = ParseNumber(Attribute_Name, Attribute_Value);
                            return;

                        case 'x':
                            X = ParseNumber(Attribute_Name, Attribute_Value);
                            return;

                        case 'y':
                            Y = ParseNumber(Attribute_Name, Attribute_Value);
                            return;

                        default:
                            return;
                    }
                
                // Twelve-letter names are told apart by their fourth character (index 3). 'm' and
                // 'n' are accepted but set nothing.
                case 12:
                    switch (Attribute_Name[3])
                    {
                        case 'e':
                            if (Attribute_Name == StringTable.nvd())
                                SpreadMethod = Attribute_Value.Trim();
                            return;

                        case 'l':
                            if (Attribute_Name == StringTable.nvc())
                                FillOpacity = ParseNumber(Attribute_Name, Attribute_Value);
                            return;

                        case 'm':
                        case 'n':
                            return;

                        case 'o':
                            if (Attribute_Name == StringTable.nva())
                                StrokeWidth = ParseNumber(Attribute_Name, Attribute_Value);
                            return;

                        case 'p':
                            if (Attribute_Name == StringTable.nvb())
                                StopOpacity = ParseNumber(Attribute_Name, Attribute_Value);
                            return;
                        default:
                            return;
                    }

 
                // Ten-letter names are split by their first letter into the stop colour and a
                // second string field, both stored trimmed.
                case 10:
                    switch (Attribute_Name[0])
                    {
                        case 's':
                            if (Attribute_Name == StringTable.nvf())
                                StopColor = Attribute_Value.Trim();
                            return;

                        case 'x':
                            if (Attribute_Name == StringTable.nve())
                                FillRule = Attribute_Value.Trim();
                            return;
                    }
                    return;

                // Nine-letter names are told apart by their second character (index 1).
                case 9:
                    switch (Attribute_Name[1])
                    {
                        case 'i':
                            if (Attribute_Name == StringTable.nvg())
                                FillRuleValue = Attribute_Value.Trim();
                            return;

                        case 'l':
                            if (Attribute_Name == StringTable.nvi())
                            {
                                // ClipPathReference becomes the first match of the StringTable
                                // pattern in the value, or the empty string when nothing matches.
                                // It is also added to ClassList, which Merge carries into merged
                                // elements.
                                ClipPathReference = Regex.Match(Attribute_Value, StringTable.nvx()).Value;
                                ClassList.Add(ClipPathReference);
                            }
                            return;

                        case 'o':
                            if (Attribute_Name == StringTable.nvh())
                                FontSize = Convert.ToInt32(ParseNumber(Attribute_Name, Attribute_Value));
                            return;

                        case 'r':
                            if (Attribute_Name == StringTable.nvj())
                            {
                                // The parsed matrix replaces Transform instead of combining with
                                // an earlier one. RawAttributes is then overwritten with text
                                // rebuilt from the matrix's affine numbers, so a later replay
                                // parses this normalised form, not the original text.
                                SvgTransform transform = new SvgTransform(Attribute_Value.Trim());
                                Transform = transform.Matrix;
                                RawAttributes[Attribute_Name] = StringTable.nvy() + string.Join(StringTable.GetString33(), transform.ToAffineArray()) + StringTable.GetString174();
                            }
                            return;
                    }
                    return;

                // Fourteen-letter names are told apart by their eighth character (index 7), giving
                // the line cap or the stroke opacity.
                case 14:
                    switch (Attribute_Name[7])
                    {
                        case 'l':
                            if (Attribute_Name == StringTable.nvk())
                                StrokeLinecap = Attribute_Value.Trim();
                            return;

                        case 'o':
                            if (Attribute_Name == StringTable.nvl())
                                StrokeOpacity = ParseNumber(Attribute_Name, Attribute_Value);
                            return;
                    }
                    return;

                case 15:
                    switch (Attribute_Name[0])
                    {
                        case 's':
                            if (Attribute_Name == StringTable.nvm())
                                StrokeLinejoin = Attribute_Value.Trim();
                            return;

                        case 't':
                            if (Attribute_Name == StringTable.nvn())
                                TextDecoration = Attribute_Value.Trim();
                            return;
                    }
                    return;

                // Seventeen-letter names are told apart by their eighth character (index 7). The
                // 'd' branch fills Values with the same comma-and-space split used for Points.
                case 17:
                    switch (Attribute_Name[7])
                    {
                        case 'd':
                            if (Attribute_Name == StringTable.nvp())
                                Values = Attribute_Value.Trim().Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => Convert.ToSingle(s, CultureInfo.InvariantCulture)).ToArray();
                            return;

                        case 'm':
                            if (Attribute_Name == StringTable.nvo())
                                MiterLimit = ParseNumber(Attribute_Name, Attribute_Value);
                            return;

                        case 't':
                            if (Attribute_Name == StringTable.nvq())
                            {
                                // This works like the transform branch but targets
                                // GradientTransform, again rewriting the raw value into its
                                // normalised affine form.
                                SvgTransform gradientTransform = new SvgTransform(Attribute_Value.Trim());
                                GradientTransform = gradientTransform.Matrix;
                                RawAttributes[Attribute_Name] = StringTable.nvy() + string.Join(StringTable.GetString33(), gradientTransform.ToAffineArray()) + StringTable.GetString174();
                            }
                            return;
                    }
                    return;

                // Eleven-letter names are told apart by their sixth character (index 5), giving
                // the font family or the font weight.
                case 11:
                    switch (Attribute_Name[5])
                    {
                        case 'f':
                            if (Attribute_Name == StringTable.nvs())
                                FontFamily = Attribute_Value.Trim();
                            return;

                        case 'w':
                            if (Attribute_Name == StringTable.nvt())
                                FontWeight = Attribute_Value.Trim();
                            return;
                    }
                    return;
                // Sixteen-letter names have a single candidate. DashArray is parsed like Points,
                // and a non-numeric piece throws.
                case 16:
                    if (Attribute_Name == StringTable.nvr())
                        DashArray = Attribute_Value.Trim().Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => Convert.ToSingle(s, CultureInfo.InvariantCulture)).ToArray();
                    return;

                case 13:
                    if (Attribute_Name == StringTable.nvu())
                        GradientUnits = Attribute_Value.Trim();
                    return;

                case 3:
                    if (Attribute_Name == StringTable.nvv())
                        PreserveAspectRatio = Attribute_Value.Trim();
                    return;

                // Nineteen-letter names have a single candidate, and ArgumentPair parses its
                // trimmed value.
                case 19:
                    if (Attribute_Name == StringTable.nvw())
                        ClipSource = new ArgumentPair(Attribute_Value.Trim());
                    return;

                default:
                    return;
            }
        }
        
        /// <summary>
        /// Every match of the StringTable pattern is removed, ignoring case, and the remaining text
        /// s is read as the number. The suffix stored in AttributeValues is the original value with
        /// s removed and then trimmed. If the pattern removes everything, the whole trimmed value
        /// is stored as the suffix and 0 is returned. IsInherited and IsNone later look at that
        /// suffix.
        /// </summary>
        private float ParseNumber(string Attribute_Name, string Attribute_Value)
        {
            string s = Regex.Replace(Attribute_Value, StringTable.nvz(), StringTable.GetString11(), RegexOptions.IgnoreCase);
            string suffix = s.Length == 0 ? Attribute_Value.Trim() : Attribute_Value.Replace(s, StringTable.GetString11()).Trim();
            AttributeValues[Attribute_Name] = suffix;
            // Convert.ToSingle uses the invariant culture and throws on text it cannot read, so a
            // malformed number aborts SetAttribute and, through it, the constructor or
            // ApplyAttributes.
            return string.IsNullOrWhiteSpace(s) ? 0f : Convert.ToSingle(s, CultureInfo.InvariantCulture);
        }
        
        /// <summary>
        /// Copies the fields one by one onto an existing element. The numbers, strings and
        /// transforms become independent copies, and ClassList and both dictionaries get their own
        /// contents.
        /// </summary>
        public void CopyTo(SvgElement Shape)
        {
            Shape.Width = Width;
            Shape.Height = Height;
            Shape.Radius = Radius;
            Shape.CenterX = CenterX;
            Shape.CenterY = CenterY;
            Shape.RadiusX = RadiusX;
            Shape.RadiusY = RadiusY;
            Shape.X = X;
            Shape.Y = Y;
            Shape.DeltaX = DeltaX;
            Shape.DeltaY = DeltaY;
            Shape.X1 = X1;
            Shape.Y1 = Y1;
            Shape.X2 = X2;
            Shape.Y2 = Y2;
            Shape.FocusX = FocusX;
            Shape.FocusY = FocusY;
            Shape.Fill = Fill;
            Shape.Stroke = Stroke;
            Shape.StrokeWidth = StrokeWidth;
            // A transform is copied only when it is not identity. Copying onto an element that
            // already has a transform therefore leaves that transform in place. Clone is not
            // affected, because a new element starts at identity.
            if (!Transform.IsIdentity) Shape.Transform = MatrixHelper.CopyMatrix(Transform);
            if (!GradientTransform.IsIdentity) Shape.GradientTransform = MatrixHelper.CopyMatrix(GradientTransform);
            Shape.FillRule = FillRule;
            // The list is cleared and refilled, so Shape keeps its own list object but ends up
            // with the same entries in the same order.
            Shape.ClassList.Clear();
            Shape.ClassList.AddRange(ClassList);
            Shape.DashOffset = DashOffset;
            Shape.StopColor = StopColor;
            Shape.StopOpacity = StopOpacity;
            Shape.Points = Points;
            Shape.FillRuleValue = FillRuleValue;
            Shape.FillOpacity = FillOpacity;
            Shape.StrokeLinecap = StrokeLinecap;
            Shape.StrokeLinejoin = StrokeLinejoin;
            Shape.MiterLimit = MiterLimit;

            Shape.DashArray = DashArray;
            Shape.Values = Values;
            Shape.StrokeOpacity = StrokeOpacity;
            Shape.Opacity = Opacity;
            Shape.FontSize = FontSize;
            Shape.FontFamily = FontFamily;
            Shape.FontWeight = FontWeight;
            Shape.RotateValues = RotateValues;
            Shape.TextDecoration = TextDecoration;
            Shape.GradientUnits = GradientUnits;
            Shape.SpreadMethod = SpreadMethod;
            // AttributeValues and RawAttributes get their own dictionaries, but Points, DashArray,
            // Values and RotateValues are shared with the source. Writing into one of these in the
            // clone also changes the original.
            Shape.AttributeValues = new Dictionary<string, string>(AttributeValues);
            Shape.ClipPathReference = ClipPathReference;
            Shape.RawAttributes = new Dictionary<string, string>(RawAttributes);
            Shape.PathData = PathData;
            Shape.Id = Id;
            Shape.Name = Name;
            Shape.Display = Display;
            Shape.ClassNames = ClassNames;
            Shape.ViewBox = ViewBox;
            Shape.PreserveAspectRatio = PreserveAspectRatio;
            Shape.ClipSource = ClipSource;
            Shape.Rotate = Rotate;
        }
        
        public bool HasId()
        {
            return !string.IsNullOrEmpty(Id);
        }
        
        public bool HasName()
        {
            return !string.IsNullOrEmpty(Name);
        }
        
        public bool HasFill()
        {
            // Lower-cases Fill before comparing it with the StringTable entry. IsSet compares the
            // same entry against the exact text instead.
            return !string.IsNullOrEmpty(Fill) && !Fill.ToLower().Equals(StringTable.ntw());
        }
        
        /// <summary>
        /// Each pair goes through SetAttribute with AddToCSS true, in the order the dictionary
        /// enumerates them. Every applied value overwrites the matching field and the matching
        /// RawAttributes entry.
        /// </summary>
        public void ApplyAttributes(Dictionary<string, string> Parameters)
        {
            foreach (string key in Parameters.Keys)
            {
                string text = Parameters[key];
                SetAttribute(key, text);
            }
        }
        
        /// <summary>
        /// A fresh element starts with identity transforms and default opacities and sizes, and
        /// CopyTo then overwrites these from this element.
        /// </summary>
        public SvgElement Clone()
        {
            SvgElement clone = new SvgElement();
            CopyTo(clone);
            return clone;
        }
        
        /// <summary>
        /// Values set on this element win, and Shape fills only those still unset here. "Unset"
        /// means an empty string, a null array, a negative opacity, or zero for StrokeWidth,
        /// MiterLimit and FontSize. Fields not listed below, such as X, Y, Width, PathData and Id,
        /// come from this element alone.
        /// </summary>
        public SvgElement Merge(SvgElement Shape)
        {
            SvgElement merged = Clone();
            if (string.IsNullOrEmpty(Fill) && !string.IsNullOrEmpty(Shape.Fill)) merged.Fill = Shape.Fill;
            if (string.IsNullOrEmpty(Stroke) && !string.IsNullOrEmpty(Shape.Stroke)) merged.Stroke = Shape.Stroke;
            if (StrokeWidth == 0f && Shape.StrokeWidth > 0f) merged.StrokeWidth = Shape.StrokeWidth;
            if (string.IsNullOrEmpty(FillRuleValue) && !string.IsNullOrEmpty(Shape.FillRuleValue)) merged.FillRuleValue = Shape.FillRuleValue;
            if (FillOpacity < 0f && Shape.FillOpacity >= 0f) merged.FillOpacity = Shape.FillOpacity;
            if (Opacity < 0f && Shape.Opacity >= 0f) merged.Opacity = Shape.Opacity;
            if (string.IsNullOrEmpty(StrokeLinecap) && !string.IsNullOrEmpty(Shape.StrokeLinecap)) merged.StrokeLinecap = Shape.StrokeLinecap;
            if (string.IsNullOrEmpty(StrokeLinejoin) && !string.IsNullOrEmpty(Shape.StrokeLinejoin)) merged.StrokeLinejoin = Shape.StrokeLinejoin;
            if (MiterLimit == 0f && Shape.MiterLimit > 0f) merged.MiterLimit = Shape.MiterLimit;
            if (StrokeOpacity < 0f && Shape.StrokeOpacity >= 0f) merged.StrokeOpacity = Shape.StrokeOpacity;
            // The arrays are taken from Shape by reference, so both elements share them
            // afterwards.
            if (DashArray == null && Shape.DashArray != null) merged.DashArray = Shape.DashArray;
            if (Values == null && Shape.Values != null) merged.Values = Shape.Values;
            if (FontSize == 0 && Shape.FontSize > 0) merged.FontSize = Shape.FontSize;
            if (string.IsNullOrEmpty(FontFamily) && !string.IsNullOrEmpty(Shape.FontFamily)) merged.FontFamily = Shape.FontFamily;
            if (string.IsNullOrEmpty(FontWeight) && !string.IsNullOrEmpty(Shape.FontWeight)) merged.FontWeight = Shape.FontWeight;
            if (string.IsNullOrEmpty(TextDecoration) && !string.IsNullOrEmpty(Shape.TextDecoration)) merged.TextDecoration = Shape.TextDecoration;
            // Shape's classes are added after this element's own, keeping their order and skipping
            // any already present.
            if (Shape.ClassList.Count() > 0)
            {
                foreach (string value in Shape.ClassList)
                {
                    if (!merged.ClassList.Contains(value)) merged.ClassList.Add(value);
                }
            }

            // SKMatrix.PostConcat(other) returns other times this, so the merged matrix applies
            // this element's transform first and Shape's after it. For example, with this element
            // translating by (5,0) and Shape scaling by 2, the point (1,0) goes to (6,0) and then
            // to (12,0).
            if (!Shape.Transform.IsIdentity)
            {
                if (Transform.IsIdentity)
                    merged.Transform = MatrixHelper.CopyMatrix(Shape.Transform);
                else
                {
                    SKMatrix mtrx = MatrixHelper.CopyMatrix(Transform);
                    mtrx = mtrx.PostConcat(Shape.Transform);
                    merged.Transform = mtrx;
                }
            }
            return merged;
        }
        
        /// <summary>
        /// Replays Shape's raw attributes through SetAttribute without checking what is already
        /// set. Shape's values overwrite this element's for every name Shape recorded, unlike
        /// Merge, which only fills gaps.
        /// </summary>
        public void InheritRawAttributes(SvgElement Shape)
        {
            ApplyAttributes(Shape.RawAttributes);
        }
        
        /// <summary>
        /// Splits only on the space character, so a tab-separated list stays one entry. Returns an
        /// empty list when ClassNames is null or empty.
        /// </summary>
        public List<string> GetClassNames()
        {
            List<string> list = new List<string>();
            if (string.IsNullOrEmpty(ClassNames))
            {
                return list;
            }
            string[] array = ClassNames.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string item in array)
            {
                list.Add(item.Trim());
            }
            return list;
        }
        
        /// <summary>
        /// Class rules come only from the registry's last element, and only when it is a
        /// StyleSheetElement. Each class is looked up under the StringTable prefix plus its name.
        /// Matching rules are applied in ClassNames order, so a later class overrides an earlier
        /// one.
        /// </summary>
        public void ApplyClassStyles(ElementRegistry Document)
        {
            if (string.IsNullOrEmpty(ClassNames))
            {
                return;
            }
            string[] array = ClassNames.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            StyleSheetElement styleSheet = (object)Document.LastElement as StyleSheetElement;
            // The copy is taken before any rule writes into RawAttributes. Replaying it after the
            // rules lets the element's own attributes override class values, and ApplyAttributes
            // walks the copy rather than the dictionary that SetAttribute is writing.
            Dictionary<string, string> dictionary = new Dictionary<string, string>(RawAttributes);
            string value = Id;
            foreach (string text in array)
            {
                if (text.Length == 0)
                {
                    continue;
                }
                string key = StringTable.GetString55() + text;
                if (styleSheet != null && styleSheet.HasRule(key))
                {
                    SvgElement shape = styleSheet.GetRule(key);
                    ApplyAttributes(shape.RawAttributes);
                }
            }
            // This replay runs even when no stylesheet or rule was found, which reapplies the
            // element's own attributes unchanged.
            ApplyAttributes(dictionary);
            // Restores Id in case a rule's raw attributes carried a different one.
            Id = value;
        }
        
        /// <summary>
        /// Returns true when ParseNumber recorded no suffix for Key, or when the suffix is empty or
        /// equals the StringTable entry. Only ParseNumber writes AttributeValues, so a key handled
        /// only as a string always counts as inherited.
        /// </summary>
        public bool IsInherited(string Key)
        {
            if (!AttributeValues.ContainsKey(Key))
            {
                return true;
            }
            string obj = AttributeValues[Key];
            return obj.Length == 0 || obj.Equals(StringTable.nwa());
        }
        
        /// <summary>
        /// Returns false when no suffix was recorded, and otherwise checks for an exact,
        /// case-sensitive match.
        /// </summary>
        public bool IsNone(string Key)
        {
            if (!AttributeValues.ContainsKey(Key))
            {
                return false;
            }
            return AttributeValues[Key].Equals(StringTable.nwb());
        }
        
        public bool HasClipPath()
        {
            return !string.IsNullOrEmpty(ClipPathReference);
        }
        
        /// <summary>
        /// Returns transparent when the colour is unset. A colour that starts with the StringTable
        /// prefix is read by SKColor.Parse, and any other colour by SvgUtilities.ParseColor.
        /// </summary>
        public SKColor ResolveColor(string Color, float Opacity)
        {
            if (!IsSet(Color))
            {
                return SKColors.Transparent;
            }
            if (!Color.Contains(StringTable.nwc()))
            {
                SKColor result = (Color.StartsWith(StringTable.nwd()) ? SKColor.Parse(Color) : SvgUtilities.ParseColor(Color));
                // The Opacity argument sets the alpha directly. For example, 0.5 gives 127.5,
                // which Convert.ToInt32 rounds to the even value 128.
                if (Opacity >= 0f)
                {
                    result = result.WithAlpha((byte)Convert.ToInt32(Opacity * 255f));
                }
                // The element-wide Opacity then replaces that alpha instead of multiplying it.
                // With a fill opacity of 0.5 and an Opacity of 0.2, the final alpha is 51.
                if (this.Opacity >= 0f)
                {
                    result = (result = result.WithAlpha((byte)Convert.ToInt32(this.Opacity * 255f)));
                }
                return result;
            }
            return SKColors.Green;
        }
        
        /// <summary>
        /// Compares the exact text, so a different letter case of the same entry counts as set.
        /// </summary>
        public static bool IsSet(string Color)
        {
            return !string.IsNullOrEmpty(Color) && !Color.Equals(StringTable.ntw());
        }
        
        public static bool IsUrl(string Color)
        {
            // A null Color throws here, unlike IsSet, which handles null.
            return Color.StartsWith(StringTable.nwe());
        }
        
        public static string ExtractUrlId(string Color)
        {
            // Takes the pattern's first capture group, trims it and drops its first character.
            // When the pattern does not match, the group is empty and Substring(1) throws
            // ArgumentOutOfRangeException.
            return Regex.Match(Color, StringTable.nwf()).Groups[1].Value.Trim().Substring(1);
        }
        
        /// <summary>
        /// Fill, stroke and stop colours each pair their colour string with their own opacity
        /// field, and the element Opacity is applied on top of each.
        /// </summary>
        public SKColor FillColor()
        {
            return ResolveColor(Fill, FillOpacity);
        }
        
        public SKColor StrokeColor()
        {
            return ResolveColor(Stroke, StrokeOpacity);
        }
        
        public SKColor StopColorValue()
        {
            return ResolveColor(StopColor, StopOpacity);
        }
        
        /// <summary>
        /// Only the StringTable weight value, compared case-insensitively, selects bold. Any other
        /// weight, numeric ones included, gives the normal style.
        /// </summary>
        public SKTypeface GetTypeface()
        {
            SKFontStyle fontStyle = SKFontStyle.Normal;
            if (!string.IsNullOrEmpty(FontWeight) && FontWeight.ToLower().Equals(StringTable.nwg())) { fontStyle = SKFontStyle.Bold; }
            return SKTypeface.FromFamilyName(FontFamily, fontStyle);
        }
        
        /// <summary>
        /// MeasureText fills bounds with the text's bounding box relative to the drawing origin.
        /// Only the size is returned, so the box's offset from the baseline is lost; GetTextBounds
        /// keeps it.
        /// </summary>
        public SKSize MeasureTextSize(string Text, SKPaint Paint)
        {
            SKRect bounds = default(SKRect);
            Paint.MeasureText(Text, ref bounds);
            return bounds.Size;
        }
        
        public SKRect GetTextBounds(string Text, SKPaint Paint)
        {
            return MeasureText(Text, Paint, default(SKRect));
        }
        
        /// <summary>
        /// Paint.MeasureText overwrites Bounds, so the rectangle passed in only supplies storage
        /// and its incoming values do not matter.
        /// </summary>
        public SKRect MeasureText(string Text, SKPaint Paint, SKRect Bounds)
        {
            Paint.MeasureText(Text, ref Bounds);
            return Bounds;
        }
        
        /// <summary>
        /// PostConcat makes the new Matrix apply first and the existing Transform after it. When
        /// the existing Transform is identity or all zeros, it is simply replaced by a copy of
        /// Matrix.
        /// </summary>
        public void ApplyTransform(SKMatrix Matrix)
        {
            SKMatrix matrix = MatrixHelper.CopyMatrix(Matrix);
            if (!Transform.IsIdentity && !Transform.Equals(SKMatrix.Empty))
            {
                matrix = matrix.PostConcat(Transform);
            }
            Transform = matrix;
        }
        
        public SKMatrix GetTransform()
        {
            // SKMatrix.Empty is all zeros. Returning identity in that case stops a zeroed matrix
            // from collapsing every point to the origin.
            if (!Transform.Equals(SKMatrix.Empty))
            {
                return Transform;
            }
            return SKMatrix.CreateIdentity();
        }
        
        public SKStrokeCap GetStrokeCap()
        {
            // The value is trimmed and lower-cased before comparison. A missing or unknown value
            // gives Butt. The same StringTable entry that selects Round here also selects Round in
            // GetStrokeJoin.
            string value = string.IsNullOrEmpty(StrokeLinecap) ? StringTable.GetString11() : StrokeLinecap.Trim().ToLower();
            if (value == StringTable.nwh())
                return SKStrokeCap.Butt;
            if (value == StringTable.nwi())
                return SKStrokeCap.Round;
            if (value == StringTable.nwj())
                return SKStrokeCap.Square;
            return SKStrokeCap.Butt;
        }
        
        public SKStrokeJoin GetStrokeJoin()
        {
            // Uses the same trim and lower-case rule as GetStrokeCap. A missing or unknown value
            // gives Miter.
            string value = string.IsNullOrEmpty(StrokeLinejoin) ? StringTable.GetString11() : StrokeLinejoin.Trim().ToLower();
            if (value == StringTable.nwk())
                return SKStrokeJoin.Miter;
            if (value == StringTable.nwi())
                return SKStrokeJoin.Round;
            if (value == StringTable.nwl())
                return SKStrokeJoin.Bevel;
            return SKStrokeJoin.Miter;
        }
        
        public bool HasFillRule()
        {
            // Lower-cases FillRuleValue before comparing it with the same entry that HasFill and
            // IsSet test against.
            return !string.IsNullOrEmpty(FillRuleValue) && !FillRuleValue.ToLower().Equals(StringTable.ntw());
        }
        
        public SKPathFillType GetFillType()
        {
            // Only the first StringTable value selects EvenOdd. The second value, an unknown value
            // and a missing value all give Winding.
            string value = string.IsNullOrEmpty(FillRuleValue) ? StringTable.GetString11() : FillRuleValue.Trim().ToLower();
            if (value == StringTable.nwm())
                return SKPathFillType.EvenOdd;
            if (value == StringTable.nwn())
                return SKPathFillType.Winding;
            return SKPathFillType.Winding;
        }
        
        public SKShaderTileMode GetTileMode()
        {
            // Follows the same trim and lower-case rule as the other mapping getters, applied to
            // SpreadMethod.
            string value = string.IsNullOrEmpty(SpreadMethod) ? StringTable.GetString11() : SpreadMethod.Trim().ToLower();
            if (value == StringTable.nwo())
                return SKShaderTileMode.Clamp;
            if (value == StringTable.nwp())
                return SKShaderTileMode.Mirror;
            if (value == StringTable.nwq())
                return SKShaderTileMode.Repeat;
            // An unknown or missing value falls back to clamp.
            return SKShaderTileMode.Clamp;
        }

    }
}
