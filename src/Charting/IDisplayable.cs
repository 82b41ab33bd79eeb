/*
 * Declares an interface that gives its members both a default string form and a plain-text form.
 */
namespace Charting
{
    interface IDisplayable
    {
        string ToString();

        string ToPlainText();
    }
}
