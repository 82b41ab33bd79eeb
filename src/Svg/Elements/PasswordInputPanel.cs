using System;
using System.Windows.Forms;

namespace Svg.Elements
{
    class PasswordInputPanel : Alerts.BaseInputPanel
    {
        public PasswordInputPanel()
        {
            TextBox textBox = new TextBox();
            // The typed characters show as the system's password character.
            textBox.UseSystemPasswordChar = true;
            this.inputControl = textBox;
            InitializeControl(true);
        }

        public TextBox PasswordBox()
        {
            // The cast relies on the constructor storing a TextBox.
            return (TextBox)this.inputControl;
        }
    }
}
