/*
 * Loads an SVG string into a tree of SvgElement2 nodes and draws it onto SkiaSharp canvases or
 * bitmaps, scaled and placed by a content alignment. The constructor rewrites the markup with
 * three regex replacements, parses it with XDocument, and builds the element tree alongside an
 * ElementRegistry that maps ids to elements. Each render path works out an aligned rectangle and
 * changes the root element's transform before drawing the tree and any extra elements. It then
 * restores the saved transform and refreshes the transform tree, so the next call starts from the
 * same state. Hit testing and point conversion reuse the same alignment matrix, so target
 * coordinates agree with what was drawn.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using System.Xml.Linq;
using System.Text.RegularExpressions;

namespace Alerts
{
    /// <summary>
    /// Holds one parsed document. The rendering methods write the root's transform during a call
    /// and restore it at the end, so each call relies on finding the transform it saved.
    /// </summary>
    internal class SvgRenderer
    {
        /// <summary>
        /// Set true for the duration of Render and RenderToCanvasAt. The setter also copies it into
        /// Registry.
        /// </summary>
        private bool isRendering;
        private bool isInteractive;
        /// <summary>
        /// Tree root built by the constructor. Bounds, size, viewBox and drawing come from it,
        /// while transforms are written through Registry.RootElement.
        /// </summary>
        private SvgElement2 root;
        /// <summary>
        /// Drawn after the document on every instance render, using the same matrix as the
        /// document. The setter replaces the list reference rather than copying it, and a null list
        /// skips the step.
        /// </summary>
        private List<SvgElement2> extraElements = new List<SvgElement2>();
        /// <summary>
        /// Id lookup table created in the constructor before the element tree is built.
        /// </summary>
        public ElementRegistry Registry;
        /// <summary>
        /// One antialiased paint shared by every element the instance methods draw; the static list
        /// renderers create their own.
        /// </summary>
        private SKPaint paint;
        public bool IsRendering()
        {
            return this.isRendering;
        }
        /// <summary>
        /// Setter overload; it pushes the flag into Registry so the registry reports the same state
        /// as the renderer.
        /// </summary>
        public void IsRendering(bool value)
        {
            this.isRendering = value;
            this.Registry.IsRendering(value);
        }
        public bool IsInteractive()
        {
            return this.isInteractive;
        }
        public void IsInteractive(bool value)
        {
            this.isInteractive = value;
        }
        public void ExtraElements(List<SvgElement2> elements)
        {
            this.extraElements = elements;
        }
        public List<SvgElement2> ExtraElements()
        {
            return this.extraElements;
        }
        public SvgRenderer(string svg)
        {
            // The three patterns come from the string table and run before parsing, so the XML
            // parser only sees the rewritten text. Only the first pattern is case-insensitive.
            Regex pattern=new Regex(Support.StringTable.nws(), RegexOptions.IgnoreCase);
            svg = pattern.Replace(svg, Support.StringTable.GetString27());
            svg = Regex.Replace(svg,Support.StringTable.nwt(),Support.StringTable.GetString11());
            svg = Regex.Replace(svg,Support.StringTable.nwu(),Support.StringTable.nwv());
            // XDocument.Parse throws on malformed XML, so a bad string fails here before the
            // registry or tree is assigned.
            XElement rootNode = XDocument.Parse(svg).Root;
            this.Registry = new ElementRegistry();
            // Builds the tree from the root node with no parent and depth 0. It is handed the new
            // registry, so the registry must exist before this call.
            this.root = SvgElement2.CreateElement(this.Registry, rootNode, null,0);
            this.paint = new SKPaint();
            this.paint.IsAntialias = true;
        }
        public SvgElement2 GetRootElement()
        {
            // Returns the registry's RootElement, which Render and ApplyAlignment write transforms
            // to, rather than the root field.
            return this.Registry.RootElement;
        }
        public SvgElement2 FindElement(string id)
        {
            // Throws KeyNotFoundException for an unknown id, because the registry indexes its
            // dictionary directly.
            return this.Registry.GetElement(id);
        }
        public SKRect GetBounds()
        {
            return this.root.GetBounds();
        }
        public float GetWidth()
        {
            // Width and height come from the root style, and every alignment computation in this
            // class divides by them.
            return this.root.Style.Width;
        }
        public float GetHeight()
        {
            return this.root.Style.Height;
        }
        /// <summary>
        /// Fits the document's width and height into the requested box. ComputeAlignedRect decides
        /// how zero or negative target sizes and each alignment are handled.
        /// </summary>
        public SKRect GetAlignedRect(float width,float height,Welnora.SVGraphics.SVGContentAlignment alignment)
        {
            float viewWidth = this.root.Style.Width;
            float viewHeight = this.root.Style.Height;
            return SvgUtilities.ComputeAlignedRect(viewWidth, viewHeight, width, height, alignment);
        }
        public void ApplyAlignment(float width,float height,Welnora.SVGraphics.SVGContentAlignment alignment)
        {
            // Replaces the root transform outright instead of combining with it, so any earlier
            // transform on the root is lost.
            this.Registry.RootElement.Style.Transform = this.GetAlignmentMatrix(width, height, alignment);
        }
        public void ResetAlignment()
        {
            // With a zero target, ComputeAlignedRect falls back to the document's own size. For a
            // 100x50 document this gives the rect (0,0,100,50), scale 1 and no shift, which is the
            // identity matrix.
            this.ApplyAlignment(0, 0, Welnora.SVGraphics.SVGContentAlignment.TopLeft);
        }
        /// <summary>
        /// Takes a uniform scale from the width ratio alone, then moves to the aligned rect's
        /// corner. Example: a 100x50 document in a 200x200 box with MiddleCenter gives the rect
        /// (0,50,200,150), scale 2 and translation (0,50).
        /// </summary>
        public SKMatrix GetAlignmentMatrix(float width,float height,Welnora.SVGraphics.SVGContentAlignment alignment)
        {
            SKRect rect = this.GetAlignedRect(width, height, alignment);
            float viewWidth = this.root.Style.Width;
            float scale = rect.Width / viewWidth;
            return MatrixHelper.PostTranslate(SKMatrix.CreateScale(scale, scale), rect.Left, rect.Top);
        }
        public SKBitmap RenderToBitmap(int width,int height)
        {
            return this.RenderToBitmap(width, height, Welnora.SVGraphics.SVGContentAlignment.TopLeft);
        }
        public SKBitmap RenderToBitmap(int width,int height,Welnora.SVGraphics.SVGContentAlignment alignment)
        {
            return this.RenderToBitmap(width, height, alignment, null, SKMatrix.CreateIdentity());
        }
        /// <summary>
        /// The bitmap is sized to the aligned rect, truncated to whole pixels, not to the requested
        /// width and height. Render adds no Left/Top offset for the rect, so content starts at the
        /// bitmap's corner. The canvas is disposed, and the caller owns the returned bitmap.
        /// </summary>
        public SKBitmap RenderToBitmap(int width,int height,Welnora.SVGraphics.SVGContentAlignment alignment,List<SvgElement2> extras,SKMatrix transform)
        {
            SKRect rect = this.GetAlignedRect(width, height, alignment);
            float bitmapWidth = rect.Width;
            float bitmapHeight = rect.Height;
            SKBitmap bitmap = new SKBitmap((int)bitmapWidth, (int)bitmapHeight);
            SKCanvas canvas = new SKCanvas(bitmap);
            this.Render(canvas, width, height, alignment, extras, transform);
            canvas.Dispose();
            return bitmap;
        }
        /// <summary>
        /// The order matters: scale, then the caller's transform, then a shift that pre-applies the
        /// root's offset. The viewBox fit is combined in before this matrix, and both go in through
        /// ApplyTransform.
        /// </summary>
        public void Render(SKCanvas canvas,int width,int height,Welnora.SVGraphics.SVGContentAlignment alignment,List<SvgElement2> extras,SKMatrix transform)
        {
            // The flag stays set until the last line, and the root transform is only restored
            // there, so an exception while drawing leaves both as they were mid-render.
            this.IsRendering(true);
            SKRect rect = this.GetAlignedRect(width, height, alignment);
            float viewWidth = this.root.Style.Width;
            float viewHeight = this.root.Style.Height;
            // X and Y factors are separate, so the Fit alignment, which returns the whole target
            // box, can stretch the document unevenly. All other alignments give equal factors.
            float scaleX = rect.Width / viewWidth;
            float scaleY = rect.Height / viewHeight;
            ViewBoxTransform viewBox = this.root.Style.ViewBox;
            // Saved because the ApplyTransform calls below change the root's transform; it is
            // written back after drawing.
            SKMatrix saved = this.Registry.RootElement.Style.Transform;
            SKMatrix matrix = SKMatrix.CreateScale(scaleX, scaleY);
            matrix = matrix.PostConcat(transform);
            if (this.root.Style.X != 0 || this.root.Style.Y != 0)
            {
                // Pre-translating by the negated X/Y moves the root's origin to the canvas origin
                // before the scale applies. This step is skipped when both are zero.
                matrix = MatrixHelper.PreTranslate(matrix, -this.root.Style.X, -this.root.Style.Y);
            }
            if (viewBox != null)
            {
                // The viewBox fit is computed against the document width and height and goes in
                // before the render matrix.
                this.Registry.RootElement.Style.ApplyTransform(viewBox.ComputeFitMatrix(viewWidth, viewHeight));
            }
            this.Registry.RootElement.Style.ApplyTransform(matrix);
            SKCanvas target = canvas;
            this.root.Render(target, this.paint);
            if (extras != null)
            {
                // Extra elements get the render matrix but not the viewBox fit, which was applied
                // only to the root's style.
                this.DrawElements(extras, target, matrix);
            }
            if (this.extraElements != null)
            {
                this.DrawElements(this.extraElements, target, matrix);
            }
            // UpdateTransformTree follows the restore so that descendants are recomputed from the
            // restored root transform.
            this.Registry.RootElement.Style.Transform = saved;
            this.root.UpdateTransformTree();
            this.IsRendering(false);
        }
        public SKBitmap RenderToBitmapAt(int width,int height,Welnora.SVGraphics.SVGContentAlignment alignment)
        {
            return this.RenderToBitmapAt(width, height, alignment, null, SKMatrix.CreateIdentity());
        }
        public SKBitmap RenderToBitmapAt(int width,int height,Welnora.SVGraphics.SVGContentAlignment alignment,List<SvgElement2> extras,SKMatrix transform)
        {
            // Unlike RenderToBitmap, the bitmap has the full requested size, and the content is
            // placed inside it at the aligned rect's offset.
            SKBitmap bitmap = new SKBitmap(width, height);
            SKCanvas canvas = new SKCanvas(bitmap);
            this.RenderToCanvasAt(canvas, width, height, alignment, extras, transform);
            canvas.Dispose();
            return bitmap;
        }
        /// <summary>
        /// Works like Render, except the matrix includes the aligned rect's Left/Top shift and the
        /// root's X/Y offset is not removed. Example: a 100x50 document in a 200x200 box with
        /// BottomRight gives the rect (0,100,200,200), so the drawing is scaled by 2 and moved down
        /// 100 pixels.
        /// </summary>
        public void RenderToCanvasAt(SKCanvas canvas,int width,int height,Welnora.SVGraphics.SVGContentAlignment alignment,List<SvgElement2> extras,SKMatrix transform)
        {
            this.IsRendering(true);
            SKRect rect = this.GetAlignedRect(width, height, alignment);
            float viewWidth = this.root.Style.Width;
            float viewHeight = this.root.Style.Height;
            float scaleX = rect.Width / viewWidth;
            float scaleY = rect.Height / viewHeight;
            ViewBoxTransform viewBox = this.root.Style.ViewBox;
            SKMatrix saved = this.Registry.RootElement.Style.Transform;
            SKMatrix matrix = SKMatrix.CreateScale(scaleX, scaleY);
            // The shift is added after the scale, so it is in target pixels, not document units.
            matrix = MatrixHelper.PostTranslate(matrix, rect.Left, rect.Top);
            matrix = matrix.PostConcat(transform);
            if (viewBox != null)
            {
                this.Registry.RootElement.Style.ApplyTransform(viewBox.ComputeFitMatrix(viewWidth, viewHeight));
            }
            this.Registry.RootElement.Style.ApplyTransform(matrix);
            SKCanvas target = canvas;
            this.root.Render(target, this.paint);
            if (extras != null)
            {
                this.DrawElements(extras, target, matrix);
            }
            if (this.extraElements != null)
            {
                this.DrawElements(this.extraElements, target, matrix);
            }
            this.Registry.RootElement.Style.Transform = saved;
            this.root.UpdateTransformTree();
            this.IsRendering(false);
        }
        public SKPoint ConvertPointToLocal(SKPoint point,float width,float height,Welnora.SVGraphics.SVGContentAlignment alignment,SKMatrix transform)
        {
            this.Registry.RootElement.UpdateTransformTree();
            SKMatrix matrix = this.GetAlignmentMatrix(width, height, alignment);
            matrix = matrix.PostConcat( transform);
            // Inverting the alignment matrix followed by the caller's transform takes target
            // pixels back to document units. Example: with scale 2, shift (0,50) and an identity
            // caller transform, point (100,150) maps to (50,50).
            return matrix.Invert().MapPoint(point);
        }
        public SvgElement2 HitTest(float x,float y,float width,float height,Welnora.SVGraphics.SVGContentAlignment alignment,SKMatrix transform,bool onlyVisible,bool onlyWithId)
        {
            SvgElement2 hit = null;
            List<SvgElement2> pending = new List<SvgElement2>();
            SKMatrix matrix = this.GetAlignmentMatrix(width, height, alignment);
            if (!transform.IsIdentity)
            {
                matrix = matrix.PostConcat(transform);
            }
            SKMatrix saved = this.root.Style.Transform;
            // The root's transform is replaced, not combined, with the alignment matrix for the
            // search. The saved value is restored and the tree refreshed again before returning.
            this.root.Style.Transform = matrix;
            this.root.UpdateTransformTree();
            pending.Add(this.Registry.RootElement);
            // pending works as a stack. Children are pushed in list order and popped from the end,
            // so later children are tested before earlier ones.
            while (pending.Count > 0)
            {
                SvgElement2 current = pending[pending.Count - 1];
                pending.RemoveAt(pending.Count - 1);
                if (current.IsRendered() && current.IsDisplayed() && (current.IsVisible() || !onlyVisible) && (current.HasId() || !onlyWithId) && current.ContainsPoint(x, y))
                {
                    hit = current;
                    pending.Clear();
                }
                if (current.IsRendered() && current.IsDisplayed())
                {
                    pending.AddRange(current.Children);
                }
            }
            this.root.Style.Transform = saved;
            this.root.UpdateTransformTree();
            return hit;
        }
        public void ResetMatrix()
        {
            this.Registry.RootElement.Style.Transform = SKMatrix.CreateIdentity();
        }
        /// <summary>
        /// Skips unrendered elements and appends the clipped paths of the rest into one path. An
        /// empty or fully unrendered list yields an empty path.
        /// </summary>
        public static SKPath BuildPath(List<SvgElement2> elements)
        {
            SKPath path = new SKPath();
            foreach (SvgElement2 element in elements)
            {
                if (element.IsRendered())
                {
                    path.AddPath(element.GetClippedPath());
                }
            }
            return path;
        }
        public static SKRect GetTightBounds(List<SvgElement2> elements)
        {
            // These bounds of the combined clipped paths serve as the source size for both list
            // renderers.
            SKPath path = BuildPath(elements);
            SKRect bounds;
            path.GetTightBounds(out bounds);
            return bounds;
        }
        /// <summary>
        /// The bitmap size follows the aligned rect of the elements' tight bounds. The Src blend
        /// writes the background color, including its alpha, straight into the pixels instead of
        /// blending over them.
        /// </summary>
        public static SKBitmap RenderListToBitmap(List<SvgElement2> elements,int width,int height,Welnora.SVGraphics.SVGContentAlignment alignment,SKMatrix transform,SKColor background)
        {
            SKRect bounds = GetTightBounds(elements);
            SKRect rect = SvgUtilities.ComputeAlignedRect(bounds.Width, bounds.Height, width, height, alignment);
            float bitmapWidth = rect.Width;
            float bitmapHeight = rect.Height;
            SKBitmap bitmap = new SKBitmap((int)bitmapWidth, (int)bitmapHeight);
            SKCanvas canvas = new SKCanvas(bitmap);
            canvas.DrawColor(background, SKBlendMode.Src);
            RenderListToCanvas(elements, canvas, width, height, alignment, transform);
            return bitmap;
        }
        /// <summary>
        /// Moves the tight bounds' top-left corner to the origin, then scales to the aligned rect's
        /// size; rect.Left/Top are not added. Example: bounds (10,20,60,45) in a 100x100 box with
        /// TopLeft give scale 2 on both axes, so (10,20) maps to (0,0) and (60,45) to (100,50).
        /// </summary>
        public static void RenderListToCanvas(List<SvgElement2> elements,SKCanvas canvas,int width,int height,Welnora.SVGraphics.SVGContentAlignment alignment,SKMatrix transform)
        {
            SKRect bounds = GetTightBounds(elements);
            SKRect rect = SvgUtilities.ComputeAlignedRect(bounds.Width, bounds.Height, width, height, alignment);
            float boundsWidth = bounds.Width;
            float boundsHeight = bounds.Height;
            float scaleX = rect.Width / boundsWidth;
            float scaleY = rect.Height / boundsHeight;
            SKMatrix matrix = SKMatrix.CreateTranslation(-bounds.Left, -bounds.Top);
            matrix = MatrixHelper.PostScale(matrix, scaleX, scaleY);
            if (!transform.IsIdentity)
            {
                matrix = matrix.PostConcat(transform);
            }
            SKPaint paint = new SKPaint();
            paint.IsAntialias = true;
            foreach (SvgElement2 element in elements)
            {
                // Each element's transform is saved, combined with the list matrix and propagated
                // to its descendants. The element is then drawn, and its transform is restored and
                // propagated again, so elements are left as they were.
                SKMatrix saved = element.Style.Transform;
                element.Style.ApplyTransform(matrix);
                element.UpdateTransformTree();
                element.Render(canvas,paint);
                element.Style.Transform = saved;
                element.UpdateTransformTree();
            }
        }
        /// <summary>
        /// Unlike RenderListToCanvas, no UpdateTransformTree runs around the drawing; only each
        /// element's own style transform is set and restored.
        /// </summary>
        private void DrawElements(List<SvgElement2> elements,SKCanvas canvas,SKMatrix matrix)
        {
            foreach (SvgElement2 element in elements)
            {
                SKMatrix saved = element.Style.Transform;
                element.Style.ApplyTransform(matrix);
                element.Render(canvas,this.paint);
                element.Style.Transform = saved;
            }
        }
    }
    /// <summary>
    /// Maps ids to elements for one document and carries the root element and rendering flag that
    /// SvgRenderer uses.
    /// </summary>
    internal class ElementRegistry
    {
        private Dictionary<string,SvgElement2> elements;
        /// <summary>
        /// Returns the live dictionary, so changes made through it affect later lookups.
        /// </summary>
        public Dictionary<string,SvgElement2> GetElements()
        {
            return this.elements;
        }
        private bool isRendering;
        public bool IsRendering()
        {
            return this.isRendering;
        }
        public void IsRendering(bool value)
        {
            this.isRendering = value;
        }
        public SvgElement2 LastElement;
        /// <summary>
        /// Render, ApplyAlignment and GetRootElement go through this field, and HitTest starts its
        /// search here, so it has to be set before they run.
        /// </summary>
        public SvgElement2 RootElement;
        public ElementRegistry()
        {
            this.elements = new Dictionary<string,SvgElement2>();
        }
        public void AddElement(string id,SvgElement2 element)
        {
            // Dictionary.Add throws ArgumentException for an id already present and
            // ArgumentNullException for a null id, so duplicate ids fail instead of overwriting.
            this.elements.Add(id, element);
        }
        public SvgElement2 GetElement(string id)
        {
            // The indexer throws KeyNotFoundException when the id is absent.
            return this.elements[id];
        }
        public void RemoveElement(string id)
        {
            // Missing ids are ignored rather than throwing.
            if (this.elements.ContainsKey(id))
            {
                this.elements.Remove(id);
            }
        }
    }
}
