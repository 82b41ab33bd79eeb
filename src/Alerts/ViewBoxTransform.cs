/*
 * Turns SVG-style path and transform text into data SkiaSharp can draw, and lays out text from
 * glyph shapes held in an SVG. PathBuilder builds path commands up as a string, and its static
 * TranslatePath shifts parsed (command, values) segments by an offset. SvgTransform reads a
 * transform attribute into component fields and an SKMatrix, and ViewBoxTransform maps a viewBox
 * onto a target size. TextLayout loads one path per character from an SVG and uses TranslatePath
 * to move each one so it starts at x = 0. It then places moved copies side by side in a new or
 * existing renderer, so Load must run before LayoutText or PlaceText, and the constructor ensures
 * that.
 */
namespace Alerts{using System;using System.Drawing;using System.Linq;class PathBuilder{private string path=Support.StringTable.GetString11();
/// <summary>
/// The constructor overwrites the field's initial text with the formatted start point, and each
/// Append method concatenates one formatted command onto it, so commands come out in call order and
/// ToString returns them all.
/// </summary>
public PathBuilder(SkiaSharp.SKPoint start){path=string.Format(Support.StringTable.GetString737(),start.X,start.Y);}public void AppendClose(){path+=Support.StringTable.GetString738();}
/// <summary>
/// The absolute flag only chooses between two command strings; the coordinates are formatted
/// unchanged either way, so a relative point must already hold an offset from the previous point.
/// </summary>
public void AppendLine(SkiaSharp.SKPoint point,bool absolute=true){string command=absolute?Support.StringTable.GetString62():Support.StringTable.GetString61();path+=string.Format(Support.StringTable.GetString739(),command,point.X,point.Y);}
/// <summary>
/// AppendHorizontal and AppendVertical share one format string and carry a single coordinate
/// instead of a pair.
/// </summary>
public void AppendHorizontal(float value,bool absolute=true){string command=absolute?Support.StringTable.GetString741():Support.StringTable.GetString740();path+=string.Format(Support.StringTable.GetString742(),command,value);}
public void AppendVertical(float value,bool absolute=true){string command=absolute?Support.StringTable.GetString744():Support.StringTable.GetString743();path+=string.Format(Support.StringTable.GetString742(),command,value);}
public void AppendSmoothCurve(SkiaSharp.SKPoint point,bool absolute=true){string command=absolute?Support.StringTable.GetString745():Support.StringTable.GetString60();path+=string.Format(Support.StringTable.GetString739(),command,point.X,point.Y);}
public override string ToString(){return path;}
/// <summary>
/// Returns new segments in which every absolute command's coordinates are shifted by (dx, dy),
/// while relative commands are copied as they are because their numbers are offsets from the
/// previous point. Unknown command letters are copied unchanged. Example: ("L", [3, 4]) with dx =
/// 10, dy = -1 becomes ("L", [13, 3]).
/// </summary>
public static System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string,float[]>> TranslatePath(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string,float[]>> segments,float dx,float dy){
float currentX=0f,currentY=0f,startX=0f,startY=0f,lastX=0f,lastY=0f;
System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string,float[]>> result=new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string,float[]>>();
// Each values array is cloned, so the caller's segments are never edited. The clone is added to
// the result before the switch changes it, and the changes still show there because the list holds
// the same array reference.
foreach(var segment in segments){string command=segment.Key;float[] values=(float[])segment.Value.Clone();result.Add(new System.Collections.Generic.KeyValuePair<string,float[]>(command,values));
// Each case indexes values directly, so a segment with fewer numbers than its command needs throws
// IndexOutOfRangeException.
switch(command){case"M":startX=values[0];startY=values[1];currentX=startX+dx;currentY=startY+dy;values[0]=currentX;values[1]=currentY;break;
case"m":startX=values[0]+currentX;startY=values[1]+currentY;currentX=startX;currentY=startY;break;
case"Z":currentX=startX;currentY=startY;break;
case"z":currentX=startX;currentY=startY;break;
case"L":lastX=values[0];lastY=values[1];currentX=lastX+dx;currentY=lastY+dy;values[0]=currentX;values[1]=currentY;break;
case"l":lastX=values[0]+currentX;lastY=values[1]+currentY;currentX=lastX;currentY=lastY;break;
// Horizontal and vertical lines carry one number, so H takes only dx and V only dy.
case"H":lastX=values[0];currentX=lastX+dx;values[0]=currentX;break;
case"h":lastX=values[0]+currentX;currentX=lastX;break;
case"V":lastY=values[0];currentY=lastY+dy;values[0]=currentY;break;
case"v":lastY=values[0]+currentY;currentY=lastY;break;
// Curves shift every control point as well as the end point, so Q and S move two pairs and C moves
// three.
case"Q":values[0]+=dx;values[1]+=dy;values[2]+=dx;values[3]+=dy;lastX=values[2];lastY=values[3];currentX=lastX;currentY=lastY;break;
case"q":lastX=values[2]+currentX;lastY=values[3]+currentY;currentX=lastX;currentY=lastY;break;
case"C":values[0]+=dx;values[1]+=dy;values[2]+=dx;values[3]+=dy;values[4]+=dx;values[5]+=dy;lastX=values[4];lastY=values[5];currentX=lastX;currentY=lastY;break;
case"c":lastX=values[4]+currentX;lastY=values[5]+currentY;currentX=lastX;currentY=lastY;break;
case"S":values[0]+=dx;values[1]+=dy;values[2]+=dx;values[3]+=dy;lastX=values[2];lastY=values[3];currentX=lastX;currentY=lastY;break;
case"s":lastX=values[2]+currentX;lastY=values[3]+currentY;currentX=lastX;currentY=lastY;break;
case"T":values[0]+=dx;values[1]+=dy;lastX=values[0];lastY=values[1];currentX=lastX;currentY=lastY;break;
case"t":lastX=values[0]+currentX;lastY=values[1]+currentY;currentX=lastX;currentY=lastY;break;
// In an arc the first five numbers are the radii, the axis rotation and two flags, which must not
// move; only the end point at indices 5 and 6 is shifted.
case"A":values[5]+=dx;values[6]+=dy;lastX=values[5];lastY=values[6];currentX=lastX;currentY=lastY;break;
case"a":lastX=values[5]+currentX;lastY=values[6]+currentY;currentX=lastX;currentY=lastY;break;}}return result;}
}class SvgTransform {private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<String,int>> order=new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<String,int>>();
/// <summary>
/// Each component field stays 0 unless its text is present. The order list records where each
/// operation appeared, so BuildMatrix can replay the operations in text order.
/// </summary>
public float TranslateX,TranslateY,RotateAngle,RotateCenterX,RotateCenterY,ScaleX,ScaleY,SkewX,SkewY;public SkiaSharp.SKMatrix Matrix;
/// <summary>
/// The copy shares the same order list instance as the source, while the float fields and the
/// matrix, all value types, are copied.
/// </summary>
public SvgTransform(SvgTransform other){TranslateX=other.TranslateX;TranslateY=other.TranslateY;RotateAngle=other.RotateAngle;RotateCenterX=other.RotateCenterX;RotateCenterY=other.RotateCenterY;ScaleX=other.ScaleX;ScaleY=other.ScaleY;SkewX=other.SkewX;SkewY=other.SkewY;order=other.order;Matrix=other.Matrix;}
/// <summary>
/// IndexOf gives -1 for a missing operation, so absent entries keep a negative position.
/// </summary>
public SvgTransform(string transform){order.Add(new System.Collections.Generic.KeyValuePair<String,int>(Support.StringTable.GetString746(),transform.IndexOf(Support.StringTable.GetString746())));
order.Add(new System.Collections.Generic.KeyValuePair<String,int>(Support.StringTable.GetString666(),transform.IndexOf(Support.StringTable.GetString666())));
order.Add(new System.Collections.Generic.KeyValuePair<String,int>(Support.StringTable.GetString747(),transform.IndexOf(Support.StringTable.GetString747())));
// For the last two entries, the stored key and the searched text are different strings;
// BuildMatrix treats either stored key as the one skew step.
order.Add(new System.Collections.Generic.KeyValuePair<String,int>(Support.StringTable.GetString748(),transform.IndexOf(Support.StringTable.GetString749())));
order.Add(new System.Collections.Generic.KeyValuePair<String,int>(Support.StringTable.GetString750(),transform.IndexOf(Support.StringTable.GetString751())));
// Sorting by position puts the -1 entries first and the rest in the order they appear in the text.
// Ties between absent entries do not matter because those entries are skipped.
order.Sort((left,right)=>left.Value.CompareTo(right.Value));
// When the matrix form is present, the component fields are not parsed and BuildMatrix is not run,
// so Matrix holds exactly the six given numbers.
if(transform.Contains(Support.StringTable.GetString752())){System.Text.RegularExpressions.Regex matrixRegex=new System.Text.RegularExpressions.Regex(Support.StringTable.GetString753(),System.Text.RegularExpressions.RegexOptions.IgnoreCase);
float[]values=matrixRegex.Match(transform).Groups[1].Value.Split(new char[]{' ',','},StringSplitOptions.RemoveEmptyEntries).Select(value=>Convert.ToSingle(value,System.Globalization.CultureInfo.InvariantCulture)).ToArray();
// The numbers a b c d e f are placed row-major as [a c e; b d f; 0 0 1], the SVG matrix layout,
// and fewer than six numbers throw IndexOutOfRangeException. ToAffineArray reverses this ordering.
Matrix=new SkiaSharp.SKMatrix(new float[]{values[0],values[2],values[4],values[1],values[3],values[5],0f,0f,1f});}
else{if(transform.Contains(Support.StringTable.GetString746())){System.Text.RegularExpressions.Regex translateRegex=new System.Text.RegularExpressions.Regex(Support.StringTable.GetString754());System.Text.RegularExpressions.Match
match=translateRegex.Match(transform);TranslateX=Convert.ToSingle(match.Groups[1].Value,System.Globalization.CultureInfo.InvariantCulture);TranslateY=Convert.ToSingle(match.Groups[2].Value,System.Globalization.CultureInfo.InvariantCulture);}
if(transform.Contains(Support.StringTable.GetString666())){System.Text.RegularExpressions.Regex rotateRegex=new System.Text.RegularExpressions.Regex(Support.StringTable.GetString755());
string[]rotateValues=rotateRegex.Match(transform).Groups[1].Value.ToString().Split(new char[]{',',' '},StringSplitOptions.RemoveEmptyEntries);
// An angle alone leaves the centre at 0,0; when more values follow, both the second and the third
// are read.
RotateAngle=Convert.ToSingle(rotateValues[0],System.Globalization.CultureInfo.InvariantCulture);if(rotateValues.Length>1){RotateCenterX=Convert.ToSingle(rotateValues[1],System.Globalization.CultureInfo.InvariantCulture);RotateCenterY=Convert.ToSingle(rotateValues[2],System.Globalization.CultureInfo.InvariantCulture);}}
if(transform.Contains(Support.StringTable.GetString747())){System.Text.RegularExpressions.Regex scaleRegex=new System.Text.RegularExpressions.Regex(Support.StringTable.GetString756());
string[]scaleValues=scaleRegex.Match(transform).Groups[1].Value.ToString().Split(new char[]{',',' '},StringSplitOptions.RemoveEmptyEntries);
// A single scale number is used for both axes, so one value of 2 gives ScaleX = ScaleY = 2.
ScaleX=Convert.ToSingle(scaleValues[0],System.Globalization.CultureInfo.InvariantCulture);ScaleY=ScaleX;if(scaleValues.Length>1){ScaleY=Convert.ToSingle(scaleValues[1],System.Globalization.CultureInfo.InvariantCulture);}}
if(transform.Contains(Support.StringTable.GetString749())){System.Text.RegularExpressions.Regex skewXRegex=new System.Text.RegularExpressions.Regex(Support.StringTable.GetString757());
string[]skewXValues=skewXRegex.Match(transform).Groups[1].Value.ToString().Split(new char[]{',',' '},StringSplitOptions.RemoveEmptyEntries);SkewX=Convert.ToSingle(skewXValues[0],System.Globalization.CultureInfo.InvariantCulture);}
if(transform.Contains(Support.StringTable.GetString751())){System.Text.RegularExpressions.Regex skewYRegex=new System.Text.RegularExpressions.Regex(Support.StringTable.GetString758());
// Only this component path builds Matrix from the parsed fields.
string[]skewYValues=skewYRegex.Match(transform).Groups[1].Value.ToString().Split(new char[]{',',' '},StringSplitOptions.RemoveEmptyEntries);SkewY=Convert.ToSingle(skewYValues[0],System.Globalization.CultureInfo.InvariantCulture);}Matrix=BuildMatrix();}}
/// <summary>
/// Starts from identity and applies each present operation through MatrixHelper in the sorted text
/// order, so changing the sort changes the result for combined transforms. Both skew keys share one
/// step that uses SkewX and SkewY together at the position of whichever comes first. skewApplied
/// makes that step run at most once. The result is also stored in Matrix.
/// </summary>
public SkiaSharp.SKMatrix BuildMatrix(){SkiaSharp.SKMatrix matrix=SkiaSharp.SKMatrix.CreateIdentity();bool skewApplied=false;foreach(var entry in order){if(entry.Value>=0){
if(entry.Key.Equals(Support.StringTable.GetString746())){matrix=MatrixHelper.PreTranslate(matrix,TranslateX,TranslateY);}
else if(entry.Key.Equals(Support.StringTable.GetString666())){matrix=MatrixHelper.PreRotateDegreesAbout(matrix,RotateAngle,RotateCenterX,RotateCenterY);}
else if(entry.Key.Equals(Support.StringTable.GetString747())){matrix=MatrixHelper.PreScale(matrix,ScaleX,ScaleY);}
else if(entry.Key.Equals(Support.StringTable.GetString748())||entry.Key.Equals(Support.StringTable.GetString750())){if(!skewApplied){skewApplied=true;matrix=MatrixHelper.PreSkew(matrix,SkewX,SkewY);}}}}Matrix=matrix;return
matrix;}public SvgTransform Clone(){return new SvgTransform(this);}
/// <summary>
/// By SkiaSharp's concat rules the result is Matrix × other.Matrix, so a point is mapped by other
/// first and then by this transform. Only the copy's Matrix changes; its component fields still
/// describe this instance.
/// </summary>
public SvgTransform CombineWith(SvgTransform other){SvgTransform copy=Clone();SkiaSharp.SKMatrix combined=SkiaSharp.SKMatrix.CreateIdentity();combined=combined.PostConcat(Matrix);combined=combined.PreConcat(other.Matrix);copy.Matrix=combined;return copy;}
/// <summary>
/// GetValues yields row-major [scaleX, skewX, transX, skewY, scaleY, transY, three perspective
/// values]; picking indices 0, 3, 1, 4, 2, 5 returns the SVG order a b c d e f.
/// </summary>
public float[] ToAffineArray(){float[] values=new float[9];Matrix.GetValues(values);return new float[]{values[0],values[3],values[1],values[4],values[2],values[5]};}}
/// <summary>
/// An empty string leaves all four fields 0. Otherwise at least four numbers separated by commas or
/// spaces are required, read with the invariant culture, and any after the fourth are ignored.
/// </summary>
class ViewBoxTransform {public float MinX,MinY,Width,Height;public ViewBoxTransform(string viewBox){if(viewBox.Length==0){return;}var parts=viewBox.Split(new char[]{',',' '},StringSplitOptions.RemoveEmptyEntries);
MinX=Convert.ToSingle(parts[0],System.Globalization.CultureInfo.InvariantCulture);MinY=Convert.ToSingle(parts[1],System.Globalization.CultureInfo.InvariantCulture);Width=Convert.ToSingle(parts[2],System.Globalization.CultureInfo.InvariantCulture);Height=Convert.ToSingle(parts[3],System.Globalization.CultureInfo.InvariantCulture);}
/// <summary>
/// When the target size differs from the viewBox size, a shift by the negated minimum is combined
/// with a per-axis stretch that need not keep the aspect ratio; viewBox 10 20 50 25 into 100×100
/// gives scaleX 2 and scaleY 4. Equal sizes need only the shift, and equal sizes with a zero
/// minimum give the identity.
/// </summary>
public SkiaSharp.SKMatrix ComputeFitMatrix(float width,float height){if(width!=Width||height!=Height){float scaleX=Math.Abs(width/Width),scaleY=Math.Abs(height/Height);return MatrixHelper.PostScale(MatrixHelper.PostTranslate(SkiaSharp.SKMatrix.Identity,-MinX,-MinY),scaleX,scaleY);}
else if(MinX!=0f||MinY!=0f){return MatrixHelper.PostTranslate(SkiaSharp.SKMatrix.Identity,-MinX,-MinY);}else{return SkiaSharp.SKMatrix.Identity;}}}
/// <summary>
/// Load sets these three values, and they drive the spacing, the advance for the special character
/// and the output height.
/// </summary>
class TextLayout {private float maxGlyphHeight,maxGlyphWidth,averageGlyphWidth;
private System.Collections.Generic.Dictionary<string,System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string,float[]>>> glyphPaths=new System.Collections.Generic.Dictionary<string,System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string,float[]>>>();
private System.Collections.Generic.Dictionary<string,float> glyphWidths=new System.Collections.Generic.Dictionary<string,float>();
/// <summary>
/// spacing holds its default only until Load recomputes it; scale and the id prefix are written
/// into every created path element.
/// </summary>
private int spacing=4;private string idPrefix=Support.StringTable.GetString259(),idSuffix=Support.StringTable.GetString259();private float scale=2f;
public int GetSpacing(){return spacing;}public void SetSpacing(int value){spacing=value;}
public string GetIdPrefix(){return idPrefix;}public void SetIdPrefix(string value){idPrefix=value;}
public string GetIdSuffix(){return idSuffix;}public void SetIdSuffix(string value){idSuffix=value;}
public float GetScale(){return scale;}public void SetScale(float value){scale=value;}
public TextLayout(string svg,string characters){Load(svg,characters);}
/// <summary>
/// Clears only the two dictionaries. The three glyph size fields are not reset, so after a second
/// Load their maxima still include the earlier glyph set.
/// </summary>
public void Load(string svg,string characters){glyphPaths.Clear();glyphWidths.Clear();SvgRenderer renderer=new SvgRenderer(svg);var glyphs=renderer.GetRootElement().FindByName(Support.StringTable.GetString730());
// Glyph i is paired with characters[i], so characters must be at least as long as the number of
// matched elements. Each match must be a path element for GetBounds to be reached, and a repeated
// character keeps its last glyph.
int count=glyphs.Count;renderer.GetRootElement().UpdateTransformTree();float totalWidth=0;for(int i=0;i<count;i++){string character=characters[i].ToString();Svg.Elements.PathElement glyph=glyphs[i] as Svg.Elements.PathElement;
// Shifting by -bounds.Left makes every stored glyph start at x = 0, so layout only has to add the
// running offset. Spacing then becomes a sixth of the average width, truncated, but at least 2: an
// average of 30 gives 5, and an average of 9 gives 2.
var bounds=glyph.GetBounds();glyphWidths[character]=bounds.Width;glyphPaths[character]=PathBuilder.TranslatePath(glyph.GetSegments(),-bounds.Left,0f);maxGlyphHeight=Math.Max(maxGlyphHeight,bounds.Height);maxGlyphWidth=Math.Max(maxGlyphWidth,
bounds.Width);totalWidth+=bounds.Width;}averageGlyphWidth=totalWidth/count;SetSpacing(Math.Max(2,(int)(averageGlyphWidth/6f)));}
/// <summary>
/// Builds a fresh renderer with one path per known character, laid left to right from one spacing
/// unit in. With spacing 5 and widths 20 and 30, the glyphs start at 5 and 30, and the final offset
/// is 65.
/// </summary>
public SvgRenderer LayoutText(string text){int length=text.Length;SvgRenderer result=new SvgRenderer(Support.StringTable.GetString759());float offset=GetSpacing();
// The special character from the string table advances by a quarter of the widest glyph without
// drawing anything; characters with no glyph are skipped with no advance.
for(int i=0;i<length;i++){string character=text[i].ToString();if(character.Equals(Support.StringTable.GetString27())){offset+=maxGlyphWidth/4f;}else if(glyphWidths.ContainsKey(character)){var width=glyphWidths[character];var segments=glyphPaths[character];
// The new element's own segments are replaced by the stored glyph moved right by the current
// offset.
var path=(Svg.Elements.PathElement)result.GetRootElement().AddChild(string.Format(Support.StringTable.GetString760(),GetIdPrefix(),GetScale()));path.GetSegments().Clear();path.GetSegments().AddRange(PathBuilder.TranslatePath(segments,offset,0f));offset+=width+GetSpacing();}}
// The two root attributes receive the total advance, trailing spacing included, and the tallest
// glyph plus one spacing unit above and below.
result.GetRootElement().SetAttribute(Support.StringTable.GetString655(),offset);result.GetRootElement().SetAttribute(Support.StringTable.GetString662(),maxGlyphHeight+GetSpacing()*2);return result;}
/// <summary>
/// Lays the text into a new group under the given renderer's root as LayoutText does. It then
/// scales the group uniformly to fit the area less padding on each side and puts it at area.Left
/// plus padding, centred vertically.
/// </summary>
public SvgElement2 PlaceText(string text,SvgRenderer renderer,SkiaSharp.SKRect area,Welnora.SVGraphics.SVGContentAlignment
 alignment,int padding=10){var group=renderer.GetRootElement().AddChild(Support.StringTable.GetString761());int length=text.Length;float offset=GetSpacing();float firstOffset=-1f;for(int i=0;i<length;i++){string character=text[i].ToString();
// firstOffset records the blank advance before the first drawn glyph. It is 0 when the text starts
// with a glyph, a quarter of the widest glyph for each leading special character otherwise, and -1
// if no glyph is drawn.
if(character.Equals(Support.StringTable.GetString27())){offset+=maxGlyphWidth/4f;}else if(glyphWidths.ContainsKey(character)){if(firstOffset<0f){firstOffset=offset-GetSpacing();}var width=glyphWidths[character];var segments=glyphPaths[character];
var path=(Svg.Elements.PathElement)group.AddChild(string.Format(Support.StringTable.GetString762(),GetIdPrefix(),GetScale(),GetScale()));path.GetSegments().Clear();path.GetSegments().AddRange(PathBuilder.TranslatePath(segments,offset,0f));offset+=width+GetSpacing();}}
// The smaller ratio keeps both dimensions inside the area: area 200×60, padding 10, bounds 90×20
// and firstOffset 0 give min(180/90, 40/20) = 2. The leading blank is counted in the width so it
// scales with the glyphs.
group.UpdateTransformTree();var bounds=group.GetClippedBounds();float factor=Math.Min((area.Width-padding*2)/(bounds.Width+firstOffset),(area.Height-padding*2)/bounds.Height);
group.ResizeAligned(factor,factor,Welnora.SVGraphics.SVGContentAlignment.TopLeft,true);
// The left anchor is pushed right by the scaled leading blank, so leading special characters still
// show as space before the first glyph.
group.Align(area.Left+padding+factor*firstOffset,area.MidY,Welnora.SVGraphics.SVGContentAlignment.MiddleLeft,true);return group;}}}
