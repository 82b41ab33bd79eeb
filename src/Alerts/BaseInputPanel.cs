using System;
using System.Drawing;
using System.Windows.Forms;
using Support;

namespace Alerts
{
    /// <summary>
    /// A labelled input: the label (Text) on top, the input control under it, a line under the
    /// input in the idle, focus or error colour, and a caption line (a hint or the error) at the
    /// bottom. Each subclass sets inputControl in its constructor and then calls
    /// InitializeControl.
    /// </summary>
    class BaseInputPanel : Panel
    {
        protected Control inputControl;
        private FieldValidator validator;
        private Color idleColor = Color.Gray;
        private Color focusColor = Color.DodgerBlue;
        private Color errorColor = Color.Red;
        private bool hasError;
        private bool focused;
        private bool thickLine;
        private string caption = StringTable.GetString11();

        public BaseInputPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public Color IdleColor
        {
            get { return idleColor; }
            set { idleColor = value; Invalidate(); }
        }

        public Color FocusColor
        {
            get { return focusColor; }
            set { focusColor = value; Invalidate(); }
        }

        public Color ErrorColor
        {
            get { return errorColor; }
            set { errorColor = value; Invalidate(); }
        }

        public Control Input
        {
            get { return inputControl; }
        }

        /// <summary>
        /// Adds the input control and follows its focus; with validateOnLeave the value is checked
        /// each time the input loses focus.
        /// </summary>
        protected void InitializeControl(bool validateOnLeave)
        {
            inputControl.GotFocus += new EventHandler(OnInputGotFocus);
            inputControl.LostFocus += new EventHandler(OnInputLostFocus);
            if (validateOnLeave) inputControl.Leave += (sender, e) => Validate();
            Controls.Add(inputControl);
            LayoutInput();
        }

        protected void OnInputGotFocus(object sender, EventArgs e)
        {
            focused = true;
            Invalidate();
        }

        protected void OnInputLostFocus(object sender, EventArgs e)
        {
            focused = false;
            Invalidate();
        }

        public void ValueValidator(FieldValidator validator)
        {
            this.validator = validator;
        }

        public bool HasError()
        {
            return hasError;
        }

        public void HasError(bool value)
        {
            hasError = value;
            Invalidate();
        }

        public void Caption(string text)
        {
            caption = text ?? StringTable.GetString11();
            Invalidate();
        }

        public void UseThickLine(bool value)
        {
            thickLine = value;
            Invalidate();
        }

        /// <summary>
        /// What the input shows.
        /// </summary>
        public virtual string DisplayValue()
        {
            return inputControl == null ? StringTable.GetString11() : inputControl.Text;
        }

        /// <summary>
        /// What the input shows, after the validator's transforms (trim, case, ...).
        /// </summary>
        public virtual string Value()
        {
            string value = DisplayValue();
            return validator == null ? value : validator.ApplyTransforms(value);
        }

        /// <summary>
        /// Checks the shown value with the validator (none: always valid); a failure marks the
        /// field and shows the validator's message as the caption.
        /// </summary>
        public bool Validate()
        {
            if (validator == null)
            {
                HasError(false);
                return true;
            }
            bool valid = validator.Validate(DisplayValue());
            HasError(!valid);
            Caption(valid ? StringTable.GetString11() : validator.ErrorMessage);
            return valid;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            LayoutInput();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutInput();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            LayoutInput();
        }

        private int LabelHeight()
        {
            return Font.Height + 2;
        }

        private void LayoutInput()
        {
            if (inputControl == null) return;
            inputControl.Left = 0;
            inputControl.Top = LabelHeight();
            inputControl.Width = ClientSize.Width;
            if (inputControl is TextBoxBase) ((TextBoxBase)inputControl).BorderStyle = BorderStyle.None;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Color lineColor = hasError ? errorColor : focused ? focusColor : idleColor;
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(0, 0, ClientSize.Width, LabelHeight()), focused ? focusColor : idleColor, TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            int lineTop = inputControl == null ? LabelHeight() : inputControl.Bottom + 2;
            using (Pen pen = new Pen(lineColor, thickLine || focused ? 2 : 1))
                e.Graphics.DrawLine(pen, 0, lineTop, ClientSize.Width, lineTop);
            if (!string.IsNullOrEmpty(caption))
                TextRenderer.DrawText(e.Graphics, caption, Font, new Rectangle(0, lineTop + 3, ClientSize.Width, ClientSize.Height - lineTop - 3), hasError ? errorColor : idleColor, TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }
}
