using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

/// <summary>
/// Extension helpers for sequences and numbers; every method is static and keeps no state between
/// calls.
/// </summary>
public static class ShuffleClass
{
    /// <summary>
    /// Fisher-Yates shuffle over a copy of the input, so the source sequence is left untouched. A
    /// seed of 0 means unseeded; any other seed gives a repeatable order.
    /// </summary>
    public static IEnumerable<T> ShuffleByFY<T>( this IEnumerable<T> InitAry, int seed = 0)
    {
        var anArray = InitAry.ToArray();

        int count = anArray.Count();

        Random Ran;
        if (seed == 0) Ran = new Random();
        else Ran = new Random(seed);

        for (int i = 0; i < count; i++)
        {
            // Picks from the not yet shuffled tail only, including i itself, which keeps every
            // permutation equally likely.
            int newPos = Ran.Next(i, count);
            if (i == newPos) continue;
            T tmp = anArray[i];
            anArray[i] = anArray[newPos];
            anArray[newPos] = tmp;
        }
        return anArray;
    }
    public static int IndexOfThis<T>(this IEnumerable<T> InitAry, T anItem)
    {
        int idx = 0;

        foreach (var itm in InitAry)
        {
            // Uses the default equality comparer on each element, so null elements compare safely.
            // Returns the first match, or -1 when none is found.
            if (EqualityComparer<T>.Default.Equals(itm, anItem)) return idx;
            idx += 1;
        }

        return -1;
    }

    public static int[] RangeFrom(this int endNum) { return CreateArray(1, endNum, 1); }
    public static int[] RangeFrom(this int endNum, int startNum) { return CreateArray(startNum, endNum, 1); }
    public static int[] RangeFrom(this int endNum, int startNum, int step) { return CreateArray(startNum, endNum, step); }

    private static int[] CreateArray(int startNum, int endNum, int step)
    {
        // Count of values, e.g. start 2, end 10, step 3 gives 8/3+1 = 3 items: 2, 5, 8. A step of
        // 0 throws on the division.
        var counter = Math.Abs(endNum - startNum) / step + 1;
        var signer = counter == 1 ? 1 : Math.Sign(endNum - startNum);

        int[] retAry = new int[counter];

        int pos = 0;
        // The loop fills exactly counter slots, stepping up or down toward endNum.
        for (int i = startNum; pos < counter; i += step * signer)
        {
            retAry[pos] = i;
            pos += 1;
        }

        return retAry;
    }

    public static decimal RoundOff(this decimal num, int dp)
    {
        return Convert.ToDecimal(((double)num).RoundOff(dp));
    }

    /// <summary>
    /// Rounds half up on the decimal text of the value: digits past dp are cut off, and 10^-dp is
    /// added when the first cut digit is 5 or more. For example, 2.346 with dp 2 gives 2.34 + 0.01
    /// = 2.35.
    /// </summary>
    public static double RoundOff(this double num, int dp)
    {
        // Formatted with the invariant culture, so the scan below finds '.' (code 46) as the
        // decimal point.
        var numStr = num.ToString(CultureInfo.InvariantCulture);

        int strLen = numStr.Length;

        var newStrNum = "";

        int dpCounter = 0;
        bool dpExist = false;
        double shifter = 0;

        for (int i = 0; i < strLen; i++)
        {
            var currChrNum = char.ConvertToUtf32(numStr, i);

            if (!dpExist && currChrNum == 46) { dpExist = true; continue; } // next char after a dp char

            if (dpExist && dpCounter == dp) //last dp
            {
                // 53 is the code of '5', so digits 0 to 4 truncate and 5 to 9 round up.
                if (currChrNum < 53) break;
                shifter = num < 0 ? -Math.Pow(10, -dp) : Math.Pow(10, -dp);
                break;
            }

            if (dpExist && dpCounter == 0) newStrNum += ".";

            newStrNum += numStr[i];

            if (dpExist) dpCounter += 1; // for counting dp at the head of this loop
        }

        // Adding the shifter is a double sum, so the result can carry binary fraction error such
        // as 2.3499999.
        return Convert.ToDouble(newStrNum, CultureInfo.InvariantCulture) + shifter;
    }
}
