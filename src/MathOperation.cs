/*
 * Static helpers that build and take apart expression strings, where a base is written "n_(b)" and
 * a power "n^(p)", and that wrap text in LaTeX table fragments for display. The Attach* extension
 * methods produce those forms, and the regex constants and SplitNumberFromBase read them back. The
 * numeric helpers cover factor lists, HCF and LCM built on Factors, inequality symbols, and
 * rounding, with Range and CorrectDecimalPlace sharing ROUND_OFF_DECIMAL_PLACE. No state is kept
 * beyond the public static fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

public static class MathOperation {
    public static int ROUND_OFF_DECIMAL_PLACE = 10;
    public static int ROUND_OFF_MODERATE = 5;
    /// <summary>
    /// Static initializers run in textual order, so this becomes 1e-10 from the line above once at
    /// type load. Changing ROUND_OFF_DECIMAL_PLACE later does not update it.
    /// </summary>
    public static double ROUND_MINIMUM = Math.Pow(10, -1 * ROUND_OFF_DECIMAL_PLACE);
    public static double ROUND_TO_ZERO = Math.Pow(10, -12);
    public static string CLOSE_BRACKET = $")";
    public static string OPEN_POWER = $"^(";
    public static string OPEN_SUBSCRIPT = $"_(";
    /// <summary>
    /// In "5_(10)" the lookbehind needs the word character before "_(", and group 1 captures "10".
    /// POWER_REG does the same for "^(".
    /// </summary>
    public static string SUBSCRIPT_REG = $@"(?<=\w)_\((\w+)\)";
    public static string POWER_REG = $@"(?<=\w)\^\((\w+)\)";
    public static string BRACKET_REG = @"(?<=[\d+*-/])\((.'?)\)";
    public static string DIGIT_BASE_REG = @"(?<=_\()(\d|\.?)+(?=\))";
    public static string UNKNOWN_BASE_REG = @"(?<=_\(|\^)\w(?=\)?)";
    public static string NUMBER_BEFORE_BASE_REG = @"(?<=\))\d+(?=_\()";
    public static string DECIMAL_NUM_BEFORE_BASE_REG = @"(?<=\))[.\d]+(?=_\()";
    public static string SIGN_BASE_REG = @"[+*-/](?=[.\d]+_\()";
    public static string PLUS_SIGN = "+";
    public static string MINUS_SIGN = "-";
    public static string DIVISION_SIGN = "/";
    public static string TIMES_SIGN = "*";
    /// <summary>
    /// These arrays copy the sign strings at type initialization, so later reassignment of
    /// PLUS_SIGN and the others is not reflected here.
    /// </summary>
    public static string[] PLUS_AND_MINUS_SIGNS = new[] { PLUS_SIGN, MINUS_SIGN };
    public static string[] TIMES_AND_DIVIDE_SIGNS = new[] { TIMES_SIGN, DIVISION_SIGN };
    public static string[] ALL_SIGNS = new[] { PLUS_SIGN, MINUS_SIGN, TIMES_SIGN, DIVISION_SIGN };
    public static string TIMES_TAG = "times";

    public static string RIGHT_ARROW = "\u21e1";
    public static string LEFT_ARROW = "\u21e0";
    public static string WHITE_SPACE = "~~";
    public static string NEW_LINE = "\n";

    public static string[] EQUALITY_GROUP = { "=", ">", ">=", "<", "<=" };
    public static string[] INEQUALITY_GROUP = { ">", ">=", "<", "<=" };

    public static string EQUAL_TO = "=";
    public static string GREATER_THAN = ">";
    public static string LESS_THAN = "<";
    public static string GREATER_OR_EQUAL_TO = ">=";
    public static string LESS_OR_EQUAL_TO = "<=";

    public enum EqualityType { EQUAL, GREATER, GREATER_OR_EQUAL, LESS, LESS_OR_EQUAL, NONE }

    /// <summary>
    /// Each call builds a new dictionary, so callers may change the one they get without affecting
    /// other callers.
    /// </summary>
    public static Dictionary<string, EqualityType> GetEqualityDict() =>
        new Dictionary<string, EqualityType>
        {
            [EQUALITY_GROUP[0]] = EqualityType.EQUAL,
            [EQUALITY_GROUP[1]] = EqualityType.GREATER,
            [EQUALITY_GROUP[2]] = EqualityType.GREATER_OR_EQUAL,
            [EQUALITY_GROUP[3]] = EqualityType.LESS,
            [EQUALITY_GROUP[4]] = EqualityType.LESS_OR_EQUAL,
        };

    public static string CleanUpInput(string input) => input.Replace(" ", "");

    /// <summary>
    /// Each entry is trimmed and, by default, stripped of inner spaces. Entries that end up empty
    /// are dropped, so the result can be shorter than the input.
    /// </summary>
    public static string[] CleanUpInput(string[] input, bool removeSpace = true) {
        int len = input.Length;
        List<string> tempInput = new List<string>();
        for (int i = 0; i < len; i++) {
            string tempInp = input[i].Trim();
            if (removeSpace) tempInp = CleanUpInput(tempInp);
            if (!tempInp.Equals("")) tempInput.Add(tempInp);
        }

        return tempInput.ToArray();
    }

    public static string AddPlusSign(string num) {
        if (num.Length == 0) return num;

        // Only a leading digit gets a sign, so "3_(2)" becomes "+3_(2)" while "-3" or "x" stay
        // unchanged.
        if (Char.IsDigit(num[0])) return PLUS_SIGN + num;

        return num;
    }

    public static List<string> GetMatchByRegEx(string expr, string pattern) {
        List<string> arr = new List<string>();
        Regex rx = new Regex(pattern);

        // Walks every non-overlapping match left to right and collects its text in order.
        for (Match match = rx.Match(expr); match.Success; match = match.NextMatch()) {
            arr.Add(match.Value);
        }

        return arr;
    }

    public static Dictionary<string, List<string>> SplitNumberFromBase(string que,
            string numEx = @"\d+(?=_\(\w+\))", string baseEx = @"(?<=_\()\w+(?=\))", string signEx = @"[+\-*/]") {
        // The leading "+" lets the sign regex find one sign per term, including the first. The
        // three matchers then advance together, and the loop is driven by the number matches. For
        // example, "3_(2)-5_(x)" gives nums [3,5], bases [2,x] and signs [+,-].
        que = AddPlusSign(que);

        List<string> nums = new List<string>();
        List<string> bases = new List<string>();
        List<string> signs = new List<string>();

        Regex numRx = new Regex(numEx);
        Regex baseRx = new Regex(baseEx);
        Regex signRx = new Regex(signEx);

        Match numMatch = numRx.Match(que);
        Match baseMatch = baseRx.Match(que);
        Match signMatch = signRx.Match(que);
        while (numMatch.Success) {
            nums.Add(numMatch.Value);
            bases.Add(baseMatch.Value);
            signs.Add(signMatch.Value);

            numMatch = numMatch.NextMatch();
            baseMatch = baseMatch.NextMatch();
            signMatch = signMatch.NextMatch();
        }

        return new Dictionary<string, List<string>> { ["nums"] = nums, ["bases"] = bases, ["signs"] = signs };
    }

    public enum Sign { PLUS, MINUS, ZERO }
    public static Sign StrToEquality(string sign) {
        if (PLUS_SIGN.Equals(sign)) { return Sign.PLUS; }
        if (MINUS_SIGN.Equals(sign)) { return Sign.MINUS; }

        // Any other text, including "" or "*", maps to ZERO.
        return Sign.ZERO;
    }

    public static string AttachBase(this object number, object theBase = null) {
        if (theBase == null) {
            // With no base given the number is written in base 10, so 5.AttachBase() gives
            // "5_(10)".
            theBase = "10";
        }

        return number.ToString() + OPEN_SUBSCRIPT + theBase.ToString() + CLOSE_BRACKET;
    }

    public static string AttachPower(this object number, object index) =>
       number.ToString() + OPEN_POWER + index.ToString() + CLOSE_BRACKET;

    public static string AttachEqualTo(this object leftNum, object rightNum) =>
       leftNum.ToString() + EQUAL_TO + rightNum?.ToString();

    public static string AttachOper(this object leftNum, object rightNum, string sign = "+") =>
        leftNum.ToString() + " " + sign + " " + rightNum?.ToString();

    public static string Underline(this object num) => " " + num.ToString() + " ";
    public static string NewColumn(this object data) => data.ToString() + @" & ";
    public static string NewRow(this object data) => $@" \\" + data.ToString() + @" \\";
    public static string EquationTable(this object data) =>
        @" \begin{align*}" + data.ToString() + @" \end{align*}";
    public static string MatrixTable(this object data) =>
        @" \left[\begin{matrix}" + data.ToString() + @" \end{matrix}\right]";
    public static string StandardTable(this object data) =>
        @" \left(\begin{matrix}" + data.ToString() + @" \end{matrix}\right)";

    /// <summary>
    /// ToEquation("a","b") builds "a &amp; = &amp; b &amp; ", wraps it with NewRow and then in an
    /// align* environment, so each term becomes its own column separated by "=".
    /// </summary>
    public static string ToEquation(this object term1, params object[] terms) {
        string columns = term1.NewColumn();
        foreach (object term in terms) {
            columns += EQUAL_TO.NewColumn() + term.NewColumn();
        }
        return columns.NewRow().EquationTable();
    }

    /// <summary>
    /// Only the first occurrence is replaced: "a+b+c".ReplaceOnce("+","-") gives "a-b+c". An empty
    /// oldString returns the input unchanged.
    /// </summary>
    public static string ReplaceOnce(this string originalString, string oldString, string newString) {
        var oldLength = oldString.Length;
        var newLength = newString.Length;

        if (oldLength == 0) return originalString;

        var pos = originalString.IndexOf(oldString);
        if (pos < 0) return originalString;

        var beginString = "";
        var endString = "";

        if (pos > 0) beginString = originalString.Substring(0, pos);

        var nextPos = pos + oldLength;
        if (nextPos < originalString.Length) endString = originalString.Substring(nextPos);

        return beginString + newString + endString;
    }

    public static string NegateInequality(string anEquality, double valueMultipliedToBotSides = -1) {
        // Multiplying both sides by zero or a positive value leaves the symbol as it is. Only a
        // negative factor flips it.
        if (valueMultipliedToBotSides >= 0) return anEquality;

        if (anEquality == EQUAL_TO) return anEquality;
        if (anEquality == GREATER_THAN) return LESS_THAN;
        if (anEquality == LESS_THAN) return GREATER_THAN;
        if (anEquality == GREATER_OR_EQUAL_TO) return LESS_OR_EQUAL_TO;

        // "<=" reaches this line and becomes ">=". Any unrecognised symbol also ends here.
        return GREATER_OR_EQUAL_TO;
    }

    public static int HCF(this List<int> nums) {
        List<double> values = new List<double>();
        nums.ForEach(a => values.Add(a));
        return values.HCF();
    }
    public static int HCF(this List<double> nums) {
        List<int> finalFactors = new List<int>();
        int len = nums.Count;
        foreach (double temp in nums) {
            // Convert.ToInt32 rounds, so a non-integer such as 2.5 differs from its rounded value
            // and makes the method return 1, as a zero does.
            int num = Convert.ToInt32(temp);
            if (num == 0) return 1;
            if (num != temp) return 1;

            List<int> factors = num.Factors();
            if (finalFactors.Count == 0) {
                finalFactors = factors;
            } else {
                // The result keeps only the factors common to all values so far. For [12,18] the
                // sets {1,12,2,6,3,4} and {1,18,2,9,3,6} leave {1,2,6,3}, and Max gives 6. An
                // empty list reaches Max with no elements, which throws InvalidOperationException.
                finalFactors = finalFactors.Intersect(factors).ToList();
            }
        }

        return finalFactors.Max();
    }

    public static int LCM(this List<int> nums) {
        List<double> values = new List<double>();
        nums.ForEach(a => values.Add(a));
        return values.LCM();
    }
    /// <summary>
    /// Divides by the common factor of the running product and each value, using integer division on
    /// each step.
    /// </summary>
    public static int LCM(this List<double> nums) {
        int hcf = nums.HCF();
        int product = 1;
        foreach (double num in nums) {
            // The running product becomes num*product/hcf(num,product). For [4,6] this gives
            // 4*1/1=4, then 6*4/2=12. A zero value makes the product 0 from then on, because HCF
            // returns 1 for it.
            product = Convert.ToInt32(num) * product / new List<double> { num, product }.HCF();
        }
        return product;
    }

    public static List<int> Factors(this int num) {
        num = Math.Abs(num);
        List<int> facts = new List<int>();
        facts.Add(1);
        facts.Add(num);
        // Inputs 0 to 3 return just [1, num]. For 0 and 1 this means [1,0] and [1,1].
        if (num <= 3) return facts;

        int halfNum_1 = (num / 2) + 1;
        int otherHalfNum = halfNum_1;
        // Each divisor a is added together with its cofactor num/a. The loop stops once a reaches
        // the previous cofactor. For 12 this yields [1,12,2,6,3,4], which is unsorted. For 16 the
        // square-root factor 4 is added only once.
        for (int a = 2; a < halfNum_1; a++) {
            if (a >= otherHalfNum) break;

            otherHalfNum = num / a;
            if (num % a == 0) {
                if (!facts.Contains(a)) facts.Add(a);
                if (a != otherHalfNum) facts.Add(num / a);
            }
        }

        return facts;
    }

    public static List<int> Negate(this List<int> numbers, bool appendToOriginal = true) {
        List<int> answer = new List<int>();
        // When appendToOriginal is true the negated values are added to the caller's list itself.
        // The count is taken first, so the loop does not run over the values it appends.
        if (appendToOriginal) answer = numbers;

        int len = numbers.Count;
        for (int i = 0; i < len; i++) {
            int num = numbers[i] * -1;
            answer.Add(num);
        }

        return answer;
    }

    public static bool CompareInequality(double leftNum, double rightNum, string equality) {
        if (equality == EQUAL_TO) return leftNum == rightNum;
        if (equality == LESS_THAN) return leftNum < rightNum;
        if (equality == LESS_OR_EQUAL_TO) return leftNum <= rightNum;
        if (equality == GREATER_THAN) return leftNum > rightNum;
        if (equality == GREATER_OR_EQUAL_TO) return leftNum >= rightNum;

        // An unrecognised symbol compares as false.
        return false;
    }

    public static string SignProduct(string sign1, string sign2) {
        if (sign1 == "") sign1 = PLUS_SIGN;
        if (sign2 == "") sign2 = PLUS_SIGN;

        // Empty signs count as "+". Any two equal strings give "+", and any two different strings
        // give "-".
        if (sign1 == sign2) return PLUS_SIGN;

        return MINUS_SIGN;
    }

    public static List<double> Range(double fromNum, double toNum, int length, double step) {
        List<double> range = new List<double>();

        // With step 0 the step comes from length, and length is then recomputed from the step, so
        // a nonzero step overrides the given length. From 0 to 1 with length 5, the step is 0.25
        // and the list is 0, 0.25, 0.5, 0.75, 1.
        if (step == 0) step = (toNum - fromNum) / (length - 1);
        length = Convert.ToInt32(Math.Round((toNum - fromNum) / step, MidpointRounding.AwayFromZero) + 1);

        range.Add(fromNum);
        double temp = fromNum;

        // A positive step toward a smaller end value yields only the start value.
        if (step > 0 && toNum < fromNum) return range;

        for (int i = 0; i < length - 1; i++) {
            temp += step;
            // Each accumulated value is rounded so that repeated adding of the step does not carry
            // binary fraction error into the list.
            range.Add(CorrectDecimalPlace(temp, MathOperation.ROUND_OFF_DECIMAL_PLACE));
        }

        return range;
    }

    public static double SigFigure(double num, int sf) {
        if (num == 0) return 0;

        // d is the power of ten just above |num|. For 1234 with sf 2, d is 10000, 0.1234 rounds to
        // 0.12, and the result is 1200.
        double d = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(num)) + 1));
        return Math.Sign(num) * d * Math.Round(Math.Abs(num) / d, sf, MidpointRounding.AwayFromZero);
    }

    public static int LogScale(double num) {
        if (num == 0) return 0;

        // Gives the count of integer digits for |num| ≥ 1, for example 3 for 123. Smaller values
        // give zero or a negative count, for example -1 for 0.05.
        return Convert.ToInt32(Math.Floor(Math.Log10(Math.Abs(num)) + 1));
    }

    /// Correcting the decimal place, to this decimal place, plus the existing logScale
    public static double CorrectDecimalPlace(double num, int dp) {
        int logScale = LogScale(num);
        // Large numbers keep dp digits plus their integer digit count. The total is capped at 15,
        // the most Math.Round accepts for a double. For dp 10, 12345 rounds at 15 places and 0.05
        // at 10.
        return Math.Round(num, Math.Min(15, Math.Max(dp, dp + logScale)), MidpointRounding.AwayFromZero);
    }

    public static double[] CorrectDecimalPlace(double[] nums, int dp) {
        int len = nums.Length;
        double[] temp = new double[len];
        for (int x = 0; x < len; x++) {
            temp[x] = CorrectDecimalPlace(nums[x], dp);
        }

        return temp;
    }
}
