using System;
using System.Data;
using System.Data.Odbc;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Support;
/// <summary>
/// Utility Class
/// </summary>
public static class GeneralUtility {
    /// <summary>
    /// Clone a control as a new instance
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="controlToClone"></param>
    /// <returns></returns>
    public static T Clone<T>(this T controlToClone) where T:Control
    {
        // Only public instance properties that can be both read and written are copied, and the
        // values are shared rather than deep-copied.
        PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
        T val = Activator.CreateInstance<T>();
        PropertyInfo[] array = properties;
        for (int i = 0; i < array.Length; i++) {
            PropertyInfo propertyInfo = array[i];
            if (!propertyInfo.Name.Equals(StringTable.GetString103()) && propertyInfo.CanWrite && propertyInfo.CanRead) {
                // Controls of the type named in the string table get only the six listed
                // properties, and every other type gets all the eligible ones.
                if (val.GetType().Name.Equals(StringTable.GetString104())) {
                    if (propertyInfo.Name.Equals(StringTable.GetString105()) || propertyInfo.Name.Equals(StringTable.GetString106()) || propertyInfo.Name.Equals(StringTable.GetString107()) || propertyInfo.Name.Equals(StringTable.GetString108()) || propertyInfo.Name.Equals(StringTable.GetString109()) || propertyInfo.Name.Equals(StringTable.GetString110())) {
                        propertyInfo.SetValue(val, propertyInfo.GetValue(controlToClone, null), null);
                    }
                } else if (propertyInfo.Name != StringTable.GetString111())
                {
                    propertyInfo.SetValue(val, propertyInfo.GetValue(controlToClone, null), null);
                }
            }
        }
        return val;
    }
    /// <summary>
    /// Resizes the children.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="parentControl"></param>
    /// <param name="parentLeftMargin">The left.</param>
    /// <param name="parentRightMargin">The right.</param>
    /// <param name="parentTopMargin">The top.</param>
    /// <param name="parentBottomMargin">The bottom.</param>
    /// <param name="firstName"></param>
    /// <param name="lastName"></param>
    public static void ResizeChildren<T> (this T parentControl, Int32 parentLeftMargin, Int32 parentRightMargin, Int32 parentTopMargin, Int32 parentBottomMargin, string firstName, string lastName) where T:Control
    {
        foreach (Control control in parentControl.Controls) {
            control.Left = parentLeftMargin;
            // Every child is stretched to the parent width minus both margins. Only the child
            // named firstName is moved to the top margin.
            control.Width = parentControl.Width - (parentLeftMargin + parentRightMargin);
            if (control.Name.Equals(firstName)) {
                control.Top = parentTopMargin;
            }
            if (control.Name.Equals(lastName)) {
                // The child named lastName fills the space down to the bottom margin from its
                // current Top.
                control.Height = parentControl.Height - control.Top - parentBottomMargin;
            }
        }
    }
    /// <summary>
    /// Disposes all children in the specified control.
    /// </summary>
    /// <param name="controlToClear">The control.</param>
    public static void ClearChildren(this Control controlToClear)
    {
        // Disposing a child removes it from its parent, so this loop walks the collection from
        // the end. The Clear call then makes sure the collection is empty.
        for (int i = controlToClear.Controls.Count - 1; i >= 0; i--) {
            controlToClear.Controls[i].Dispose();
        }
        controlToClear.Controls.Clear();
    }
    /// <summary>
    /// Convert string to enum
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="value"></param>
    /// <param name="ignoreCase"></param>
    /// <returns></returns>
    public static T ToEnum<T>(this string value, bool ignoreCase = true)
    {
        // Enum.Parse throws for a null value, an unknown name, or a T that is not an enum.
        return (T)((object)Enum.Parse(typeof(T), value, ignoreCase));
    }
    /// <summary>
    /// Scroll to position at the bottom
    /// </summary>
    /// <param name="p"></param>
    /// <param name="pos"></param>
    public static void ScrollDown(this Panel p, int pos)
    {
        // A temporary 1-pixel control placed pos pixels below the visible area is scrolled into
        // view and then disposed.
        using (Control control = new Control { Parent = p, Height = 1, Top = p.ClientSize.Height + pos }) {
            p.ScrollControlIntoView(control);
        }
    }
    /// <summary>
    /// Scroll to position at the top
    /// </summary>
    /// <param name="p"></param>
    /// <param name="pos"></param>
    public static void ScrollUp(this Panel p, int pos) {
        using (Control control = new Control { Parent = p, Height = 1, Top = pos }) {
            p.ScrollControlIntoView(control);
        }
    }
    /// <summary>
    /// Convert HTML content to plain text
    /// </summary>
    /// <param name="html"></param>
    /// <returns></returns>
    public static string HtmlToPlainText(string html) {
        Regex regex = new Regex(StringTable.GetString112(), RegexOptions.Multiline);
        Regex regex2 = new Regex(StringTable.GetString113(), RegexOptions.Multiline);
        Regex regex3 = new Regex(StringTable.GetString114(), RegexOptions.Multiline);
        string text = html;
        // Entities are decoded first, and the three patterns run afterwards in a fixed order.
        // Changing that order changes which text the later patterns see.
        text = WebUtility.HtmlDecode(text);
        text = regex3.Replace(text, StringTable.GetString115());
        text = regex.Replace(text, Environment.NewLine);
        text = regex2.Replace(text, string.Empty);
        return text;
    }
}
