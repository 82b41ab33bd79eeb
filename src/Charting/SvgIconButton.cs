/*
 * Wraps a RoundButton with a tooltip, a click callback and an icon drawn from an SVG path string.
 * The button is built on first access to Button or by CreateButton. RenderIcon parses the SVG once
 * into a cached GraphicsPath, fits the path into the button size and fills it in the given color;
 * ApplyColors and the IconSvg setter use it to refresh the image. Size, gap and corner radius are
 * static, so every instance shares them.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using NiceViews;
using System.Drawing;
using System.Drawing.Drawing2D;
using Support;
using Alerts;
namespace Charting {
    class SvgIconButton {
        /// <summary>
        /// 버튼 사이즈
        /// </summary>
        public static int ButtonWidth = 20;
        /// <summary>
        /// 버튼 사이즈
        /// </summary>
        public static int ButtonHeight = 20;
        /// <summary>
        /// 버튼 - 버튼간 간격
        /// </summary>
        public static int IconGap = 8;
        /// <summary>
        /// 버튼 라운딩값
        /// </summary>
        public static int CornerRadius = 4;
        ToolTip toolTip;
        RoundButton button;
        string iconSvg = StringTable.GetString11();
        Action clickAction;
        string tooltipText = StringTable.GetString11();
        GraphicsPath iconPath;
        public SvgIconButton() {
            this.toolTip = new ToolTip();
        }
        /// <summary>
        /// 색칠된 버튼이미지 반환
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns> 
        private Bitmap RenderIcon(Color color) {
            // Without an SVG the result is a blank bitmap the size of the button.
            Bitmap bmp = new Bitmap(ButtonWidth, ButtonHeight);
            if (iconPath == null) {
                if (string.IsNullOrEmpty(this.IconSvg)) return bmp;
                iconPath = CustomGraphics.SVGPathToGraphicsPath(this.IconSvg);
            }
            Graphics grap = Graphics.FromImage(bmp);
            SolidBrush br = new SolidBrush(color);
            int x = 0;
            int y = 0;
            int pad = 3;
            int p = pad, p2 = pad;

            // A 3-pixel margin on each side leaves a 14 by 14 box in a 20 by 20 button.
            int w = ButtonWidth - p * 2;
            int h = ButtonHeight - p2 * 2;
            var bounds = iconPath.GetBounds();
            var mat = new Matrix();
            float scaleX = w / bounds.Width;
            float scaleY = h / bounds.Height;
            // Taking the smaller ratio keeps the aspect: path bounds of 24 by 12 give scale 14/24,
            // about 0.58, and a 14 by 7 result.
            float scale = Math.Min(scaleX, scaleY);
            float scaledWidth = bounds.Width * scale;
            float scaledHeight = bounds.Height * scale;
            mat.Scale(scale, scale);
            // The offsets center the scaled path and cancel its original position: for a 14 by 7
            // result they are 3 and 6.5, less bounds.X and bounds.Y times the scale.
            float offsetX = x + (ButtonWidth - scaledWidth) / 2f - bounds.X * scale;
            float offsetY = y + (ButtonHeight - scaledHeight) / 2f - bounds.Y * scale;
            // Append applies the move after scaling, so the offsets are in button pixels.
            mat.Translate(offsetX, offsetY, MatrixOrder.Append);
            // The cached path is changed in place; on a later call its bounds already fit, so the
            // scale comes out 1 and the offsets 0.
            iconPath.Transform(mat);
            grap.FillPath(br, iconPath);
            br.Dispose();
            grap.Dispose();
            return bmp;
        }
        public void CreateButton() {
            // Calling this again replaces the current button with a new one.
            button = new RoundButton {
                Height = ButtonHeight,
                Radius = CornerRadius,
                Width = ButtonWidth,
                Cursor = Cursors.Hand,
                ImageAlign = ContentAlignment.MiddleCenter,
                ImagePad = 2
            };
            button.Click += OnButtonClick;
            toolTip.SetToolTip(button, this.tooltipText);
        }
        private void OnButtonClick(object sender, EventArgs e) {
            ClickAction?.Invoke();
        }
        public void ApplyColors(Color back, Color fore) {
            // Goes through the property, so the button is created if it does not exist yet.
            var button = Button;
            button.FillColor = back;
            button.ForeColor = fore;
            button.Image = RenderIcon(fore);
            button.Invalidate();
        }
        //툴바 'Title'은 툴바버튼에 보여지는 이미지 
        public string IconSvg {
            get {
                return iconSvg;
            }
            set {
                iconSvg = value;
                // Dropping the cached path makes the next render parse the new SVG.
                iconPath = null;
                if (button != null)
                    button.Image = RenderIcon(button.ForeColor);
            }
        }
        public RoundButton Button {
            get {
                if (button == null)
                    CreateButton();
                return button;
            }
        }
        public Action ClickAction {
            get {
                return clickAction;
            }
            set {
                clickAction = value;
            }
        }
        //툴팁
        public string TooltipText {
            get {
                return this.tooltipText;
            }
            set {
                this.tooltipText = value;
                // Before the button exists the text is only stored, and CreateButton applies it.
                if (button != null)
                    toolTip.SetToolTip(button, this.tooltipText);
            }
        }

        /// <summary>
        /// Null until the first render; afterward it holds coordinates fitted to the button.
        /// </summary>
        public GraphicsPath IconPath {
            get {
                return iconPath;
            }
        }
    }
}
