/*
 * Wraps any control in the shared input panel. The panel starts with an empty placeholder control.
 * SetHostedControl swaps in the real control, wires its focus and text events, and makes it the
 * only child.
 */
using System;
using System.Windows.Forms;

namespace Svg.Elements
{
    class ControlHost : Alerts.BaseInputPanel
    {
       public ControlHost()
        {
            this.inputControl = new Control();
            InitializeControl(true);
        }
        
        public void SetHostedControl(Control a) {
            this.inputControl = a;
            // Each call adds handlers, so passing the same control twice runs them twice.
            inputControl.GotFocus += new EventHandler(this.OnInputGotFocus);
            inputControl.LostFocus += new EventHandler(OnInputLostFocus);
            a.TextChanged += new EventHandler(OnHostedTextChanged);
            // Clear removes every child, the previous input included.
            this.Controls.Clear();
            this.Controls.Add(this.inputControl);
        }

        private void OnHostedTextChanged(object a, EventArgs e)
        {
            this.Validate();
        }


    }
}
