/*
 * Holds one chart axis as a label, a minimum, a maximum and a step, and derives tick counts from
 * them, clamped to MaxSteps. CreateNiceRange picks a rounded step and padded bounds from raw data
 * limits, and AdjustForTicks shrinks or widens the span and then corrects the step. ToJson and
 * FromJson use the same four StringTable keys, so one range can be written and read back, and
 * CopyFrom and Clone copy all four values.
 */
using Support;

using System;

namespace Charting
{
    internal class AxisRange
    {
        private const string LabelKey = "label";
        private const string MinKey = "min";
        private const string MaxKey = "max";
        private const string StepKey = "step";
        /// <summary>
        /// Upper limit applied by both TickCount and ExactTickCount, so a tiny step over a wide
        /// span never yields more than 50 intervals.
        /// </summary>
        public const int MaxSteps = 50;

        /// <summary>
        /// These defaults (-2 to 8, step 1) are the same values CreateNiceRange returns when the
        /// data span is zero.
        /// </summary>
        private string label = StringTable.GetString11();
        private float min = -2f;
        private float max = 8f;
        private float step = 1f;

        /// <summary>
        /// 可以拿来作单位
        /// </summary>
        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        /// <summary>
        /// 最小值
        /// </summary>
        public float Min
        {
            get { return min; }
            set { min = value; }
        }

        /// <summary>
        /// 最大值
        /// </summary>
        public float Max
        {
            get { return max; }
            set { max = value; }
        }

        /// <summary>
        /// 步长
        /// </summary>
        public float Step
        {
            get { return step; }
            set
            {
                // A zero or negative step is ignored and the previous step stays, which keeps the
                // divisions in TickCount and ExactTickCount finite.
                if (value <= 0) { return; }
                step = value;
            }
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="label"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="steps"></param>
        public AxisRange(string label = "", float min = -2, float max = 8, float steps = 1)
        {
            this.label = label;
            this.min = min;
            this.max = max;
            // Assigned to the field directly, so unlike the Step setter this keeps a zero or
            // negative steps value.
            this.step = steps;
        }

        /// <summary>
        /// 获得当前可拆分间隔数
        /// </summary>
        /// <returns></returns>
        public int TickCount()
        {
            // Floors span/step and clamps the result to between 1 and MaxSteps; for example -2 to
            // 8 with step 1 gives 10, and step 0.1 over the same span gives 100, clamped to 50.
            return Math.Min(Math.Max(1, Convert.ToInt32(Math.Floor((max - min) / step))), MaxSteps);
        }
        public float ExactTickCount()
        {
            // Same clamp as TickCount but without flooring, so a span of 10 with step 4 gives 2.5
            // here and 2 in TickCount.
            return Math.Min(Math.Max(1f, (max - min) / step), MaxSteps);
        }
        /// <summary>
        /// 完整复制
        /// </summary>
        /// <param name="item"></param>
        public void CopyFrom(AxisRange item)
        {
            // Reads through the properties but writes the fields, so the source's step is copied
            // even where the Step setter would have rejected it.
            this.Label = item.Label;
            min = item.Min;
            max = item.Max;
            step = item.Step;
        }

        /// <summary>
        /// 完整克隆
        /// </summary>
        /// <returns></returns>
        public AxisRange Clone()
        {
            return new AxisRange(label, min, max, step);
        }


        public override string ToString()
        {
            // The format arguments are passed in the order min, step, max.
            return string.Format(StringTable.oef(), min, step, max);
        }

        /// <summary>
        /// 以值建立（最小，最大，步长）
        /// </summary>
        /// <param name="minvalue">最小值</param>
        /// <param name="maxvalue">最大值</param>
        /// <param name="steps">步骤数</param>
        /// <returns>类对象</returns>
        public static AxisRange CreateNiceRange(float minvalue, float maxvalue, float steps = 10, bool avoidminus = true)
        {
            // Raw step is the span divided by the requested number of steps, for example (37 - 0)
            // / 10 = 3.7.
            float num = (maxvalue - minvalue) / steps;
            // A zero span (minvalue equals maxvalue) returns the default -2 to 8 range rather than
            // taking the logarithm of zero.
            if (num == 0f)
            {
                return new AxisRange(StringTable.GetString11(), -2, 8, 1);
            }
            // num2 is the power of ten of the raw step and num3 its mantissa in [1, 10); for 3.7
            // these are 0 and 3.7.
            double num2 = Math.Floor(Math.Log10((double)num));
            double num3 = num / Math.Pow(10.0, num2);
            // Rounds the mantissa up to 1, 2, 4, 5 or 10 times the power of ten; 3.7 falls in the
            // (2, 4] band and becomes 4.
            if (num3 > 5.0)
            {
                num = Convert.ToSingle(10.0 * Math.Pow(10.0, num2));
            }
            else if (num3 > 4.0)
            {
                num = Convert.ToSingle(5.0 * Math.Pow(10.0, num2));
            }
            else if (num3 > 2.0)
            {
                num = Convert.ToSingle(4.0 * Math.Pow(10.0, num2));
            }
            else if (num3 > 1.0)
            {
                num = Convert.ToSingle(2.0 * Math.Pow(10.0, num2));
            }
            else
            {
                num = Convert.ToSingle(1.0 * Math.Pow(10.0, num2));
            }
            // Extends one step below the minimum; when avoidminus is set and the minimum is not
            // negative, it is lowered to 0 only if at most two more steps get there, so a
            // low positive range starts at zero without becoming far below it.
            float num4 = minvalue - num;
            if (avoidminus && num4 >= 0f)
            {
                float value = num4;
                for (int i = 0; i < 2; i++)
                {
                    num4 -= num;
                    if (num4 <= 0f)
                    {
                        num4 = 0f;
                        break;
                    }
                }
                if (num4 > 0f)
                {
                    num4 = value;
                }
            }
            float num5 = maxvalue + num;
            // Worked case with avoidminus: 10 to 50 over 10 steps gives step 4, the minimum goes
            // 6, 2, -2 and so becomes 0, and the maximum 54 / 4 = 13.5 rounds to 14, giving 0 to
            // 56.
            num4 = (float)Math.Floor((double)(num4 / num)) * num;
            num5 = (float)Math.Round((double)(num5 / num)) * num;
            return new AxisRange(StringTable.GetString11(), num4, num5, num);
        }

        /// <summary>
        /// 转换为Json自字符串
        /// </summary>
        /// <returns></returns>
        public string ToJson()
        {
            // Each value is stored under a key from StringTable, and FromJson reads back the same
            // keys.
            return Newtonsoft.Json.JsonConvert.SerializeObject(new System.Collections.Generic.Dictionary<string, object>() {
                { StringTable.oeg(), label},
                { StringTable.GetString212(), min},
                { StringTable.oeh(), max},
                { StringTable.oei(), step},
            });
        }

        public void FromJson(string json)
        {
            // The Dictionary indexers below throw KeyNotFoundException if any of the four keys is
            // absent, and the step read here skips the Step setter's positivity check.
            var jo = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, object>>(json);

            label = jo[StringTable.oeg()].ToString();
            min = Convert.ToSingle(jo[StringTable.GetString212()]);
            max = Convert.ToSingle(jo[StringTable.oeh()]);
            step = Convert.ToSingle(jo[StringTable.oei()]);
        }

        /// <summary>
        /// 缩放区域长度
        /// </summary>
        /// <param name="scale">缩放尺度</param>
        /// <param name="maxintervalcount">最大步骤尺数</param>
        public void AdjustForTicks(float scale, int maxintervalcount)
        {
            float num = max - min;
            // d is half of how far the span changes when multiplied by scale; subtracting it from
            // max and adding it to min makes the new span (2 - scale) times the old one, so 0 to
            // 10 with scale 1.5 becomes 2.5 to 7.5.
            float d = (scale * num - num) / 2;
            max -= d;
            min += d;
            d = max - min;
            // Tick count is taken after resizing and corrects the step at most once per call: it
            // halves the step when fewer than two intervals remain and doubles it when there are
            // more than maxintervalcount.
            int count = TickCount();
            if (count < 2)
            {
                step /= 2;
            }
            if (count > maxintervalcount)
            {
                step *= 2;
            }
        }
    }
}
