using System.Collections.Generic;
using Alerts;
using SkiaSharp;
using Support;
using Svg.Elements;
using Xunit;

namespace TestCentre.Tests
{
    // Tag names come from the string table getters, as CreateElement matches them. Of the attribute
    // names only the one-letter x, y, r and d are plain in SetAttribute; width, height, fill and
    // transform are hidden texts, and so are the path-data patterns, so those values are set on the
    // parsed elements through their own fields and methods.
    public class SvgTests
    {
        private static SvgRenderer Parse()
        {
            string svg = $"<{StringTable.GetGroup2TagName()}>"
                + $"<{StringTable.GetRectTagName()} x=\"10\" y=\"20\"/>"
                + $"<{StringTable.GetCircleTagName()} r=\"5\"/>"
                + $"<{StringTable.GetCompositeTagName()}><{StringTable.GetPathTagName()} d=\"M0 0\"/></{StringTable.GetCompositeTagName()}>"
                + $"</{StringTable.GetGroup2TagName()}>";
            var renderer = new SvgRenderer(svg);
            SvgElement2 root = renderer.GetRootElement();
            root.Style.Width = 100;
            root.Style.Height = 100;
            root.Children[0].Style.Width = 30;
            root.Children[0].Style.Height = 10;
            root.Children[0].Style.Fill = "Navy";
            var path = (PathElement)root.Children[2].Children[0];
            path.GetSegments().Clear();
            path.GetSegments().Add(new KeyValuePair<string, float[]>("M", new float[] { 0, 0 }));
            path.GetSegments().Add(new KeyValuePair<string, float[]>("h", new float[] { 20 }));
            path.GetSegments().Add(new KeyValuePair<string, float[]>("v", new float[] { 20 }));
            path.GetSegments().Add(new KeyValuePair<string, float[]>("Z", new float[0]));
            path.Style.Fill = "Black";
            root.Children[2].Translate(60, 70, false);
            return renderer;
        }

        [Fact]
        public void ParsedDocumentHasElementsWithTheirBounds()
        {
            SvgRenderer renderer = Parse();
            SvgElement2 root = renderer.GetRootElement();
            Assert.IsType<GroupElement2>(root);
            Assert.IsType<RectElement>(root.Children[0]);
            Assert.IsType<CircleElement>(root.Children[1]);
            Assert.IsType<CompositeElement>(root.Children[2]);
            root.UpdateTransformTree();
            Assert.Equal(new SKRect(10, 20, 40, 30), root.Children[0].GetTransformedBounds());
            Assert.Equal(new SKRect(-5, -5, 5, 5), root.Children[1].GetBounds());
            Assert.Equal(new SKRect(0, 0, 20, 20), root.Children[2].Children[0].GetBounds());
            Assert.Equal(new SKRect(60, 70, 80, 90), root.Children[2].GetTransformedBounds());
            Assert.Equal(new SKRect(0, 0, 100, 100), renderer.GetBounds());

            // A smooth curve after a quadratic one reflects that curve's control point.
            var path = (PathElement)root.Children[2].Children[0];
            path.GetSegments().Clear();
            path.GetSegments().Add(new KeyValuePair<string, float[]>("M", new float[] { 0, 0 }));
            path.GetSegments().Add(new KeyValuePair<string, float[]>("Q", new float[] { 10, 10, 20, 0 }));
            path.GetSegments().Add(new KeyValuePair<string, float[]>("T", new float[] { 40, 0 }));
            Assert.Equal(-5, path.GetBounds().Top, 3);

            // A relative moveto after a close starts from the closed subpath's start.
            path.GetSegments().Clear();
            path.GetSegments().Add(new KeyValuePair<string, float[]>("M", new float[] { 0, 0 }));
            path.GetSegments().Add(new KeyValuePair<string, float[]>("h", new float[] { 20 }));
            path.GetSegments().Add(new KeyValuePair<string, float[]>("v", new float[] { 20 }));
            path.GetSegments().Add(new KeyValuePair<string, float[]>("z", new float[0]));
            path.GetSegments().Add(new KeyValuePair<string, float[]>("m", new float[] { 5, 30 }));
            path.GetSegments().Add(new KeyValuePair<string, float[]>("h", new float[] { 1 }));
            Assert.Equal(new SKRect(0, 0, 20, 30), path.GetBounds());
        }

        [Fact]
        public void AnEmptyNumberOrAnUnknownTagDoesNotStopTheDocument()
        {
            string group = StringTable.GetGroup2TagName();
            SvgElement2 root = new SvgRenderer($"<{group}><{StringTable.GetRectTagName()} x=\"\"/><unknown/></{group}>").GetRootElement();
            Assert.Equal(0, root.Children[0].Style.X);
            Assert.Empty(root.FindByName("none"));
        }

        [Fact]
        public void RendersToBitmapScaledAndLeavesTheRootTransform()
        {
            SvgRenderer renderer = Parse();
            using (SKBitmap bitmap = renderer.RenderToBitmap(200, 200))
            {
                Assert.Equal(200, bitmap.Width);
                Assert.Equal(SKColors.Navy, bitmap.GetPixel(30, 50));
                Assert.Equal(SKColors.Black, bitmap.GetPixel(150, 160));
                Assert.Equal(0, bitmap.GetPixel(5, 5).Alpha);
                Assert.Equal(0, bitmap.GetPixel(125, 175).Alpha);
            }
            Assert.True(renderer.GetRootElement().Style.Transform.IsIdentity);
            Assert.Same(renderer.GetRootElement().Children[0],
                renderer.HitTest(15, 25, 100, 100, Welnora.SVGraphics.SVGContentAlignment.TopLeft, SKMatrix.CreateIdentity(), true, false));
        }

        [Fact]
        public void ViewBoxIsFittedIntoTheRootSize()
        {
            SvgRenderer renderer = Parse();
            renderer.GetRootElement().Style.ViewBox = new ViewBoxTransform("0 0 50 50");
            using (SKBitmap bitmap = renderer.RenderToBitmap(100, 100))
            {
                Assert.Equal(SKColors.Navy, bitmap.GetPixel(70, 55));
                Assert.Equal(0, bitmap.GetPixel(15, 25).Alpha);
            }
        }

        [Fact]
        public void AnimatorMovesElementToTargetAtLastFrame()
        {
            SvgElement2 root = Parse().GetRootElement();
            root.UpdateTransformTree();
            SvgElement2 rect = root.Children[0];
            ViewAnimator animator = rect.Select().WithTiming(10, 1).AddZoom(50, 60);
            animator.PrepareFrame();
            animator.ApplyProgress(10);
            root.UpdateTransformTree();
            SKRect bounds = rect.GetTransformedBounds();
            Assert.Equal(50, bounds.Left, 3);
            Assert.Equal(60, bounds.Top, 3);
            Assert.True(animator.IsSettled());
        }
    }
}
