/*
 * Hosts a DateTimePicker in the shared input panel and re-validates the panel whenever the
 * picker's text changes.
 */
using System;
using System.Windows.Forms;

namespace Svg.Elements
{
    class DateField : Alerts.BaseInputPanel
    {
        public DateField()
        {
            DateTimePicker _dateTimePicker = new DateTimePicker();
            _dateTimePicker.TextChanged += new EventHandler(OnDateTextChanged);
            this.inputControl = _dateTimePicker;
             InitializeControl(true);
        }
        
        public DateTimePicker AsDateTimePicker() {
            // Throws InvalidCastException if inputControl no longer holds a DateTimePicker.
            return (DateTimePicker)this.inputControl;
        }
        
        private void OnDateTextChanged(object a, EventArgs e){
            this.Validate();

        }
        
    }
}
