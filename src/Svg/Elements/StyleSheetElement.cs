/*
 * Parses the text of a style element into selector rules at construction and looks them up by
 * selector. It neither draws nor contributes geometry.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using SkiaSharp;
using Alerts;
using Support;

namespace Svg.Elements
{
    class StyleSheetElement : SvgElement2
    {
        private Dictionary<String, SvgElement> rules;

        public StyleSheetElement(ElementRegistry _doc, XElement _element, SvgElement2 _parrent, int _index) : base(_doc, _element, _parrent, _index)
        {
            this.ElementName = StringTable.StyleTagName();
            this.IsRenderable = false;
            this.rules = new Dictionary<String, SvgElement>();
            String content = _element.Value;
            // Each StyleRulePattern match gives the selector in group 1 and the declaration body
            // in group 2. The constructor needs a non-null element.
            Regex rgx = new Regex(StringTable.StyleRulePattern());
            foreach (Match match in rgx.Matches(content))
            {
                this.AddRule(match.Groups[1].Value, match.Groups[2].Value);
            }
        }

        private void AddRule(String _selector, String _body)
        {
            // Both the selector and the body are trimmed, so lookups must use the trimmed selector
            // text.
            SvgElement style = new SvgElement();
            style.ParseStyle(_body.Trim());
            // A repeated selector replaces the earlier rule.
            this.rules[_selector.Trim()] = style;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown selector, so call HasRule first. Lookup is
        /// exact and case-sensitive.
        /// </summary>
        public SvgElement GetRule(String _selector)
        {
            return this.rules[_selector];
        }

        public bool HasRule(String _selector)
        {
            return this.rules.ContainsKey(_selector);
        }

        public override SKPath GetPath()
        {
            return new SKPath();
        }

        public override void RenderContent(SKCanvas _canv, SKPaint _paint)
        {
        }
    }
}
