using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Alert;
using Support;

namespace Alerts
{
    /// <summary>
    /// A small input form: one row per input (a label and a text box, combo box or check box), an
    /// OK and a Cancel button. The OK button's Tag carries the input controls (in row order) and
    /// the mode text, which the OK handler reads back.
    /// </summary>
    class AlertDialog : Form
    {
        /// <summary>
        /// The kinds of input a row can hold; the values are those of AlertInput.InputType.
        /// </summary>
        public enum InputType
        {
            TEXT = AlertInput.InputType.TEXT,
            COMBO = AlertInput.InputType.COMBO,
            CHECK = AlertInput.InputType.CHECK,
        }

        private static Image dialogIcon;
        private readonly Form owner;

        /// <summary>
        /// The image every dialog shows beside its title.
        /// </summary>
        public static void SetIcon(Image image)
        {
            dialogIcon = image;
        }

        public AlertDialog(Form owner)
        {
            this.owner = owner;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        /// <summary>
        /// A COMBO row lists the comma-separated items of its value and shows its tag as the
        /// current text; a CHECK row shows its value as the box text and is checked when its tag
        /// reads true; a TEXT row starts with its value.
        /// </summary>
        public DialogResult ShowInputs(string[] labels, InputType[] types, string title, string[] values, string okText, string cancelText,
            EventHandler onOk, EventHandler onCancel, string mode, Dictionary<int, string> tags)
        {
            Text = title;
            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Top, Padding = new Padding(10) };
            if (dialogIcon != null)
            {
                table.Controls.Add(new PictureBox { Image = dialogIcon, SizeMode = PictureBoxSizeMode.Zoom, Width = 32, Height = 32 });
                table.Controls.Add(new Label { Text = title, AutoSize = true, Anchor = AnchorStyles.Left });
            }
            object[] controls = new object[types.Length];
            for (int i = 0; i < types.Length; i++)
            {
                string value = values != null && i < values.Length ? values[i] : StringTable.GetString11();
                string tag = null;
                if (tags != null) tags.TryGetValue(i, out tag);
                Control control;
                if (types[i] == InputType.COMBO)
                {
                    ComboBox combo = new ComboBox { Width = 200 };
                    combo.Items.AddRange((value ?? StringTable.GetString11()).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                    combo.Text = tag ?? StringTable.GetString11();
                    control = combo;
                }
                else if (types[i] == InputType.CHECK)
                {
                    bool isChecked;
                    control = new CheckBox { Text = value, AutoSize = true, Checked = bool.TryParse(tag, out isChecked) && isChecked };
                }
                else
                {
                    control = new TextBox { Text = value, Width = 200 };
                }
                controls[i] = control;
                table.Controls.Add(new Label { Text = labels[i], AutoSize = true, Anchor = AnchorStyles.Left });
                table.Controls.Add(control);
            }

            Button ok = new Button { Text = okText, AutoSize = true, DialogResult = DialogResult.OK };
            ok.Tag = new Dictionary<string, object> { { StringTable.GetString155(), controls }, { StringTable.GetString156(), mode } };
            if (onOk != null) ok.Click += onOk;
            Button cancel = new Button { Text = cancelText, AutoSize = true, DialogResult = DialogResult.Cancel };
            if (onCancel != null) cancel.Click += onCancel;
            FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom, Padding = new Padding(10) };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            return owner != null ? ShowDialog(owner) : ShowDialog();
        }
    }
}
