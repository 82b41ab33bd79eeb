/*
 * Hosts a ComboBox in the shared input panel and re-validates the panel whenever its shown text
 * changes.
 */
using System;
using System.Windows.Forms;

namespace Svg.Elements
{
    class DropDownField : Alerts.BaseInputPanel
    {
        public DropDownField()
        {
            ComboBox comboBox = new ComboBox();
            // DropDownList allows only listed items, so the text changes only when the selection
            // does.
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.inputControl = comboBox;
            comboBox.TextChanged += new EventHandler(OnComboTextChanged);
             InitializeControl(true);
        }

        public ComboBox AsComboBox()
        {
            return ((ComboBox)(this.inputControl));
        }

        private void OnComboTextChanged(object a, EventArgs e)
        {
            this.Validate();
        }
    }
}
