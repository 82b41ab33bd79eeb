namespace Charting
{
        /// <summary>
        /// The count is a double because equal-frequency binning stores fractional counts.
        /// </summary>
        internal class Bin
        {
            /// <summary>
            /// 区間下限
            /// </summary>
            private double lowerBoundValue;
            /// <summary>
            /// 区間上限
            /// </summary>
            private double upperBoundValue;
            /// <summary>
            /// 度数
            /// </summary>
            private double freq;

            /// <summary>
            /// 区間下限
            /// </summary>
            public double Lower => lowerBoundValue;

            /// <summary>
            /// 区間上限
            /// </summary>
            public double Upper => upperBoundValue;

            /// <summary>
            /// 度数
            /// </summary>
            public double Count => freq;

            /// <summary>
            /// 区間幅
            /// </summary>
            public double Width => upperBoundValue - lowerBoundValue;
            public Bin(double lower, double upper, double freq)
            {
                this.lowerBoundValue = lower;
                this.upperBoundValue = upper;
                this.freq = freq;
            }
        }
}
