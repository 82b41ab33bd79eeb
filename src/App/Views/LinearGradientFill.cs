/*
 * Builds a Skia linear gradient shader for a target element. CreateShader first gathers the color
 * stops. When Style.FillRule is set, it puts another element's stops ahead of its own and merges
 * that element's style under this one. It then picks a reference rectangle and maps the four
 * endpoint values into it. Finally it turns each stop into a color and a position, and joins the
 * target's transform with the gradient's own transform.
 */
namespace App.Views
{
    using System.Collections.Generic;
    using System.Xml.Linq;
    using SkiaSharp;
    using Svg.Elements;
    using Alerts;
    using Support;

    /// <summary>
    /// Graphics style gradient color
    /// </summary>
    internal class LinearGradientFill : SvgPaintServer
    {
        public LinearGradientFill(ElementRegistry registry, XElement node, SvgElement2 parent, int index) : base(registry, node, parent, index)
        {
            /// <summary>
            /// Graphics element type
            /// </summary>
            ElementName = StringTable.GetString733();
        }

        public override SKShader CreateShader(SKRect area, SvgElement2 target)
        {
            SKRect id = target.GetBounds();
            List<SvgElement2> m_list = new List<SvgElement2>();
            if (!string.IsNullOrEmpty(Style.FillRule))
            {
                // If the style has an inheritance relationship, obtain all inherited style information
                SvgElement2 m_own = Document.GetElement(Style.FillRule.Substring(1));
                m_list.AddRange(m_own.Children);
                m_list.AddRange(Children);
                // The referenced style's clone gets this element's raw attributes laid over it and
                // then replaces Style, so later reads see the merged values.
                SvgElement m_style = m_own.Style.Clone();

                // Set the properties of the inherited style to this style
                m_style.InheritRawAttributes(Style);
                Style = m_style;
            } else
            {
                // No copy is made here: the loop below reads the Children list itself.
                m_list = Children;
            }

            SKRect m_rect = id;
            // By default the target's own bounds are the reference box; one specific GradientUnits
            // value switches to the area passed in instead.
            if (!string.IsNullOrEmpty(Style.GradientUnits) && Style.GradientUnits.Equals(StringTable.GetString2900()))
            {
                m_rect = area;
            }
            // When IsNone holds for the coordinate's key, the value is a percentage of the box;
            // otherwise it is an offset from the box corner. With Left 10 and Width 200, an X1 of
            // 25 gives 60 as a percentage and 35 otherwise.
            var m_pointStartX = m_rect.Left + (Style.IsNone(StringTable.GetString646()) ? m_rect.Width * Style.X1 / 100 : Style.X1);
            var m_pointStartY = m_rect.Top + (Style.IsNone(StringTable.GetString648()) ? m_rect.Height * Style.Y1 / 100 : Style.Y1);
            var m_pointEndX = m_rect.Left + (Style.IsNone(StringTable.GetString647()) ? m_rect.Width * Style.X2 / 100 : Style.X2);
            var m_pointEndY = m_rect.Top + (Style.IsNone(StringTable.GetString649()) ? m_rect.Height * Style.Y2 / 100 : Style.Y2);
            var m_count = m_list.Count;
            SKColor[] m_colors = new SKColor[m_count];
            float[] m_position = new float[m_count];
            for (int index = 0; index < m_count; index++)
            {
                // Every gathered child must be a StopElement, or this cast throws.
                StopElement m_color = (StopElement)m_list[index];
                m_colors[index] = m_color.GetColorWithOpacity(target.ComputedStyle);
                // The first stop is pinned to 0 and the last to 1, and inner stops take their
                // DashOffset. Three stops give 0, that offset, 1, and a single stop gives 0.
                m_position[index] = index == 0 ? 0f : index == m_count - 1 ? 1f : m_color.Style.DashOffset;
            }

            SKMatrix m_matrix = SKMatrix.CreateIdentity();
            if (!target.ComputedStyle.Transform.IsIdentity)
            {
                m_matrix = m_matrix.PostConcat(target.ComputedStyle.Transform);
            }

            if (!Style.GradientTransform.IsIdentity)
            {
                // PreConcat makes the gradient transform act on the points first, followed by the
                // target transform added with PostConcat.
                m_matrix = m_matrix.PreConcat(Style.GradientTransform);
            }
            return SKShader.CreateLinearGradient(
                new SKPoint(m_pointStartX, m_pointStartY),
                new SKPoint(m_pointEndX, m_pointEndY),
                m_colors,
                m_position,
                Style.GetTileMode(),
                m_matrix
            );
        }
    }
}
