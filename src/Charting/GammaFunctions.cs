/*
 * Numerical special functions: Gamma through a fixed-coefficient series, Factorial built on it,
 * and Digamma through recurrence and an asymptotic series.
 */
using System;

namespace Charting
{
        internal class GammaFunctions
        {
            public static double Gamma(double x)
            {
                if (x < 0.5)
                {
                    // The reflection formula Γ(x)Γ(1 - x) = π / sin(πx) moves arguments below 0.5
                    // into the range handled by the series branch.
                    return Math.PI / (Math.Sin(Math.PI * x) * Gamma(1.0 - x));
                }
                else
                {
                    x -= 1;
                    double sum = 0.9999999999998099;
                    for (int i = 0; i < coefficients.Length; i++)
                        sum += coefficients[i] / (x + i + 1);
                    double t = x + coefficients.Length - 0.5;
                    return Math.Sqrt(2 * Math.PI) * Math.Pow(t, x + 0.5) * Math.Exp(-t) * sum;
                }
            }

            /// <summary>
            /// Whole numbers are multiplied out exactly, e.g. 4 gives 24; other positive values use
            /// Gamma(x + 1), and negatives return NaN.
            /// </summary>
            public static double Factorial(double x)
            {
                if (x < 0)
                {
                    return double.NaN;
                }
                else if (x == 0)
                {
                    return 1;
                }
                else
                {

                    if (Math.Floor(x) == Math.Ceiling(x))
                    {
                        int xint = (int)x;
                        double sss = 1;
                        for (int i = 1; i <= xint; i++)
                        {
                            sss *= i;
                        }
                        return sss;
                    }
                    else
                    {
                        return Gamma(x + 1);
                    }

                }

            }
            public static double Digamma(double x)
            {
                if (x <= 0)
                    return Double.NegativeInfinity;

                // The recurrence ψ(x) = ψ(x + 1) - 1/x lifts arguments between 0 and 1.
                if (x < 1)
                    return Digamma(x + 1) - 1 / x;

                double result = 0;

                // Shifts x up to at least 10, subtracting 1/x for each step, so the series below
                // is applied where its truncation error is small.
                while (x < 10)
                {
                    result -= 1 / x;
                    x += 1;
                }

                double ix = 1 / x;
                double ix2 = ix * ix;

                // Asymptotic form ln x - 1/(2x) - 1/(12x²) + 1/(120x⁴).
                result += Math.Log(x) - ix * 0.5 - ix2 / 12 + ix2 * ix2 / 120;
                return result;
            }

            private static readonly double[] coefficients = new double[]
            {
                676.5203681218851,
                -1259.1392167224028,
                771.3234287776531,
                -176.6150291621406,
                12.507343278686905,
                -0.13857109526572012,
                9.984369578019572e-06,
                1.5056327351493116e-07
            };
        }
}
