/*
 * Approximates a definite integral with the composite Simpson rule over a set number of equal
 * steps, skipping sample points where the function returns NaN or infinity.
 */
using System;

namespace Alerts
{
    internal class SimpsonIntegrator
    {
        /// <summary>
        /// The constructor overwrites this value with its own default of 40. The 1-4-2-...-4-1
        /// weighting assumes an even step count.
        /// </summary>
        private int steps = 2;

        public int Steps
        {
            get { return steps; }
            set { steps = value; }
        }

        public SimpsonIntegrator(int steps = 40)
        {
            Steps = steps;
        }

        /// <summary>
        /// Samples function at Steps+1 evenly spaced points, weights them 1, 4, 2, 4, ..., 4, 1 and
        /// returns sum * h / 3. For x*x from 0 to 2 with Steps = 2: h = 1, and samples 0, 1, 4
        /// weighted 1, 4, 1 sum to 8, giving 8 / 3 = 2.667. Non-finite samples add nothing; if
        /// every sample is non-finite the result is NaN. When from &gt; to, h and the result are
        /// negative.
        /// </summary>
        public double Integrate(Func<double, double> function, double from, double to)
        {
            double sum = 0.0;
            double stepSize = (to - from) / (double)Steps;
            bool allInvalid = true;
            int i = 0;
            while (i <= Steps)
            {
                double x = from + (double)i * stepSize;
                double y = function(x);
                if (!double.IsNaN(y) && !double.IsInfinity(y))
                {
                    allInvalid = false;
                    if (i != 0 && i != Steps)
                    {
                        // Interior odd indexes get weight 4 and interior even ones weight 2; the
                        // endpoints get weight 1.
                        sum += ((i % 2 != 1) ? (y * 2.0) : (y * 4.0));
                    }
                    else
                    {
                        sum += y;
                    }
                }

                i++;
            }

            if (allInvalid)
            {
                return double.NaN;
            }

            return sum * stepSize / 3.0;
        }
    }
}
