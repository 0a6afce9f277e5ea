using System;

namespace FFmpeg.AutoGen.Abstractions
{
    /// <summary>
    /// Rational number (pair of numerator and denominator).
    /// </summary>
    public struct AVRational
    {
        /// <summary>
        /// Numerator
        /// </summary>
        public int num;

        /// <summary>
        /// Denominator
        /// </summary>
        public int den;

        /// <inheritdoc />
        public override string ToString() => $"{num}/{den}";

        /// <summary>
        /// Numerator
        /// </summary>
        public readonly int Nominator => num;

        /// <summary>
        /// Denominator
        /// </summary>
        public readonly int Denominator => den;

        /// <summary>
        /// Create instance of <see cref="AVRational"/>.
        /// </summary>
        /// <param name="n">Numerator.</param>
        /// <param name="d">Denominator.</param>
        public AVRational(int n, int d)
        {
            // Values are stored as given, with no reduction and no zero check. Use IsValid or
            // FixInvalid before dividing by them.
            num = n;
            den = d;
        }

        /// <summary>
        /// Is this instance the same as <paramref name="b" />?
        /// </summary>
        /// <param name="b">The value to compare with.</param>
        /// <returns></returns>
        public readonly bool IsSameAs(AVRational b) => CompareTo(b) == 0;

        /// <summary>
        /// Rescale from another time base to this time base without rounding.
        /// </summary>
        /// <param name="pos">The value to rescale.</param>
        /// <param name="fromTimebase">Original time base.</param>
        /// <returns></returns>
        public readonly long RescaleWithoutRoundingFrom(long pos, AVRational fromTimebase) => pos * fromTimebase.num * den / (fromTimebase.den * num);

        /// <summary>
        /// Tests if this instance is valid
        /// </summary>
        public readonly bool IsValid() => den != 0 && num != 0;


        /// <summary>
        /// Assigns 1 to num and den of this time-base, if they are invalid.
        /// </summary>
        public void FixInvalid()
        {
            // Each part is repaired on its own, so 0/25 becomes 1/25 and 30/0 becomes 30/1.
            // Afterwards IsValid is always true. Negative parts are left as they are.
            if (num == 0)
            {
                num = 1;
            }

            if (den == 0)
            {
                den = 1;
            }
        }

        /// <summary>
        /// Compare this instance to a <see cref="AVRational"/> value.
        /// </summary>
        /// <param name="other">The value to compare with.</param>
        public readonly int CompareTo(AVRational other) => ffmpeg.av_cmp_q(this, other);

        /// <summary>
        /// Rescale a 64-bit integer with rounding to nearest. (av_rescale_q)
        /// </summary>
        /// <param name="val">The value to rescale</param>
        /// <param name="sourcetimebase">The time base of the <paramref name="val"/>.</param>
        /// <returns></returns>
        public long RescaleFrom(long val, AVRational sourcetimebase)
        {
            // av_rescale_q divides by the bases' parts, so zero parts are refused here. IsValid
            // also rejects a zero numerator, so a 0/1 base throws. The source base is checked
            // first, so when both bases are invalid the message names the source.
            if (!sourcetimebase.IsValid())
            {
                throw new Exception("invalid source timebase " + sourcetimebase);
            }
            if (!IsValid())
            {
                throw new Exception("invalid destination timebase " + this);
            }
            // Rounds to nearest, with halves away from zero. For example, 3003 in 1/90000 rescaled
            // to 1/1000 is 33.37, which gives 33.
            return ffmpeg.av_rescale_q(val, sourcetimebase, this);
        }

        /// <summary>
        /// Reduce this time base.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public unsafe AVRational Reduce()
        {
            // These are stack locals, so their addresses can be passed to native code without
            // pinning.
            int out_num, out_den;
            // av_reduce returns 0 when the reduced fraction is not exact within int.MaxValue, for
            // example when a part is int.MinValue, whose magnitude does not fit. This throws
            // instead of returning an approximation. 30000/1000 reduces exactly to 30/1.
            if (ffmpeg.av_reduce(&out_num, &out_den, num, den, int.MaxValue) == 0)
            {
                throw new Exception("cannot reduce " + this);
            }
            // Builds a new value; this instance keeps its unreduced parts.
            return new AVRational
            {
                num = out_num,
                den = out_den
            };
        }

        /// <summary>
        /// Invert rational.
        /// </summary>
        /// <returns>1 / this</returns>
        public AVRational Reverse() => new AVRational
        {
            num = den,
            den = num
        };

        /// <summary>
        /// Convert value using this time base to an equivalent value in seconds.
        /// </summary>
        /// <param name="val">The value to convert</param>
        /// <returns>Value in seconds.</returns>
        public readonly double ScaleToDouble(long val) => ((double)val) * num / den;

        /// <summary>
        /// Convert value in seconds to a value using this time base.
        /// </summary>
        /// <param name="val">Value in seconds</param>
        /// <returns>The value in time-base of this instance.</returns>
        public readonly long ScaleFromDouble(double val) => (long)((val * den / num) + 0.5);

        /// <summary>
        /// Multiply two <see cref="AVRational"/> values. (av_mul_q)
        /// </summary>
        /// <param name="a">Value 1.</param>
        /// <param name="b">Value 2.</param>
        /// <returns>The resulting rational</returns>
        public static AVRational Mul(AVRational a, AVRational b) => ffmpeg.av_mul_q(a, b);

        /// <summary>
        /// Divide one <see cref="AVRational"/> by another. (av_div_q)
        /// </summary>
        /// <param name="a">Value a</param>
        /// <param name="b">Value b</param>
        /// <returns> a / b</returns>
        public static AVRational Div(AVRational a, AVRational b) => ffmpeg.av_div_q(a, b);

        /// <summary>
        /// Add two <see cref="AVRational"/> values. (av_add_q)
        /// </summary>
        /// <param name="a">Value a</param>
        /// <param name="b">Value b</param>
        /// <returns>a + b</returns>
        public static AVRational Add(AVRational a, AVRational b) => ffmpeg.av_add_q(a, b);

        /// <summary>
        /// Subtract two <see cref="AVRational"/> values. (av_sub_q)
        /// </summary>
        /// <param name="a">Value a</param>
        /// <param name="b">Value b</param>
        /// <returns> a - b</returns>
        public static AVRational Sub(AVRational a, AVRational b) => ffmpeg.av_sub_q(a, b);
    }
}
