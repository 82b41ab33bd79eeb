/*
 * Scrambles strings deterministically. The random generator is seeded from position-weighted
 * character sums of the string and of its reverse, so the same input always gives the same output.
 * ShuffleCharacters reorders characters, MixCharacters flips characters to '0' or '1' at random
 * positions, and WeightedHash supplies the seeds.
 */
using System;

namespace Alerts
{

    static class StringExtensions
    {
        public static string ShuffleCharacters(this string a)
        {
            char[] cArray = a.ToCharArray();
            Array.Reverse(cArray);

            string result = new string(cArray);

            // Convert.ToUInt32 throws OverflowException on a negative hash, which WeightedHash
            // yields once its int sum wraps on a long string.
            CustomRNG rng = new CustomRNG(Convert.ToUInt32(a.WeightedHash()), Convert.ToUInt32(result.WeightedHash()));

            int rngbitcount = a.Length;

            string[] x = a.ToStringArray();

            // A forward swap pass: each position i swaps with the index that rng.Next(i, length)
            // returns, and a draw equal to i leaves it in place.
            for (int i = 0; i < rngbitcount; i++)
            {
                int a_random_number = rng.Next(i, rngbitcount);
                if (i == a_random_number)
                {
                    continue;
                }
                string our_char = x[i];
                x[i] = x[a_random_number];
                x[a_random_number] = our_char;
            }

            return string.Join("", x);

        }

        public static string[] ToStringArray(this string src)
        {
            int segmentsLength = src.Length;

            string[] charArray = new string[segmentsLength];


            for (int i = 0; i < segmentsLength; i++)
            {
                charArray[i] = src[i].ToString();
            }
            return charArray;
        }

        public static string MixCharacters(this string src)
        {
            char[] cArray = src.ToCharArray();
            Array.Reverse(cArray);

            string reversedStr = new string(cArray);

            CustomRNG rng = new CustomRNG(Convert.ToUInt32(src.WeightedHash()), Convert.ToUInt32(reversedStr.WeightedHash()));

            int rngbitcount = src.Length;

            string result = string.Empty;
            string ucase = "1";
            string lcase = "0";

            for (int n1 = 0; n1 < rngbitcount; n1++)
            {
                // A draw of 0 keeps the character; any other draw turns a '1' into '0' and any
                // other character into '1'.
                int n2 = rng.Next(0, 2);
                string a_char = src[n1].ToString();
                if (n2 == 0)
                {
                    result += a_char;
                }
                else
                {
                    if (a_char == ucase)
                    {
                        result += lcase;
                    }
                    else
                    {
                        result += ucase;
                    }
                }
            }

            return result;
        }

        public static string ReverseString(string str)
        {
            char[] cArray = str.ToCharArray();
            Array.Reverse(cArray);

            return new string(cArray);
        }

        public static int WeightedHash(this string src)
        {
            int seg_len = src.Length;
            int hash = 0;
            for (int i = 0; i < seg_len; i++)
            {
                // Adds each character's code times its 1-based position, so "ab" gives 1 * 97 + 2
                // * 98 = 293.
                hash += (i + 1) * char.ConvertToUtf32(src, i);
            }

            return hash;
        }
    }
}
