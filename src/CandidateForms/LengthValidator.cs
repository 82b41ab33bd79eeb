/*
 * Five string validators, each overriding Validate to return a pass flag. Each leaves _errmsg set
 * to the noerr text or to a message built from _displayname and the configured limits.
 * LengthValidator checks character count, and three numeric validators parse the input as a double
 * and compare it against inclusive bounds. AllowedValuesValidator checks membership in a list,
 * optionally inverted.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Linq;
using System.Drawing.Drawing2D;
using TestCentre;
using c;
using d;
using a;
using RestSharp;

namespace CandidateForms
{
    /// <summary>
    /// judge value's length
    /// </summary>
    class LengthValidator : ValidatorBase
    {

        public LengthValidator(int minLength, int maxLength, string errormsg = "") : base(errormsg)
        {
            _minLength = minLength;
            _maxLength = maxLength;
        }


        public override bool Validate(string userValue)
        {

            if (_isTrimString) userValue = userValue.Trim();
            // Both bounds are inclusive and apply after optional trimming: with limits 2 and 5,
            // "abc" passes and "abcdef" fails.
            bool isValid = userValue.Length >= _minLength && userValue.Length <= _maxLength;

            if (isValid)
            {
                _errmsg = AppStrings.noerr;
                return isValid;
            }

            // Equal limits get the exact-length message. The unit suffix is wordSymbol only when
            // the length exceeds 1, so a limit of 1 gets the noerr text in that slot.
            if (_minLength == _maxLength)
            {
                string ss = _maxLength > 1 ? AppStrings.wordSymbol : AppStrings.noerr;
                _errmsg = string.Format(AppStrings.err_msg_lengthExact, _displayname, _maxLength, ss);
                return isValid;
            }
            _errmsg = string.Format(AppStrings.err_msg_lengthTween, _displayname, _minLength, _maxLength);
            return isValid;
        }
    }



    /// <summary>
    /// value between <para>min</para> and <para>max</para>
    /// </summary>
    class DoubleRangeValidator : ValidatorBase
    {

        public DoubleRangeValidator(double min, double max, string errormsg = "") : base(errormsg)
        {
            _Min = min;
            _Max = max;
        }

        public override bool Validate(string userValue)
        {
            bool isValid = false;
            double value = 0;
            // Parsing uses the current culture, and text that does not parse fails with the
            // not-a-number message instead of a range message. With bounds 0 and 100, "100" passes
            // and "100.5" fails.
            if (double.TryParse(userValue, out value))
            {
                isValid = value >= _Min && value <= _Max;
                if (isValid)
                {
                    _errmsg = AppStrings.noerr;

                }
                else
                {
                    _errmsg = string.Format(AppStrings.err_msg_doubleInternal, _displayname, _Min, _Max);
                }
            }
            else
            {
                _errmsg = _displayname + AppStrings.err_notDouble;
            }
            return isValid;
        }
    }
    class MinimumValueValidator : ValidatorBase
    {

        public MinimumValueValidator(double min, string errormsg = "") : base(errormsg)
        {
            _Min = min;
        }
        public override bool Validate(string userValue)
        {
            bool isValid = false;
            double value = 0;
            if (double.TryParse(userValue, out value))
            {
                // The minimum is inclusive: with a minimum of 18, "18" passes and "17.9" fails.
                isValid = value >= _Min;
                if (isValid)
                {
                    _errmsg = AppStrings.noerr;
                }
                else
                {
                    _errmsg = string.Format(AppStrings.err_msg_doubleMin, _displayname, _Min);
                }
            }
            else
            {
                _errmsg = _displayname + AppStrings.err_notDouble;
            }
            return isValid;
        }
    }

    class MaximumValueValidator : ValidatorBase
    {

        public MaximumValueValidator(double max, string errormsg = "") : base(errormsg)
        {
            _Max = max;
        }

        public override bool Validate(string userValue)
        {
            bool isValid = false;
            double value = 0;
            if (double.TryParse(userValue, out value))
            {
                // The maximum is inclusive, and a parsed NaN compares false and so fails.
                isValid = value <= _Max;
                if (isValid)
                {
                    _errmsg = AppStrings.noerr;
                }
                else
                {
                    _errmsg = string.Format(AppStrings.err_msg_doubleMax, _displayname, _Max);
                }
            }
            else
            {
                _errmsg = _displayname + AppStrings.err_notDouble;
            }
            return isValid;
        }
    }


    class AllowedValuesValidator : ValidatorBase
    {

        public AllowedValuesValidator(string[] list, string errormsg = "",bool isReverse=false) : base(errormsg)
        {
            _List = list;
            _IsReverse = isReverse;
        }

        public override bool Validate(string userValue)
        {
            if (_isTrimString) userValue = userValue.Trim();

            // A null or empty list accepts everything. This return comes before the inversion, so
            // even a reversed validator passes.
            if (_List == null || _List.Length==0)
            {
                _errmsg = AppStrings.noerr;
                return true;
            }
            bool isValid = false;

            if (_isCaseSensitive)
            {
                // The case-sensitive branch uses default string equality and the other uses
                // ordinal ignore-case, so with list {"A","B"} only the second accepts "a".
                isValid = _List.Contains(userValue);
            }
            else
            {
                isValid = _List.Contains(userValue, StringComparer.OrdinalIgnoreCase);
            }
            // Reversal turns the list into a deny list: with list {"A"} and reversal on, "A" fails
            // with the NotInList message while "C" passes.
            if (_IsReverse)
            {
                isValid = !isValid;
            }
            if (isValid)
            {
                _errmsg = AppStrings.noerr;
            }
            else if (_IsReverse)
            {
                _errmsg = _displayname + AppStrings.err_msg_NotInList;
            }
            else
            {
                _errmsg = _displayname + AppStrings.err_msg_OutList;
            }
            return isValid;
        }
    }
}
