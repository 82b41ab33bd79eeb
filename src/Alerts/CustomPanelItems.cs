/*
 * Supplies the building blocks for a panel of clickable items and for JSON-driven text. FlowItem
 * is the abstract base of an item: a subclass provides the Control and Draw, and the base keeps
 * the colors, the toggle and enabled state, and the tooltip. ApplyColors turns that state into the
 * current back and fore colors, which Draw then paints with the brushes. Setting Alignment asks
 * the owning FlowContainer to rebuild its layout. JsonListHelper converts loosely typed dictionary
 * values into typed objects through Json.NET tokens, and TemplateRenderer expands ${...}
 * placeholders by parsing each one as JSON key-value pairs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Lib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
using Support;

namespace Alerts
{
    abstract class FlowItem
    {
        /// <summary>
        /// Edge length in pixels that the Image setter scales new images to; set it before
        /// assigning Image, because an image already stored is not scaled again.
        /// </summary>
        int iconSize = 30;
        /// <summary>
        /// Must be assigned by the subclass before Visible, ToolTipText or Enabled is set, since
        /// those setters use it directly.
        /// </summary>
        protected Control itemControl;
        protected Color normalBackColor;
        protected Color normalForeColor;
        protected Color activeBackColor;
        protected Color activeForeColor;
        /// <summary>
        /// Color.Empty means no override; ApplyColors uses the override pair only when the back
        /// override is set and the item is toggled.
        /// </summary>
        protected Color overrideForeColor = Color.Empty;
        protected Color overrideBackColor = Color.Empty;
        protected string text;
        protected Image image;
        /// <summary>
        /// The colors actually painted; ApplyColors recomputes them, and CreateBackgroundBrush and
        /// CreateForegroundBrush read them.
        /// </summary>
        protected Color currentBackColor = Color.DarkBlue;
        protected Color currentForeColor = Color.White;
        protected bool isHighlighted;
        /// <summary>
        /// Alpha values (0-255) that ApplyColors puts on the back color: activeAlpha when
        /// highlighted, inactiveAlpha when not highlighted or when disabled.
        /// </summary>
        protected int activeAlpha = 160;
        protected int inactiveAlpha = 32;
        protected bool isToggled;
        protected Font font = new Font(StringTable.GetString69(), 12, FontStyle.Bold);
        protected EventHandler clicked;
        protected ItemAlignment alignment;
        /// <summary>
        /// Set by FlowContainer.AddItem and null until then; the Alignment setter uses it to
        /// trigger a relayout.
        /// </summary>
        public FlowContainer owner;
        ToolTip _toolTip = new ToolTip();
        protected string tooltipText;
        bool _visible = true;
        protected int itemHeight = 40;
        protected int minWidth;
        protected int leftPadding = 5;
        protected int topPadding = 6;
        bool _enabled = true;
        bool _layoutEnabled = true;

        /// <summary>
        /// Replaces the ToolTip created by the field initializer with one set up for plain,
        /// animated, fading display.
        /// </summary>
        public FlowItem()
        {
            _toolTip = new ToolTip
            {
                IsBalloon = false,
                UseAnimation = true,
                UseFading = true
            };
        }

        /// <summary>
        /// Repaints the item; the Enabled setter and Toggle call it after changing state.
        /// </summary>
        public abstract void Draw();

        public int IconSize
        {
            get
            {
                return iconSize;
            }
            set
            {
                iconSize = value;
            }
        }

        public bool IsToggled
        {
            get
            {
                return isToggled;
            }
        }

        public int ItemHeight
        {
            get
            {
                return itemHeight;
            }
            set
            {
                itemHeight = value;
            }
        }

        public int MinWidth
        {
            get
            {
                return minWidth;
            }
            set
            {
                minWidth = value;
            }
        }

        public int LeftPadding
        {
            get
            {
                return leftPadding;
            }
            set
            {
                leftPadding = value;
            }
        }

        public int TopPadding
        {
            get
            {
                return topPadding;
            }
            set
            {
                topPadding = value;
            }
        }

        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
                // Copies the flag onto the control, so hiding the item also hides its widget
                // inside the container's flow panel.
                itemControl.Visible = _visible;
            }
        }

        public string ToolTipText
        {
            get
            {
                return tooltipText;
            }
            set
            {
                tooltipText = value;
                // Null or empty text calls RemoveAll on this item's own ToolTip instance, which
                // detaches the tip from the control.
                if (!string.IsNullOrEmpty(tooltipText))
                {
                    _toolTip.SetToolTip(itemControl, tooltipText);
                }
                else
                {
                    _toolTip.RemoveAll();
                }
            }
        }

        public int ActiveAlpha
        {
            get
            {
                return activeAlpha;
            }
            set
            {
                activeAlpha = value;
            }
        }

        public int InactiveAlpha
        {
            get
            {
                return inactiveAlpha;
            }
            set
            {
                inactiveAlpha = value;
            }
        }

        public ItemAlignment Alignment
        {
            get
            {
                return alignment;
            }
            set
            {
                alignment = value;
                // An item that has not been added yet has no owner; its alignment takes effect the
                // next time a container rebuilds.
                if (owner != null)
                {
                    owner.RebuildLayout();
                }
            }
        }

        public EventHandler Clicked
        {
            get
            {
                return clicked;
            }
            set
            {
                clicked = value;
            }
        }

        public Font Font
        {
            get
            {
                return font;
            }
            set
            {
                font = value;
            }
        }

        public Color NormalBackColor
        {
            get
            {
                return normalBackColor;
            }
            set
            {
                normalBackColor = value;
            }
        }

        public Color NormalForeColor
        {
            get
            {
                return normalForeColor;
            }
            set
            {
                normalForeColor = value;
            }
        }

        public Color ActiveBackColor
        {
            get
            {
                return activeBackColor;
            }
            set
            {
                activeBackColor = value;
            }
        }

        public Color ActiveForeColor
        {
            get
            {
                return activeForeColor;
            }
            set
            {
                activeForeColor = value;
            }
        }

        public Color OverrideBackColor
        {
            get
            {
                return overrideBackColor;
            }
            set
            {
                overrideBackColor = value;
            }
        }

        public Color OverrideForeColor
        {
            get
            {
                return overrideForeColor;
            }
            set
            {
                overrideForeColor = value;
            }
        }

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                // A non-null image is scaled to an IconSize square when assigned, so a 64x64 icon
                // becomes 30x30 at the default size; null clears the image.
                image = (value == null) ? value : CustomGraphics.ResizeImage(value
                    , new Size(IconSize, IconSize)
                    , false);
            }
        }

        public bool IsClickable
        {
            get
            {
                // An item counts as clickable only when a handler is attached and the item is
                // enabled.
                return ((clicked != null) && _enabled);
            }
        }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
                // Draw runs with _enabled already updated and before the control's own Enabled
                // changes.
                Draw();
                itemControl.Enabled = value;
            }
        }

        public bool LayoutEnabled
        {
            get
            {
                return _layoutEnabled;
            }
            set
            {
                _layoutEnabled = value;
            }
        }

        /// <summary>
        /// A disabled item uses the normal colors with inactiveAlpha and ignores highlight and
        /// override. An enabled item picks the active or normal pair by highlight and then sets the
        /// back alpha. For example, a highlighted item with activeAlpha 160 turns an opaque back
        /// color into one with alpha 160. A toggled item with an override back color then replaces
        /// both colors, and the override back color keeps its own alpha.
        /// </summary>
        protected void ApplyColors()
        {
            if (!_enabled)
            {
                currentBackColor = normalBackColor;
                currentForeColor = normalForeColor;
                currentBackColor = Color.FromArgb(inactiveAlpha, currentBackColor);
                return;
            }

            currentBackColor = isHighlighted ? activeBackColor : normalBackColor;
            currentForeColor = isHighlighted ? activeForeColor : normalForeColor;

            currentBackColor = Color.FromArgb(isHighlighted ? activeAlpha : inactiveAlpha, currentBackColor);

            if (overrideBackColor != Color.Empty && isToggled)
            {
                currentBackColor = overrideBackColor;
                currentForeColor = overrideForeColor;
            }
        }

        public Control GetControl()
        {
            return itemControl;
        }

        /// <summary>
        /// Each call creates a new SolidBrush, which the caller has to dispose.
        /// </summary>
        public Brush CreateBackgroundBrush()
        {
            return new SolidBrush(currentBackColor);
        }

        public Brush CreateForegroundBrush()
        {
            return new SolidBrush(currentForeColor);
        }

        /// <summary>
        /// A disabled item ignores the call. Otherwise the toggle state flips, the Clicked handler
        /// runs with null event args, and the item recolors and redraws. Because the handler runs
        /// first, it sees the new IsToggled value before the colors are reapplied.
        /// </summary>
        public virtual void Toggle()
        {
            if (!_enabled)
            {
                return;
            }

            isToggled = !isToggled;
            if (clicked != null)
            {
                clicked.Invoke(this, null);
            }

            ApplyColors();
            Draw();
        }
    }

    /// <summary>
    /// Static helpers that convert untyped dictionary values to T by going through Json.NET JToken
    /// conversion.
    /// </summary>
    class JsonListHelper
    {
        /// <summary>
        /// The value under the key converted to T, or T's default when the key is absent or null.
        /// </summary>
        public static T GetValue<T>(Dictionary<string, object> dictionary, string key)
        {
            if (dictionary.ContainsKey(key) && dictionary[key] != null)
            {
                return JToken.FromObject(dictionary[key]).ToObject<T>();
            }
            return default(T);
        }

        /// <summary>
        /// A missing key returns null. A value that is null, is not a JArray, or has an element
        /// that fails to convert returns an empty list, so a caller can tell an absent key from a
        /// malformed value.
        /// </summary>
        public static List<T> ParseList<T>(Dictionary<string, object> dictionary, string key)
        {
            if (dictionary.ContainsKey(key))
            {
                try
                {
                    // Only a JArray value gets through; any other type makes the cast throw, and
                    // the catch returns an empty list.
                    JArray jar = (JArray)dictionary[key];
                    
                    List<T> whitelist = new List<T>();
                    foreach (var act in jar)
                    {
                        whitelist.Add(act.ToObject<T>());
                    }

                    return whitelist;

                }
                catch (Exception)
                {
                    return new List<T>();
                }
            }
            return null;
        }

        /// <summary>
        /// Does the same conversion on a bare value; with no key to look up it never returns null,
        /// and it gives an empty list for null, non-array or unconvertible input.
        /// </summary>
        public static List<T> ParseList<T>(Object parameter)
        {
            try
            {
                JArray jar = (JArray)parameter;
                List<T> whitelist = new List<T>();
                foreach (var act in jar)
                {
                    whitelist.Add(act.ToObject<T>());
                }
                return whitelist;
            }
            catch (Exception)
            {
                return new List<T>();
            }

        }

        /// <summary>
        /// A stored value (a JSON object read back, or the object itself) converted to T.
        /// </summary>
        public static T ConvertTo<T>(object value)
        {
            return JToken.FromObject(value).ToObject<T>();
        }
    }

    /// <summary>
    /// Expands the ${...} placeholders of the source text once, in the constructor, and exposes the
    /// expanded text and the parsed contents of each placeholder.
    /// </summary>
    class TemplateRenderer
    {
        string result = string.Empty;
        /// <summary>
        /// Maps a placeholder's start offset, in the text as it stood on the pass that replaced it,
        /// to every key-value pair parsed from it; replacements made earlier shift the offsets of
        /// later ones.
        /// </summary>
        Dictionary<int, Dictionary<string, string>> blockCache = new Dictionary<int, Dictionary<string, string>>();

        public string Result
        {
            get
            {
                return result;
            }
        }

        public Dictionary<int, Dictionary<string, string>> BlockCache
        {
            get
            {
                return blockCache;
            }
        }

        public TemplateRenderer(string src)
        {
            replace(src);
        }

        /// <summary>
        /// Each pass replaces one placeholder (count 1), and the loop repeats until a pass finds
        /// none. The inner text is wrapped in braces and parsed as a JSON object of strings, so
        /// ${"a": "x", "b": "y"} is read as {"a": "x", "b": "y"}. If the object holds the key named
        /// by Liberica.kotlin_uppercase, that key's value replaces the placeholder and the whole
        /// dictionary is cached. A replacement value that itself contains ${...} is expanded on a
        /// later pass.
        /// </summary>
        void replace(string src)
        {
            // The non-greedy match stops at the first closing brace, so a placeholder's text
            // cannot contain '}' and a nested JSON object is never matched whole.
            Regex r = new Regex(@"\$\{\s*(.*?)\s*\}");

            bool keepRunning = true;
            while (keepRunning)
            {
                // Cleared on each pass and set again only when the evaluator runs, which happens
                // only when a placeholder is found.
                keepRunning = false;
                src = r.Replace(src, delegate (Match m)
                {
                    keepRunning = true;
                    var foundPlaceholderIndex = m.Groups[0].Index;
                    var name = m.Groups[1].Value.Trim();

                    try
                    {
                        Dictionary<string, string> arry_replacement = JsonConvert.DeserializeObject<Dictionary<string, string>>(
                        @"{"
                            + name
                        + @"}"
                        );
                        var key = Liberica.kotlin_uppercase;
                        if (arry_replacement.ContainsKey(key))
                        {
                            blockCache[foundPlaceholderIndex] = arry_replacement;
                            return arry_replacement[key];
                        }
                    }
                    catch
                    {

                    }
                    // A placeholder that fails to parse or lacks the key is replaced by empty
                    // text, which removes it so the later passes move on.
                    return string.Empty;
                }, 1);
            }

            result = src;
        }
    }
}
