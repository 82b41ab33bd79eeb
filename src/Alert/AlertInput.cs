/*
 * Wraps one input of an alert form: its kind, its prompt, its default and selected values, its
 * event handlers and the control built for it. The reading and reset methods cast the control
 * field to the WinForms type that matches inputType. The control field must therefore hold a
 * control of that type before they are called. An `as` cast to the wrong type yields null, and the
 * member access that follows throws NullReferenceException.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Support;
using Alerts;

namespace Alert
{
    public class AlertInput
    {
        public InputType inputType;
        public string defaultValue;
        public string selectedValue;
        public EventHandler clickEventHandler;
        public EventHandler checkStateChangedEventHandler;
        public EventHandler textChangedEventHandler;
        public EventHandler selectedChangedEventHandler;
        public KeyPressEventHandler keyPressEventHandler;
        public KeyEventHandler keyEventHandler;
        public ItemCheckEventHandler itemCheckEventHandler;
        public EventHandler valueChangedEventHandler;
        public Control userControl;
        /// <summary>
        /// Held as object and cast by each accessor, so one field can serve every input kind.
        /// </summary>
        public object control;
        public string message = StringTable.GetString11();
        public ContentAlignment textAlignment = ContentAlignment.TopLeft;

        /// <summary>
        /// Every call assigns message from msg, so the field initializer's value is always replaced
        /// here.
        /// </summary>
        public AlertInput(InputType inType, string msg = "", string defVal = "", string selVal = "", Control userControl = null)
        {
            inputType = inType;
            message = msg;
            defaultValue = defVal;
            selectedValue = selVal;
            this.userControl = userControl;
        }

        public string Text()
        {
            return (control as Control).Text;
        }
        /// <summary>
        /// For COMBO, a SelectedIndex of -1 means nothing is picked, and the method returns the
        /// GetString11 value instead of touching the null SelectedItem. SELECT reads Text, so it
        /// returns whatever the combo box shows. Any other kind returns the GetString11 value.
        /// </summary>
        public string SelectedItem()
        {
            if (inputType == InputType.COMBO)
            {
                ComboBox cb = control as ComboBox;
                if (cb.SelectedIndex <= -1) return StringTable.GetString11();
                return cb.SelectedItem.ToString();
            }
            else if (inputType == InputType.SELECT)
            {
                return (control as ComboBox).Text;
            }
            return StringTable.GetString11();
        }

        /// <summary>
        /// Copies the checked entries into an array sized to the checked count, in the order the
        /// CheckedListBox reports them; the array is empty when nothing is checked.
        /// </summary>
        public string[] CheckedItems()
        {
            CheckedListBox clb = control as CheckedListBox;
            string[] list = new string[clb.CheckedItems.Count];
            int i = 0;
            foreach (object o in clb.CheckedItems)
            {
                list[i] = o.ToString();
                ++i;
            }
            return list;
        }
        public int[] CheckedIndices()
        {
            CheckedListBox clb = control as CheckedListBox;
            int[] indices = new int[clb.CheckedIndices.Count];
            int i = 0;
            foreach (int indice in clb.CheckedIndices)
            {
                indices[i] = indice;
                ++i;
            }
            return indices;
        }
        /// <summary>
        /// Serves both DATE and TIME inputs, which Clear also treats as DateTimePicker controls.
        /// </summary>
        public DateTime Date()
        {
            return (control as DateTimePicker).Value;
        }
        /// <summary>
        /// Only CHECK and RADIO inputs read the control; every other kind returns false without
        /// casting.
        /// </summary>
        public bool Checked()
        {
            if (inputType == InputType.CHECK) return (control as CheckBox).Checked;
            else if (inputType == InputType.RADIO) return (control as RadioButton).Checked;
            return false;
        }
        /// <summary>
        /// Resets the value according to inputType. Text-like kinds take the GetString11 value,
        /// DATE and TIME reset to the current time, and BUTTON, IMAGE, BROWSER and USERDEFINED are
        /// left as they are.
        /// </summary>
        public void Clear()
        {
            if (inputType == InputType.TEXT || inputType == InputType.LABEL || inputType == InputType.FILE ||
                inputType == InputType.COMBO || inputType == InputType.PASSWORD || inputType == InputType.SELECT
                || inputType == InputType.TEXTAREA)
            {
                (control as Control).Text = StringTable.GetString11();
            }
            else if (inputType == InputType.CHECK)
            {
                (control as CheckBox).Checked = false;
            }
            else if (inputType == InputType.CHECKLIST)
            {
                CheckedListBox clb = control as CheckedListBox;
                for (int i = 0; i < clb.Items.Count; ++i)
                {
                    clb.SetItemChecked(i, false);
                }
            }
            else if (inputType == InputType.DATE || inputType == InputType.TIME)
            {
                (control as DateTimePicker).Value = DateTime.Now;
            }
            else if (inputType == InputType.RADIO)
            {
                (control as RadioButton).Checked = false;
            }
        }

        /// <summary>
        /// Loads a new image only when the file exists and its lowercased extension equals one of
        /// three StringTable values. Otherwise the picture box keeps its current image, which is
        /// returned either way; the default "" fails File.Exists.
        /// </summary>
        public Image BoxImage(string imagePath = "")
        {
            PictureBox box = control as PictureBox;
            // Load image if path is present
            if (File.Exists(imagePath))
            {
                string extension = Path.GetExtension(imagePath).ToLower();

                if (extension == StringTable.GetString72() || extension == StringTable.GetString73() || extension == StringTable.GetString75())
                {
                    box.Image = CustomGraphics.ImageFromFile(imagePath);
                }
            }
            return box.Image;
        }

        /// <summary>
        /// Each kind has an explicit number from 0 to 15, so stored or compared numbers keep their
        /// meaning if members are reordered.
        /// </summary>
        public enum InputType
        {
            TEXT = 0,
            COMBO = 1,
            CHECK = 2,
            RADIO = 3,
            DATE = 4,
            TEXTAREA = 5,
            SELECT = 6,
            LABEL = 7,
            TIME = 8,
            PASSWORD = 9,
            CHECKLIST = 10,
            FILE = 11,
            BUTTON = 12,
            IMAGE = 13,
            BROWSER = 14,
            USERDEFINED = 15,
        }
    }
}
