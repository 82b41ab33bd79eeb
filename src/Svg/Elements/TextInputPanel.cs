using System;
using System.Windows.Forms;

namespace Svg.Elements
{
    class TextInputPanel : Alerts.BaseInputPanel
    {
        public TextInputPanel()
        {
            TextBox textBox = new TextBox();
            this.inputControl = textBox;
            InitializeControl(true);
        }

        public TextBox InnerTextBox()
        {
            // The cast relies on the constructor storing a TextBox.
            return (TextBox)this.inputControl;
        }
    }
}
