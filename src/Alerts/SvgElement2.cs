/*
 * Builds and manipulates a tree of SVG elements drawn with SkiaSharp. Construction is recursive:
 * Initialize registers each element in the shared ElementRegistry (as root when its depth is zero,
 * and by Id when it has one), applies class styles, and then builds every XML child through
 * CreateElement, which picks a concrete subclass by tag name. Styles flow top-down:
 * UpdateTransformTree, which the root runs at the start of Render, merges each element's Style
 * with its parent's ComputedStyle and accumulates clip geometry, so a parent must be computed
 * before its children. Render clips to the combined clip paths and hands drawing to the subclass.
 * The transform helpers rewrite Style.Transform, and in absolute mode they also recompute the
 * subtree.
 */
namespace Alerts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Welnora.SVGraphics;
    using SkiaSharp;

    /// <summary>
    /// Subclasses supply GetPath and RenderContent. Styles, clipping, hit tests, searching and
    /// transform editing are shared here and all build on those two members.
    /// </summary>
    internal abstract class SvgElement2
    {
        public const string GroupTag = "g";

        public const string DefsTag = "defs";

        public const string SymbolTag = "symbol";

        public const string SvgTag = "svg";

        public const string StyleTag = "style";

        public const string UseTag = "use";

        public const string LineTag = "line";

        public const string RectTag = "rect";

        public const string CircleTag = "circle";

        public const string EllipseTag = "ellipse";

        public const string PolygonTag = "polygon";

        public const string PolylineTag = "polyline";

        public const string PathTag = "path";

        public const string TextTag = "text";

        public const string LinearGradientTag = "linearGradient";

        public const string RadialGradientTag = "radialGradient";

        public const string StopTag = "stop";

        public const string PatternTag = "pattern";

        public const string ClipPathTag = "clipPath";

        public const string TspanTag = "tspan";

        public const string FrameTag = "frame";

        public const string ImageTag = "image";

        /// <summary>
        /// Child nodes in document order. Entries can be null, because CreateElement returns null
        /// for an unrecognized tag and that result is added as is. For that reason most loops below
        /// skip null entries.
        /// </summary>
        public List<SvgElement2> Children = new List<SvgElement2>();

        /// <summary>
        /// Paint servers clear this flag. When it is false, Render draws nothing, and HasFill,
        /// IsFillable and IsStrokable all report false.
        /// </summary>
        protected bool IsRenderable = true;

        /// <summary>
        /// Plain flag read through IsVisible and SetVisible. It is separate from the Display style,
        /// and Render does not consult it.
        /// </summary>
        private bool visible = true;

        public bool IsVisible()
        {
            return this.visible;
        }

        public void SetVisible(bool value)
        {
            this.visible = value;
        }

        public string Id;

        public string ElementName;

        /// <summary>
        /// Registry shared by the whole tree. It holds the root element, the Id lookup that
        /// CreateShader and BuildClipGeometry use, and LastElement.
        /// </summary>
        public ElementRegistry Document;

        /// <summary>
        /// Untransformed geometry that UpdateTransform and ComputeStyle copy into ClipGeometry.
        /// Null means the element contributes no clip contours of its own.
        /// </summary>
        public SKPath Geometry;

        /// <summary>
        /// Clip contours accumulated down the tree: this element's Geometry moved by the parent's
        /// computed transform, plus the parent's ClipGeometry. It stays null until this element or
        /// an ancestor has Geometry.
        /// </summary>
        protected SKPath ClipGeometry;

        /// <summary>
        /// Attributes parsed from this element's own XML, including its local Transform. The
        /// transform helpers write their results here.
        /// </summary>
        public SvgElement Style;

        /// <summary>
        /// Style merged with the parent's ComputedStyle. For parentless elements, and those where
        /// IsRadialGradient or IsPattern is true, it is Style itself. It is null until computed or
        /// after ResetStyles, yet Render, the paint methods and GetTransformedPath read it without
        /// null checks.
        /// </summary>
        public SvgElement ComputedStyle;

        public SvgElement2 Parent;

        /// <summary>
        /// Zero only for the root. Every other element has one more than its parent's Depth.
        /// </summary>
        protected int Depth;

        protected bool IsPaintServer;

        public bool IsRendered()
        {
            return this.IsRenderable;
        }

        public bool IsRoot()
        {
            return this.Depth == 0;
        }

        public int GetDepth()
        {
            return this.Depth;
        }

        public bool IsText()
        {
            return this.ElementName.Equals(Support.StringTable.GetDefinitionsTagName());
        }

        public bool IsLinearGradient()
        {
            return this.ElementName.Equals(Support.StringTable.GetCompositeTagName());
        }

        public bool IsRadialGradient()
        {
            return this.ElementName.Equals(Support.StringTable.GetEmptyTagName());
        }

        public bool IsStop()
        {
            return this.ElementName.Equals(Support.StringTable.GetUseTagName());
        }

        public bool IsPaintServer2()
        {
            return this.IsPaintServer;
        }

        public bool IsUse()
        {
            return this.ElementName.Equals(Support.StringTable.GetStyleSheetTagName());
        }

        public bool IsPattern()
        {
            return this.ElementName.Equals(Support.StringTable.GetGroupTagName());
        }

        public bool IsClipPath()
        {
            return this.ElementName.Equals(Support.StringTable.GetSimpleTextTagName());
        }

        public bool IsTspan()
        {
            return this.ElementName.Equals(Support.StringTable.GetRectangleTagName());
        }

        /// <summary>
        /// A null or empty Display counts as displayed. Only the table's hidden value hides the
        /// element.
        /// </summary>
        public bool IsDisplayed()
        {
            return string.IsNullOrEmpty(this.Style.Display) || !this.Style.Display.Equals(Support.StringTable.GetHiddenDisplayValue());
        }

        /// <summary>
        /// Passing false writes the same hidden value that IsDisplayed checks, so Render skips the
        /// element from the next call on.
        /// </summary>
        public void SetDisplayed(bool displayed)
        {
            if (displayed)
            {
                this.Style.Display = Support.StringTable.GetString11();
                return;
            }

            this.Style.Display = Support.StringTable.GetHiddenDisplayValue();
        }

        public bool IsFillable()
        {
            return this.IsRenderable;
        }

        public bool IsStrokable()
        {
            return this.IsRenderable && !this.ElementName.Equals(Support.StringTable.GetLineTagName());
        }

        public SvgElement2(
            ElementRegistry document,
            XElement element,
            SvgElement2 parent,
            int depth)
        {
            this.Initialize(document, element, parent, depth);
        }

        /// <summary>
        /// Order matters here: Style is parsed before the Id is read from it, and class styles are
        /// applied before any child is built.
        /// </summary>
        public void Initialize(ElementRegistry document, XElement element, SvgElement2 parent, int depth)
        {
            this.Document = document;
            if (element != null)
            {
                this.ElementName = element.Name.ToString();
            }

            this.Parent = parent;
            // When a parent is given, the depth argument is ignored; for example, a parent at
            // Depth 2 gives 3 whatever was passed. Without a parent, passing 0 makes this element
            // the root.
            this.Depth = parent != null ? parent.Depth + 1 : depth;
            this.Style = new SvgElement(element);
            if (this.IsRoot())
            {
                // Each element built at depth zero overwrites RootElement, so the registry's root
                // is the last such element constructed for this Document.
                document.RootElement = this;
            }

            if (this.IsUse())
            {
                document.LastElement = this;
            }

            this.Id = this.Style.Id;
            // Elements without an Id are never registered, so GetElement cannot find them by Id.
            if (this.HasId())
            {
                document.AddElement(
                    this.Id,
                    this);
            }

            this.Style.ApplyClassStyles(document);
            // This replaces any earlier list, so a repeated Initialize rebuilds the children from
            // the XML instead of appending to them.
            this.Children = new List<SvgElement2>();
            if (element == null)
            {
                return;
            }

            // Each child builds its own subtree in its constructor, so the whole subtree is built
            // and registered before this call returns.
            foreach (XElement child in element.Elements())
            {
                this.Children.Add(SvgElement2.CreateElement(document, child, this, depth + 1));
            }
        }

        public bool HasId()
        {
            return this.Style != null && !string.IsNullOrEmpty(this.Style.Id);
        }

        public bool HasClassName()
        {
            return this.Style != null
                   && !string.IsNullOrEmpty(this.Style.Name);
        }

        public bool HasParent()
        {
            return this.Parent != null;
        }

        /// <summary>
        /// Compares the tag name with Support.StringTable values in a fixed order and constructs
        /// the first matching subclass. An unmatched tag returns null, and Initialize and
        /// InsertChild still store that null. Each subclass is built through the base constructor,
        /// which runs Initialize and so builds the new element's children as well.
        /// </summary>
        public static SvgElement2 CreateElement(
            ElementRegistry document,
            XElement element,
            SvgElement2 parent,
            int depth)
        {
            string tagName = element.Name.ToString();
            if (tagName.Equals(Support.StringTable.GetGroup2TagName()))
            {
                return new Svg.Elements.GroupElement2(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetStyleSheetTagName()))
            {
                return new Svg.Elements.StyleSheetElement(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetCompositeTagName()))
            {
                return new Svg.Elements.CompositeElement(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetUseTagName()))
            {
                return new Svg.Elements.UseElement(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetDefinitionsTagName()))
            {
                return new Svg.Elements.DefinitionsElement(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetEmptyTagName()))
            {
                return new Svg.Elements.EmptyElement(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetLineTagName()))
            {
                return new Svg.Elements.LineElement(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetCircleTagName()))
            {
                return new Svg.Elements.CircleElement(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetEllipseTagName()))
            {
                return new Svg.Elements.EllipseElement(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetPolylineTagName()))
            {
                return new Svg.Elements.PolylineElement(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetPolygonTagName()))
            {
                return new Svg.Elements.PolygonElement(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetRectTagName()))
            {
                return new Svg.Elements.RectElement(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetPathTagName()))
            {
                return new Svg.Elements.PathElement(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetTextTagName()))
            {
                return new Svg.Elements.TextElement(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetLinearGradientTagName()))
            {
                return new App.Views.LinearGradientFill(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetRadialGradientTagName()))
            {
                return new App.Views.RadialGradientShader(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetStopTagName()))
            {
                return new Svg.Elements.StopElement(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetGroupTagName()))
            {
                return new Svg.Elements.GroupElement(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetSimpleTextTagName()))
            {
                return new Svg.Elements.SimpleTextElement(
                    document,
                    element,
                    parent,
                    depth);
            }

            if (tagName.Equals(Support.StringTable.GetString58()))
            {
                return new Svg.Elements.ImageElement(
                    document,
                    element,
                    parent,
                    depth);
            }

            return tagName.Equals(Support.StringTable.GetRectangleTagName()) ? new Svg.Elements.RectangleElement(
                document,
                element,
                parent,
                depth) : null;
        }

        /// <summary>
        /// Virtual so that a subclass can supply the style which UpdateTransform and ComputeStyle
        /// merge with the parent's.
        /// </summary>
        public virtual SvgElement GetStyle()
        {
            return this.Style;
        }

        public void Render(
            SKCanvas canvas,
            SKPaint paint)
        {
            // Only the root refreshes the transform tree here. Calling Render on a non-root
            // element therefore relies on ComputedStyle values left by an earlier update.
            if (this.IsRoot())
            {
                this.UpdateTransformTree();
            }

            if (!this.IsRenderable)
            {
                return;
            }

            if (!this.IsDisplayed())
            {
                return;
            }

            bool clipped = false;
            // The clip is built in the element's computed transform, and an empty path means no
            // clip. Save and Restore bracket RenderContent so that the clip does not carry over to
            // siblings drawn later on the same canvas.
            SKPath clipPath = this.BuildClipGeometry(this.ComputedStyle.Transform);
            if (clipPath != null && !clipPath.IsEmpty)
            {
                canvas.Save();
                // The final false turns off anti-aliasing for the clip, so clip edges fall on
                // whole pixels.
                canvas.ClipPath(
                    clipPath,
                    SKClipOperation.Intersect,
                    false);
                clipped = true;
            }

            this.RenderContent(
                canvas,
                paint);
            if (clipped)
            {
                canvas.Restore();
            }
        }

        protected virtual void RenderGeometry(
            SKCanvas canvas,
            SKPaint paint)
        {
            // Both passes below draw this one transformed path with the single paint object the
            // caller passed in.
            SKPath path = this.GetTransformedPath();
            if (this.HasStroke())
            {
                // Reset clears the shader, path effect and colour left by the previous draw, and
                // anti-aliasing is then switched back on.
                paint.Reset();
                paint.IsAntialias = true;
                paint = this.ApplyFillPaint(paint);
                canvas.DrawPath(
                    path,
                    paint);
            }

            if (!this.HasFill())
            {
                return;
            }

            paint.Reset();
            paint.IsAntialias = true;
            paint = this.ApplyStrokePaint(paint);
            canvas.DrawPath(
                path,
                paint);
        }

        /// <summary>
        /// Must run after the parent's update, because it reads Parent.ComputedStyle.
        /// UpdateTransformTree guarantees this by walking top-down.
        /// </summary>
        public virtual void UpdateTransform()
        {
            if (this.Parent == null || this.IsRadialGradient() || this.IsPattern())
            {
                // No inheritance from the parent is applied here, and ClipGeometry keeps its
                // previous value.
                this.ComputedStyle = this.Style;
                return;
            }

            this.ComputedStyle = this.GetStyle().Merge(this.Parent.ComputedStyle);
            // Clip contours accumulate. This element's Geometry, moved by the parent's transform
            // rather than its own, is combined with the parent's ClipGeometry. Contours are only
            // appended, with no boolean operation, so a deep element carries the contours of every
            // ancestor along an unbroken chain of clip geometry.
            if (this.Parent.ClipGeometry != null)
            {
                this.ClipGeometry = new SKPath();
                if (this.Geometry != null)
                {
                    this.ClipGeometry.AddPath(
                        this.Geometry,
                        SKPathAddMode.Append);
                    if (!this.Parent.ComputedStyle.Transform.IsIdentity)
                    {
                        this.ClipGeometry.Transform(this.Parent.ComputedStyle.Transform);
                    }
                }

                this.ClipGeometry.AddPath(
                    this.Parent.ClipGeometry,
                    SKPathAddMode.Append);
                return;
            }

            // With no Geometry of its own and no parent clip, ClipGeometry keeps whatever value it
            // had before.
            if (this.Geometry == null)
            {
                return;
            }

            this.ClipGeometry = new SKPath();
            this.ClipGeometry.AddPath(
                this.Geometry,
                SKPathAddMode.Append);
            if (!this.Parent.ComputedStyle.Transform.IsIdentity)
            {
                this.ClipGeometry.Transform(this.Parent.ComputedStyle.Transform);
            }
        }

        /// <summary>
        /// Pre-order walk: each element is updated before its children, which then merge against
        /// it.
        /// </summary>
        public virtual void UpdateTransformTree()
        {
            this.UpdateTransform();
            foreach (SvgElement2 child in this.Children)
            {
                if (child != null)
                {
                    child.UpdateTransformTree();
                }
            }
        }

        /// <summary>
        /// Always recomputes this element, whatever is already cached.
        /// </summary>
        public virtual SvgElement GetComputedStyle()
        {
            return this.ComputeStyle(true);
        }

        /// <summary>
        /// Returns the cached ComputedStyle unless force is true or nothing is cached. Otherwise it
        /// repeats the merge and clip logic of UpdateTransform for this element alone.
        /// </summary>
        public virtual SvgElement ComputeStyle(bool force)
        {
            if (this.ComputedStyle != null && !force)
            {
                return this.ComputedStyle;
            }

            if (this.Parent == null || this.IsRadialGradient() || this.IsPattern())
            {
                this.ComputedStyle = this.Style;
            }
            else
            {
                // Fills in ancestors on demand. A missing parent style is computed first,
                // recursively, so a deep element called after ResetStyles restores its ancestor
                // chain but not its siblings.
                if (this.Parent.ComputedStyle == null)
                {
                    this.Parent.ComputeStyle(force);
                }

                this.ComputedStyle = this.GetStyle().Merge(this.Parent.ComputedStyle);
                if (this.Parent.ClipGeometry != null)
                {
                    this.ClipGeometry = new SKPath();
                    if (this.Geometry != null)
                    {
                        this.ClipGeometry.AddPath(
                            this.Geometry,
                            SKPathAddMode.Append);
                        if (!this.Parent.ComputedStyle.Transform.IsIdentity)
                        {
                            this.ClipGeometry.Transform(this.Parent.ComputedStyle.Transform);
                        }
                    }

                    this.ClipGeometry.AddPath(
                        this.Parent.ClipGeometry,
                        SKPathAddMode.Append);
                }
                else if (this.Geometry != null)
                {
                    this.ClipGeometry = new SKPath();
                    this.ClipGeometry.AddPath(
                        this.Geometry,
                        SKPathAddMode.Append);
                    if (!this.Parent.ComputedStyle.Transform.IsIdentity)
                    {
                        this.ClipGeometry.Transform(this.Parent.ComputedStyle.Transform);
                    }
                }
            }

            return this.ComputedStyle;
        }

        /// <summary>
        /// Resolves the url to a registered element and casts it to SvgPaintServer, so a url that
        /// names any other kind of element throws InvalidCastException. The shader is sized from
        /// the root's bounds, not this element's bounds, and this element is passed along to the
        /// server.
        /// </summary>
        protected SKShader CreateShader(string url)
        {
            return ((Svg.Elements.SvgPaintServer)this.Document.GetElement(SvgElement.ExtractUrlId(url))).CreateShader(
                       this.GetRoot().GetBounds(),
                       this);
        }

        public SKPaint ApplyStrokePaint(SKPaint paint)
        {
            // The paint gets either a paint-server shader for a url value or a solid colour for
            // another set value. If Stroke is neither, the paint keeps its current colour.
            paint.Style = SKPaintStyle.Stroke;
            if (SvgElement.IsUrl(this.ComputedStyle.Stroke))
            {
                paint.Shader = this.CreateShader(this.ComputedStyle.Stroke);
            }
            else if (SvgElement.IsSet(this.ComputedStyle.Stroke))
            {
                paint.Color = this.ComputedStyle.StrokeColor();
            }

            paint.StrokeWidth = this.ComputedStyle.StrokeWidth;
            paint.StrokeCap = this.ComputedStyle.GetStrokeCap();
            paint.StrokeJoin = this.ComputedStyle.GetStrokeJoin();
            // A zero or negative miter limit leaves the paint's existing miter untouched.
            if (this.ComputedStyle.MiterLimit > 0f)
            {
                paint.StrokeMiter = this.ComputedStyle.MiterLimit;
            }

            // An odd-length dash array is repeated (for example [4] becomes [4, 4]), because the
            // dash effect needs an even number of intervals. The repeated array is written back
            // into ComputedStyle, so the change persists until the style is recomputed.
            if (this.ComputedStyle.DashArray != null && this.ComputedStyle.DashArray.Length > 0)
            {
                // The dash phase is the first entry of Values, or 0 when there is none. For
                // example, DashArray [5, 3] with Values [2] starts 2 units into the 5-unit dash.
                float phase = 0f;
                if (this.ComputedStyle.Values != null && this.ComputedStyle.Values.Length > 0)
                {
                    phase = this.ComputedStyle.Values[0];
                }

                if (this.ComputedStyle.DashArray.Length % 2 == 1)
                {
                    this.ComputedStyle.DashArray = this.ComputedStyle.DashArray
                        .Concat(this.ComputedStyle.DashArray)
                        .ToArray();
                }

                paint.PathEffect = SKPathEffect.CreateDash(
                    this.ComputedStyle.DashArray,
                    phase);
            }

            return paint;
        }

        public SKPaint ApplyFillPaint(SKPaint paint)
        {
            // Works like ApplyStrokePaint: a url gives a shader from the referenced paint server,
            // and another set value gives FillColor. Otherwise the paint's colour is left
            // untouched.
            paint.Style = SKPaintStyle.Fill;
            if (SvgElement.IsUrl(this.ComputedStyle.Fill))
            {
                paint.Shader = this.CreateShader(this.ComputedStyle.Fill);
            }
            else if (SvgElement.IsSet(this.ComputedStyle.Fill))
            {
                paint.Color = this.ComputedStyle.FillColor();
            }

            return paint;
        }

        public bool HasFill()
        {
            return this.IsRenderable && SvgElement.IsSet(this.ComputedStyle.Stroke);
        }

        public bool HasStroke()
        {
            return this.IsStrokable() && SvgElement.IsSet(this.ComputedStyle.Fill);
        }

        /// <summary>
        /// Returns the registry's root, the last depth-zero element built for this Document. It
        /// does not walk up the Parent links.
        /// </summary>
        public SvgElement2 GetRoot()
        {
            return this.Document.RootElement;
        }

        /// <summary>
        /// Tight bounds of the untransformed path from GetPath, with no transform applied.
        /// </summary>
        public virtual SKRect GetBounds()
        {
            SKRect result;
            this.GetPath().GetTightBounds(out result);
            return result;
        }

        public SKPoint GetCenter()
        {
            SKRect bounds = this.GetBounds();
            return new SKPoint(
                bounds.MidX,
                bounds.MidY);
        }

        public SvgElement2 AddChild(string xml)
        {
            return this.InsertChild(
                xml,
                -1);
        }

        /// <summary>
        /// Parses the XML, builds the subtree with this element as parent (which also registers any
        /// Ids), and inserts it; a negative index appends. An index above Children.Count throws
        /// ArgumentOutOfRangeException, and an unrecognized root tag inserts null. The new element
        /// has no ComputedStyle until UpdateTransformTree or ComputeStyle runs.
        /// </summary>
        public SvgElement2 InsertChild(
            string xml,
            int index)
        {
            XElement root = XDocument.Parse(xml).Root;
            SvgElement2 element = SvgElement2.CreateElement(
                this.Document,
                root,
                this,
                this.Depth + 1);
            if (index >= 0)
            {
                this.Children.Insert(
                    index,
                    element);
            }
            else
            {
                this.Children.Add(element);
            }

            return element;
        }

        /// <summary>
        /// Only the direct children are unregistered by Id; Ids of deeper descendants remain in the
        /// registry.
        /// </summary>
        public void RemoveAllChildren()
        {
            foreach (SvgElement2 child in this.Children)
            {
                if (child != null && child.Id != null)
                {
                    this.Document.RemoveElement(
                        child.Id);
                }
            }

            this.Children.Clear();
        }

        /// <summary>
        /// Applies the full ComputedStyle transform, ancestors included, to the path from GetPath.
        /// SKPath.Transform changes that path object in place.
        /// </summary>
        public virtual SKPath GetTransformedPath()
        {
            SKPath path = this.GetPath();
            if (!this.ComputedStyle.Transform.IsIdentity)
            {
                var matrix = this.ComputedStyle.Transform;
                path.Transform(matrix);
            }

            return path;
        }

        public SKRect GetTransformedBounds()
        {
            SKPath path = this.GetTransformedPath();
            SKRect result;
            path.GetTightBounds(out result);
            return result;
        }

        /// <summary>
        /// Uses only this element's own Style.Transform and ignores its ancestors. The Local
        /// methods serve the non-absolute mode of the transform helpers.
        /// </summary>
        public SKPath GetLocalPath()
        {
            SKPath path = this.GetPath();
            if (!this.Style.Transform.IsIdentity)
            {
                var matrix = this.Style.Transform;
                path.Transform(matrix);
            }

            return path;
        }

        public SKRect GetLocalBounds()
        {
            SKPath path = this.GetLocalPath();
            SKRect result;
            path.GetTightBounds(out result);
            return result;
        }

        public SKPath GetClipGeometry()
        {
            return this.BuildClipGeometry(new SKMatrix());
        }

        /// <summary>
        /// Combines two clip sources: the elements named in ComputedStyle.ClassList and this
        /// element's accumulated ClipGeometry. Each ClassList entry loses its first character
        /// before lookup, the element found is cast to GroupElement, and the transformed paths of
        /// all entries are intersected. That result is transformed by matrix and then intersected
        /// with ClipGeometry, or replaced by a copy of ClipGeometry when there were no entries.
        /// Null means there is no clip at all.
        /// </summary>
        public SKPath BuildClipGeometry(SKMatrix matrix)
        {
            SKPath path = null;
            if (this.ComputedStyle.ClassList.Count > 0)
            {
                foreach (string id in this.ComputedStyle.ClassList)
                {
                    SKPath clipPath = ((Svg.Elements.GroupElement)this.Document.GetElement(id.Substring(1))).GetTransformedPath();
                    if (path == null)
                    {
                        path = clipPath;
                    }
                    else
                    {
                        path = path.Op(
                            clipPath,
                            SKPathOp.Intersect);
                    }
                }
            }

            // Both identity and SKMatrix.Empty skip the transform.
            if (path != null && !matrix.IsIdentity && matrix != SKMatrix.Empty)
            {
                path.Transform(matrix);
            }

            if (this.ClipGeometry == null)
            {
                return path;
            }

            if (path == null)
            {
                path = new SKPath();
                path.AddPath(
                    this.ClipGeometry,
                    SKPathAddMode.Append);
            }
            else
            {
                path = path.Op(
                    this.ClipGeometry,
                    SKPathOp.Intersect);
            }

            return path;
        }

        /// <summary>
        /// Intersects the transformed geometry with a clip built in the same computed transform. A
        /// null or empty clip leaves the path as it is.
        /// </summary>
        public virtual SKPath GetClippedPath()
        {
            SKPath path = this.GetTransformedPath();
            SKPath clipPath = this.BuildClipGeometry(this.ComputedStyle.Transform);
            if (clipPath != null && !clipPath.IsEmpty)
            {
                path = path.Op(
                    clipPath,
                    SKPathOp.Intersect);
            }

            return path;
        }

        /// <summary>
        /// The region's bounding rectangle comes from truncating the float bounds. For example,
        /// Left 10.7 and Right 20.3 give 10 and 20, so a partial pixel column at the right edge is
        /// dropped.
        /// </summary>
        public SKRegion GetRegion()
        {
            var region = new SKRegion();
            SKPath path = this.GetClippedPath();
            SKRect bounds;
            path.GetTightBounds(out bounds);
            region.SetPath(
                path,
                new SKRegion(
                    new SKRectI(
                        (int)bounds.Left,
                        (int)bounds.Top,
                        (int)bounds.Right,
                        (int)bounds.Bottom)));
            return region;
        }

        public SKRect GetClippedBounds()
        {
            SKPath path = this.GetClippedPath();
            SKRect result;
            path.GetTightBounds(out result);
            return result;
        }

        /// <summary>
        /// Length of the segment from (X1, Y1) to (X2, Y2) in Style; for example, (0, 0) to (3, 4)
        /// gives 5. No transform is applied.
        /// </summary>
        public float GetDiagonal()
        {
            return (float)System.Math.Sqrt(
                System.Math.Pow(
                    this.Style.X2 - this.Style.X1,
                    2.0)
                + System.Math.Pow(
                    this.Style.Y2 - this.Style.Y1,
                    2.0));
        }

        /// <summary>
        /// Searches direct children only, unlike FindByName and FindById, which recurse.
        /// </summary>
        public List<SvgElement2> FindByClass(string className)
        {
            var list = new List<SvgElement2>();
            foreach (SvgElement2 child in this.Children)
            {
                if (child != null && child.Style.GetClassNames().Contains(className))
                {
                    list.Add(child);
                }
            }

            return list;
        }

        /// <summary>
        /// Depth-first: each match is listed before its own descendants, and this element itself is
        /// never included.
        /// </summary>
        public List<SvgElement2> FindByName(string elementName)
        {
            var list = new List<SvgElement2>();
            foreach (SvgElement2 child in this.Children)
            {
                if (child == null)
                {
                    continue;
                }

                if (child.ElementName.Equals(elementName))
                {
                    list.Add(child);
                }

                list.AddRange(
                    child.FindByName(elementName));
            }

            return list;
        }

        /// <summary>
        /// Clears ComputedStyle throughout the subtree, so the next ComputeStyle or
        /// UpdateTransformTree rebuilds it. Render needs it rebuilt first, and only a Render on the
        /// root does that by itself.
        /// </summary>
        public void ResetStyles()
        {
            this.ComputedStyle = null;
            foreach (SvgElement2 child in this.Children)
            {
                if (child != null)
                {
                    child.ResetStyles();
                }
            }
        }

        /// <summary>
        /// Exact test against the clipped shape. Coordinates are truncated toward zero, so (4.9,
        /// -0.5) tests (4, 0), and the region is rebuilt on every call.
        /// </summary>
        public bool ContainsPoint(
            float x,
            float y)
        {
            return this.GetRegion().Contains(
                (int)x,
                (int)y);
        }

        public bool ContainsPoint(SKPoint point)
        {
            return this.ContainsPoint(
                point.X,
                point.Y);
        }

        /// <summary>
        /// Coarser and cheaper than ContainsPoint. It tests only the bounding box of the
        /// transformed path and ignores clipping, so points in a shape's empty corners still count
        /// as hits.
        /// </summary>
        public bool IsHit(
            float x,
            float y)
        {
            SKPath path = this.GetTransformedPath();
            SKRect bounds;
            path.GetTightBounds(out bounds);
            return bounds.Contains(
                x,
                y);
        }

        public bool IsHit(SKPoint point)
        {
            return this.IsHit(
                point.X,
                point.Y);
        }

        public void SetAttribute(
            string name,
            object value)
        {
            this.SetAttribute(
                name,
                value,
                false);
        }

        /// <summary>
        /// Writes the value's string form into Style only and does not refresh ComputedStyle. The
        /// change therefore shows after the next UpdateTransformTree, for example a Render on the
        /// root. With recursive set, every non-null descendant gets the same value. A null value
        /// throws NullReferenceException from ToString.
        /// </summary>
        public void SetAttribute(
            string name,
            object value,
            bool recursive)
        {
            this.Style.SetAttribute(
                name,
                value.ToString(),
                true);
            if (!recursive)
            {
                return;
            }

            foreach (SvgElement2 child in this.Children)
            {
                if (child == null)
                {
                    continue;
                }

                child.SetAttribute(
                    name,
                    value,
                    recursive);
            }
        }

        /// <summary>
        /// Does nothing for an element that is not a direct child; otherwise it also unregisters
        /// the child's Id. The removed element keeps its Parent reference.
        /// </summary>
        public void RemoveChild(SvgElement2 child)
        {
            if (!this.Children.Contains(child))
            {
                return;
            }

            this.Children.Remove(child);
            if (child.Id != null)
            {
                this.Document.RemoveElement(child.Id);
            }
        }

        /// <summary>
        /// Children are removed and unregistered first, and then this element is taken out of its
        /// parent. A parentless element only loses its children.
        /// </summary>
        public void Remove()
        {
            this.RemoveAllChildren();
            SvgElement2 parent = this.Parent;
            if (parent == null)
            {
                return;
            }

            parent.RemoveChild(this);
        }

        /// <summary>
        /// Applies matrix in document space. With P the parent's computed transform and L the local
        /// transform, the new local transform is inverse(P)·matrix·P·L, so P times it equals
        /// matrix·P·L: the existing placement followed by matrix. The subtree is then recomputed.
        /// </summary>
        public void ApplyMatrix(SKMatrix matrix)
        {
            var parentMatrix = SKMatrix.CreateIdentity();
            if (this.HasParent())
            {
                parentMatrix = this.Parent.ComputedStyle.GetTransform();
            }

            SKMatrix localMatrix = MatrixHelper.CopyMatrix(
                this.Style.GetTransform());
            SKMatrix result = MatrixHelper.CopyMatrix(parentMatrix.Invert());
            result = result.PreConcat(matrix);
            result = result.PreConcat(parentMatrix);
            result = result.PreConcat(localMatrix);
            this.Style.Transform = result;
            this.UpdateTransformTree();
        }

        /// <summary>
        /// Post-concatenates onto the local transform, so matrix acts after L, in the parent's
        /// coordinate space. Unlike ApplyMatrix it does not call UpdateTransformTree, so
        /// ComputedStyle stays stale until the next update.
        /// </summary>
        public void AppendMatrix(SKMatrix matrix)
        {
            SKMatrix result = MatrixHelper.CopyMatrix(
                this.Style.GetTransform());
            result = result.PostConcat(matrix);
            this.Style.Transform = result;
        }

        public void TranslateBy(SKPoint offset)
        {
            this.Translate(
                offset.X,
                offset.Y,
                true);
        }

        /// <summary>
        /// absolute picks ApplyMatrix, which takes the offset in document space, over AppendMatrix,
        /// which takes it in the parent's space.
        /// </summary>
        public void Translate(
            float dx,
            float dy,
            bool absolute = true)
        {
            SKMatrix matrix = SKMatrix.CreateIdentity();
            matrix = MatrixHelper.PostTranslate(
                matrix,
                dx,
                dy);
            if (absolute)
            {
                this.ApplyMatrix(matrix);
                return;
            }

            this.AppendMatrix(matrix);
        }

        public void Align(
            SKPoint point,
            SVGContentAlignment alignment,
            bool absolute = true)
        {
            this.Align(
                point.X,
                point.Y,
                alignment,
                absolute);
        }

        /// <summary>
        /// Measures transformed or local bounds to match the mode. SvgUtilities.ComputeAlignedPoint
        /// then derives an offset from those bounds, the target point and the alignment, and the
        /// element is translated by that offset.
        /// </summary>
        public void Align(
            float x,
            float y,
            SVGContentAlignment alignment,
            bool absolute = true)
        {
            SKRect bounds;
            if (absolute)
            {
                bounds = this.GetTransformedBounds();
            }
            else
            {
                bounds = this.GetLocalBounds();
            }

            SKPoint point = SvgUtilities.ComputeAlignedPoint(
                bounds,
                new SKPoint(
                    x,
                    y),
                alignment);
            this.Translate(
                point.X,
                point.Y,
                absolute);
        }

        /// <summary>
        /// Moves the element so that its bounds' top-left corner plus offset lands on position. For
        /// example, Left 10, offset.X 5 and position.X 40 translate by 25, putting Left at 35.
        /// </summary>
        public void DragBy(
            SKPoint offset,
            SKPoint position,
            bool absolute = true)
        {
            SKRect bounds = absolute ? this.GetTransformedBounds() : this.GetLocalBounds();
            float x = bounds.Left;
            float y = bounds.Top;
            this.Translate(
                position.X - (x + offset.X),
                position.Y - (y + offset.Y),
                absolute);
        }

        /// <summary>
        /// Translates by the vector from one point to the other; for example, (2, 3) to (5, 7)
        /// moves by (3, 4).
        /// </summary>
        public void Shift(
            SKPoint from,
            SKPoint to,
            bool absolute = true)
        {
            float x = to.X - from.X;
            float y = to.Y - from.Y;
            this.Translate(
                x,
                y,
                absolute);
        }

        /// <summary>
        /// Uses the root's untransformed bounds. The aligned point for the root's top-left corner
        /// is negated and shifted by that corner, and the result becomes the absolute target passed
        /// to Align.
        /// </summary>
        public void AlignToRoot(SVGContentAlignment alignment)
        {
            SKRect bounds = this.Document.RootElement.GetBounds();
            SKPoint point = SvgUtilities.ComputeAlignedPoint(
                bounds,
                new SKPoint(
                    bounds.Left,
                    bounds.Top),
                alignment);
            float x = -point.X + bounds.Left;
            float y = -point.Y + bounds.Top;
            this.Align(
                x,
                y,
                alignment,
                true);
        }

        public void Scale(
            float scaleX,
            float scaleY,
            SKPoint pivot)
        {
            this.Scale(
                scaleX,
                scaleY,
                pivot,
                true);
        }

        /// <summary>
        /// The pivot stays fixed; for example, a scale of 2 about (10, 10) maps (20, 10) to (30,
        /// 10).
        /// </summary>
        public void Scale(
            float scaleX,
            float scaleY,
            SKPoint pivot,
            bool absolute)
        {
            SKMatrix matrix = SKMatrix.CreateScale(
                scaleX,
                scaleY,
                pivot.X,
                pivot.Y);
            if (absolute)
            {
                this.ApplyMatrix(matrix);
                return;
            }

            this.AppendMatrix(matrix);
        }

        public void ResizeAligned(
            float scaleX,
            float scaleY,
            SVGContentAlignment alignment,
            bool absolute = true)
        {
            SKRect bounds = absolute ? this.GetTransformedBounds() : this.GetLocalBounds();
            // The pivot is the bounds' top-left corner minus the point ComputeAlignedPoint returns
            // for that corner and the alignment.
            SKPoint point = SvgUtilities.ComputeAlignedPoint(
                bounds,
                new SKPoint(
                    bounds.Left,
                    bounds.Top),
                alignment);
            var pivot = new SKPoint(
                bounds.Left - point.X,
                bounds.Top - point.Y);
            this.Scale(
                scaleX,
                scaleY,
                pivot,
                absolute);
        }

        /// <summary>
        /// Converts size deltas into scale factors; for example, width 100 with deltaWidth 50 gives
        /// 1.5. Bounds with zero width or height produce an infinite or NaN factor from float
        /// division.
        /// </summary>
        public void Resize(
            float deltaWidth,
            float deltaHeight,
            SKPoint pivot,
            bool absolute = true)
        {
            SKRect bounds = absolute ? this.GetTransformedBounds() : this.GetLocalBounds();
            float scaleX = (bounds.Width + deltaWidth) / bounds.Width;
            float scaleY = (bounds.Height + deltaHeight) / bounds.Height;
            this.Scale(
                scaleX,
                scaleY,
                pivot,
                absolute);
        }

        public void ResizeAligned(
            float deltaWidth,
            float deltaHeight,
            SVGContentAlignment alignment)
        {
            this.ResizeAnchored(
                deltaWidth,
                deltaHeight,
                alignment,
                true);
        }

        /// <summary>
        /// Uses the same delta-to-factor conversion as Resize, then scales about a pivot derived
        /// from the alignment.
        /// </summary>
        public void ResizeAnchored(
            float deltaWidth,
            float deltaHeight,
            SVGContentAlignment alignment,
            bool absolute)
        {
            SKRect bounds = absolute ? this.GetTransformedBounds() : this.GetLocalBounds();
            float scaleX = (bounds.Width + deltaWidth) / bounds.Width;
            float scaleY = (bounds.Height + deltaHeight) / bounds.Height;
            this.ResizeAligned(
                scaleX,
                scaleY,
                alignment,
                true);
        }

        /// <summary>
        /// ComputeAlignedRect sizes and places a rectangle inside the target's dimensions for the
        /// current width and height. The element is scaled about its top-left corner first and only
        /// then moved, because Align measures the already scaled bounds. The fitted rectangle is
        /// relative to the target, which is why target.Left and target.Top are added.
        /// </summary>
        public void FitTo(
            SKRect target,
            SVGContentAlignment alignment,
            bool absolute = true)
        {
            SKRect bounds = absolute ? this.GetTransformedBounds() : this.GetLocalBounds();
            SKRect fitted = SvgUtilities.ComputeAlignedRect(
                bounds.Width,
                bounds.Height,
                target.Width,
                target.Height,
                alignment);
            float scaleX = fitted.Width / bounds.Width;
            float scaleY = fitted.Height / bounds.Height;
            float left = fitted.Left + target.Left;
            float top = fitted.Top + target.Top;
            this.ResizeAligned(
                scaleX,
                scaleY,
                SVGContentAlignment.TopLeft,
                absolute);
            this.Align(
                left,
                top,
                SVGContentAlignment.TopLeft,
                absolute);
        }

        public void Rotate(
            float angle,
            float centerX,
            float centerY,
            bool degrees = true,
            bool absolute = true)
        {
            this.Rotate(
                angle,
                new SKPoint(
                    centerX,
                    centerY),
                degrees,
                absolute);
        }

        /// <summary>
        /// Radians are converted to degrees before rotating about center; for example, π/2 becomes
        /// 90.
        /// </summary>
        public void Rotate(
            float angle,
            SKPoint center,
            bool degrees = true,
            bool absolute = true)
        {
            if (!degrees)
            {
                angle = (float)(angle * 180f / System.Math.PI);
            }

            SKMatrix matrix = SKMatrix.CreateRotationDegrees(
                angle,
                center.X,
                center.Y);
            if (absolute)
            {
                this.ApplyMatrix(matrix);
                return;
            }

            this.AppendMatrix(matrix);
        }

        public void RotateAligned(
            float angle,
            SVGContentAlignment alignment,
            bool degrees)
        {
            this.RotateAligned(
                angle,
                alignment,
                degrees,
                true);
        }

        public void RotateAligned(
            float angle,
            SVGContentAlignment alignment,
            bool degrees,
            bool absolute)
        {
            if (!degrees)
            {
                angle = (float)(angle * 180f / System.Math.PI);
            }

            // The rotation center comes from the alignment in the same way as the pivot in
            // ResizeAligned.
            SKRect bounds = absolute ? this.GetTransformedBounds() : this.GetLocalBounds();
            SKPoint point = SvgUtilities.ComputeAlignedPoint(
                bounds,
                new SKPoint(
                    bounds.Left,
                    bounds.Top),
                alignment);
            var center = new SKPoint(
                bounds.Left - point.X,
                bounds.Top - point.Y);
            SKMatrix matrix = SKMatrix.CreateRotationDegrees(
                angle,
                center.X,
                center.Y);
            if (absolute)
            {
                this.ApplyMatrix(matrix);
                return;
            }

            this.AppendMatrix(matrix);
        }

        /// <summary>
        /// Matches Style.Name case-insensitively, not Id, and lists this element before its
        /// descendants.
        /// </summary>
        public List<SvgElement2> FindById(string name)
        {
            var list = new List<SvgElement2>();
            if (this.Style.Name != null && this.Style.Name.Equals(
                    name,
                    System.StringComparison.OrdinalIgnoreCase))
            {
                list.Add(this);
            }

            foreach (SvgElement2 child in this.Children)
            {
                if (child == null)
                {
                    continue;
                }

                list.AddRange(
                    child.FindById(name));
            }

            return list;
        }

        /// <summary>
        /// Same walk as FindById, but against several names. The break keeps an element from being
        /// added twice when names repeat or differ only in case.
        /// </summary>
        public List<SvgElement2> FindByIds(List<string> names)
        {
            var list = new List<SvgElement2>();
            if (this.Style.Name != null)
            {
                foreach (string name in names)
                {
                    if (this.Style.Name.Equals(
                            name,
                            System.StringComparison.OrdinalIgnoreCase))
                    {
                        list.Add(this);
                        break;
                    }
                }
            }

            foreach (SvgElement2 child in this.Children)
            {
                if (child == null)
                {
                    continue;
                }

                list.AddRange(
                    child.FindByIds(names));
            }

            return list;
        }

        /// <summary>
        /// All direct children come first, then each child's descendants in turn, so the order is
        /// not a pure depth-first walk. Null children appear in the first batch but are not
        /// descended into.
        /// </summary>
        public List<SvgElement2> GetDescendants()
        {
            var list = new List<SvgElement2>();
            list.AddRange(
                this.Children);
            foreach (SvgElement2 child in this.Children)
            {
                if (child == null)
                {
                    continue;
                }

                list.AddRange(
                    child.GetDescendants());
            }

            return list;
        }

        /// <summary>
        /// Writes the four attributes named by the table's X, Y, Width and Height getters on this
        /// element only. ComputedStyle is not refreshed.
        /// </summary>
        public void SetBounds(SKRect bounds)
        {
            this.SetAttribute(
                Support.StringTable.GetXAttributeName(),
                bounds.Left,
                false);
            this.SetAttribute(
                Support.StringTable.GetYAttributeName(),
                bounds.Top,
                false);
            this.SetAttribute(
                Support.StringTable.GetWidthAttributeName(),
                bounds.Width,
                false);
            this.SetAttribute(
                Support.StringTable.GetHeightAttributeName(),
                bounds.Height,
                false);
        }

        /// <summary>
        /// Each call wraps this element in a new ViewAnimator.
        /// </summary>
        public ViewAnimator Select()
        {
            return new ViewAnimator(this);
        }

        /// <summary>
        /// Empty hook that subclasses can override.
        /// </summary>
        public virtual void OnUpdated()
        {
        }

        /// <summary>
        /// The scale factors are target-to-source size ratios; for example, a 50-wide source and a
        /// 100-wide target give 2. Scaling is about the source's top-left corner, combined with a
        /// translation by the difference between the two top-left corners. A zero-sized source
        /// gives infinite or NaN factors.
        /// </summary>
        public static SKMatrix ComputeFitMatrix(SKRect source, SKRect target)
        {
            float scaleX = target.Width / source.Width;
            float scaleY = target.Height / source.Height;
            float x = target.Left - source.Left;
            float y = target.Top - source.Top;
            return MatrixHelper.PostTranslate(
                SKMatrix.CreateScale(
                    scaleX,
                    scaleY,
                    source.Left,
                    source.Top),
                x,
                y);
        }

        /// <summary>
        /// Untransformed geometry from the subclass. Bounds, hit tests, regions and clipping all
        /// start from this path.
        /// </summary>
        public abstract SKPath GetPath();

        /// <summary>
        /// Render calls this after its renderable and display checks, inside any clip it has set.
        /// </summary>
        public abstract void RenderContent(SKCanvas canvas, SKPaint paint);
    }
}
