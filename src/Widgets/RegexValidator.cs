/*
 * Validates a string against a regular expression, setting _errmsg to an error built from
 * _displayname on failure and to noerr on success.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using TestCentre;
using c;
using d;
using a;

namespace Widgets
{
    class RegexValidator : ValidatorBase
    {

        public RegexValidator(string pattern, string errormsg = "") : base(errormsg)
        {

            _Pattern = pattern;
        }

        public override bool Validate(string userValue)
        {

            if (_isTrimString) userValue = userValue.Trim();
            // The Regex is built once and cached, so the case setting and the pattern are read
            // only on the first call.
            if(_rule==null)
            { 
            if (_isCaseSensitive)
            {
                    _rule = new Regex(_Pattern);
            }
            else
            {
                    _rule = new Regex(_Pattern, RegexOptions.IgnoreCase);
            }
            }
            // IsMatch succeeds on a match anywhere unless the pattern is anchored: "\d+" accepts
            // "ab12".
            bool isValid = _rule.IsMatch(userValue);

            if (!isValid)
            {
                _errmsg = AppStrings.err + _displayname + AppStrings.err_msg2;
            }
            else
            {
                _errmsg = AppStrings.noerr;
            }
            return isValid;
        }
    }
}
