/*
 * Provides frame-based animation segments, a Newton root finder and conversions between
 * System.Drawing and SkiaSharp types. A TimelineSegment maps a global frame to local time on its
 * easing timeline. LinearSegment turns the eased value into an offset along a straight line, and
 * TransformAt adds that offset to a matrix. NewtonSolver iterates on a caller-supplied function
 * that returns a value and its derivative together. DrawingConversions copies points, rectangles
 * and sizes field by field, and moves pixels between GDI+ bitmaps and Skia images through one
 * pixmap copy routine.
 */
using System;using SkiaSharp;namespace Alerts{abstract class TimelineSegment {public int Start,Duration,End;public Charting.BezierEasingBase Timeline;
public TimelineSegment(int start,int duration,Charting.BezierEasingBase timeline){Start=start;Duration=duration;Timeline=timeline;End=start+duration;}
/// <summary>
/// Frames are shifted by Start, so the timeline always sees local time; frame 25 on a segment
/// starting at 20 is evaluated at 5.
/// </summary>
public float ValueAt(int frame){return Timeline.ValueAt(frame-Start);}
/// <summary>
/// Duration is kept at least 1 even when end is at or before Start. The timeline is rebuilt with
/// the new duration, the given value and its existing output minimum and maximum.
/// </summary>
public void SetRange(int end,int value){End=end;Duration=Math.Max(1,end-Start);Timeline.Build(Duration,value,Timeline.OutputMin(),Timeline.OutputMax());}
/// <summary>
/// Unlike SetRange, this only rebuilds the timeline; Start, Duration and End keep their values.
/// </summary>
public void SetEnd(int value){Timeline.Build(Duration,value,Timeline.OutputMin(),Timeline.OutputMax());}
/// <summary>
/// Has no upper bound, so a segment stays active after End.
/// </summary>
public bool IsActiveAt(int frame){return frame>=Start;}}}
namespace Svg.Elements {using System;class LinearSegment:Alerts.TimelineSegment {private SkiaSharp.SKPoint startPoint,endPoint;
public LinearSegment(int start,int duration,Charting.BezierEasingBase timeline,SkiaSharp.SKPoint from,SkiaSharp.SKPoint to):base(start,duration,timeline){startPoint=from;endPoint=to;}
public SkiaSharp.SKPoint PointAt(int frame){return ComputePoint(frame);}
public SkiaSharp.SKMatrix TransformAt(SkiaSharp.SKMatrix matrix,int frame){SkiaSharp.SKPoint point=ComputePoint(frame);return Alerts.MatrixHelper.PostTranslate(matrix,point.X,point.Y);}
/// <summary>
/// Before Start the offset is zero. After that, the eased progress scales the vector from
/// startPoint to endPoint, and startPoint itself is not added, so the result is a displacement.
/// From (10,10) to (30,50) at progress 0.5 gives (10,20).
/// </summary>
public SkiaSharp.SKPoint ComputePoint(int frame){if(frame<Start){return new SkiaSharp.SKPoint(0,0);}float progress=ValueAt(frame),x=progress*(endPoint.X-startPoint.X),y=progress*(endPoint.Y-startPoint.Y);return new SkiaSharp.SKPoint(x,y);}}}
namespace Alerts{using System;using System.IO;class NewtonSolver {private bool roundResults,converged;public double Tolerance=1E-07;private int maxIterations=30;
public int GetMaxIterations(){return maxIterations;}public void SetMaxIterations(int value){maxIterations=value;}
public bool GetRoundResults(){return roundResults;}public void SetRoundResults(bool value){roundResults=value;}
public bool IsConverged(){return converged;}
public NewtonSolver(int iterations=50){SetMaxIterations(iterations);}
/// <summary>
/// Each call of function returns (f(x), f'(x)), and x moves by f/f'. The loop runs while the last
/// move exceeds Tolerance, at most maxIterations + 1 times. delta starts at a hundred times
/// Tolerance so the first pass always runs. For f = x² − 2 and f' = 2x from 1, the guesses are 1.5,
/// then about 1.4167.
/// </summary>
public double Solve(Func<double,Tuple<double,double>> function,double initialGuess){double current=initialGuess,previous=current;int iteration=0;double delta=Tolerance*100;
for(;iteration<=GetMaxIterations()&&delta>Tolerance;iteration++){var result=function(current);double value=result.Item1,derivative=result.Item2,step=value/derivative,next=0d;
// A zero or non-finite derivative makes the step NaN or infinite, and the guess is then nudged
// forward by a random amount between 0.0001 and 0.1001 instead.
if(double.IsNaN(step)||double.IsInfinity(step)){next=current+(0.0001+random.NextDouble()*0.1);}else{next=current-step;}delta=Math.Abs(next-previous);current=next;previous=next;
// With rounding on, the guess is rounded to an integer after delta is measured, so convergence is
// judged on the unrounded move. IsConverged reflects only the latest Solve call, and all instances
// draw from one static generator.
if(GetRoundResults()){current=(int)Math.Round(current);}}converged=delta<=Tolerance;return current;}private static Random random=new Random();}
/// <summary>
/// Each geometric conversion copies components one to one; rectangles go through left, top, right
/// and bottom on both sides.
/// </summary>
static class DrawingConversions{
public static SkiaSharp.SKPoint ToSKPoint(this System.Drawing.PointF point){return new SkiaSharp.SKPoint(point.X,point.Y);}
public static SkiaSharp.SKPointI ToSKPointI(this System.Drawing.Point point){return new SkiaSharp.SKPointI(point.X,point.Y);}
public static System.Drawing.PointF ToPointF(this SkiaSharp.SKPoint point){return new System.Drawing.PointF(point.X,point.Y);}
public static System.Drawing.Point ToPoint(this SkiaSharp.SKPointI point){return new System.Drawing.Point(point.X,point.Y);}
public static SkiaSharp.SKRect ToSKRect(this System.Drawing.RectangleF rect){return new SkiaSharp.SKRect(rect.Left,rect.Top,rect.Right,rect.Bottom);}
public static SkiaSharp.SKRectI ToSKRectI(this System.Drawing.Rectangle rect){return new SkiaSharp.SKRectI(rect.Left,rect.Top,rect.Right,rect.Bottom);}
public static System.Drawing.RectangleF ToRectangleF(this SkiaSharp.SKRect rect){return System.Drawing.RectangleF.FromLTRB(rect.Left,rect.Top,rect.Right,rect.Bottom);}
public static System.Drawing.Rectangle ToRectangle(this SkiaSharp.SKRectI rect){return System.Drawing.Rectangle.FromLTRB(rect.Left,rect.Top,rect.Right,rect.Bottom);}
public static SkiaSharp.SKSize ToSKSize(this System.Drawing.SizeF size){return new SkiaSharp.SKSize(size.Width,size.Height);}
public static SkiaSharp.SKSizeI ToSKSizeI(this System.Drawing.Size size){return new SkiaSharp.SKSizeI(size.Width,size.Height);}
public static System.Drawing.SizeF ToSizeF(this SkiaSharp.SKSize size){return new System.Drawing.SizeF(size.Width,size.Height);}
public static System.Drawing.Size ToSize(this SkiaSharp.SKSizeI size){return new System.Drawing.Size(size.Width,size.Height);}
public static System.Drawing.Bitmap ToBitmap(this SkiaSharp.SKPicture picture,SkiaSharp.SKSizeI dimensions){using(var image=SkiaSharp.SKImage.FromPicture(picture,dimensions)){return ToBitmap(image);}}
public static System.Drawing.Bitmap ToBitmap(this SkiaSharp.SKImage image){System.Drawing.Bitmap bitmap=new System.Drawing.Bitmap(image.Width,image.Height,System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
// The pixmap wraps the locked bits with their stride, so ReadPixels writes straight into the
// bitmap. The bits are unlocked only after the pixmap is disposed.
var data=bitmap.LockBits(new System.Drawing.Rectangle(0,0,bitmap.Width,bitmap.Height),System.Drawing.Imaging.ImageLockMode.WriteOnly,bitmap.PixelFormat);
using(var pixmap=new SkiaSharp.SKPixmap(new SkiaSharp.SKImageInfo(data.Width,data.Height),data.Scan0,data.Stride)){image.ReadPixels(pixmap,0,0);}bitmap.UnlockBits(data);return bitmap;}
/// <summary>
/// GC.KeepAlive keeps skiaBitmap from being collected until ToBitmap has read the pixels obtained
/// through PeekPixels.
/// </summary>
public static System.Drawing.Bitmap ToBitmap(this SkiaSharp.SKBitmap skiaBitmap){using(var pixmap=skiaBitmap.PeekPixels()){using(var image=SkiaSharp.SKImage.FromPixels(pixmap)){var bitmap=ToBitmap(image);GC.KeepAlive(skiaBitmap);return bitmap;}}}
public static System.Drawing.Bitmap ToBitmap(this SkiaSharp.SKPixmap pixmap){using(var image=SkiaSharp.SKImage.FromPixels(pixmap)){return ToBitmap(image);}}
/// <summary>
/// ToSKBitmap and ToSKImage both allocate a destination with SKImageInfo's default colour type and
/// fill it through CopyToPixmap.
/// </summary>
public static SkiaSharp.SKBitmap ToSKBitmap(this System.Drawing.Bitmap bitmap){SkiaSharp.SKBitmap skiaBitmap=new SkiaSharp.SKBitmap(new SkiaSharp.SKImageInfo(bitmap.Width,bitmap.Height));using(var pixmap=skiaBitmap.PeekPixels()){CopyToPixmap(bitmap,pixmap);}return
 skiaBitmap;}
public static SkiaSharp.SKImage ToSKImage(this System.Drawing.Bitmap bitmap){SkiaSharp.SKImage image=SkiaSharp.SKImage.Create(new SkiaSharp.SKImageInfo(bitmap.Width,bitmap.Height));using(var pixmap=image.PeekPixels()){CopyToPixmap(bitmap,pixmap);}return image;}
/// <summary>
/// When the pixmap uses the platform colour type, GDI+ clears the pixmap's own memory to
/// transparent and draws into it. Other colour types go through ToSKImage, whose pixmap takes the
/// direct branch, and ReadPixels then converts into the requested format.
/// </summary>
public static void CopyToPixmap(this System.Drawing.Bitmap bitmap,SkiaSharp.SKPixmap pixmap){if(pixmap.ColorType==SkiaSharp.SKImageInfo.PlatformColorType){var info=pixmap.Info;
using(System.Drawing.Bitmap target=new System.Drawing.Bitmap(info.Width,info.Height,info.RowBytes,System.Drawing.Imaging.PixelFormat.Format32bppPArgb,pixmap.GetPixels())){using(var graphics=System.Drawing.Graphics.FromImage(target)){graphics.Clear
(System.Drawing.Color.Transparent);graphics.DrawImageUnscaled(bitmap,0,0);return;}}}using(var image=ToSKImage(bitmap)){image.ReadPixels(pixmap,0,0);}}
/// <summary>
/// The stream is rewound after Save because Decode reads from the current position.
/// </summary>
public static SkiaSharp.SKBitmap IconToSKBitmap(this System.Drawing.Icon icon){using(var stream=new MemoryStream()){icon.Save(stream);stream.Seek(0,SeekOrigin.Begin);return SkiaSharp.SKBitmap.Decode(stream);
}}}
}
