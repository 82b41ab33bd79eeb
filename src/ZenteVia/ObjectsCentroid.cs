using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Imaging;

namespace ZenteVia
{
    /// <summary>
    /// Class to help track the movement of objects
    /// </summary>
    public class ObjectsCentroid
    {
        /// <summary>
        /// Holds the last two objects passed to SetCurrent, the older one in previousObject.
        /// </summary>
        public object previousObject = null;
        public object currentObject = null;

        public ObjectsCentroid()
        {

        }

        /// <summary>
        /// Move current object to previous
        /// </summary>
        public void MakeCurrentPrevious()
        {
            previousObject = currentObject;
        }

        /// <summary>
        /// Set current Object
        /// </summary>
        public void SetCurrent(object obj)
        {
            // Shifts the current object back before replacing it, so previousObject always holds
            // the value from the call before.
            MakeCurrentPrevious();
            currentObject = obj;
        }
    }
}
