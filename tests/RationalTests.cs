/*
 * Tests AVRational: arithmetic through libavutil, comparison that follows av_cmp_q including zero
 * denominators, rescaling between timebases with rounding and validity checks, reduction, and
 * repair of invalid values. Values are built with Q and read back through ToString as "num/den".
 */
using System;
using Xunit;

namespace FFmpeg.AutoGen.Abstractions.Tests
{
    public class RationalTests
    {
        private static AVRational Q(int num, int den) => new AVRational(num, den);

        [Fact]
        public void ArithmeticReducesThroughLibavutil()
        {
            Assert.Equal("5/6", AVRational.Add(Q(1, 2), Q(1, 3)).ToString());
            Assert.Equal("1/6", AVRational.Sub(Q(1, 2), Q(1, 3)).ToString());
            // 2/3 times 3/4 is 6/12, so "1/2" shows the result comes back reduced.
            Assert.Equal("1/2", AVRational.Mul(Q(2, 3), Q(3, 4)).ToString());
            Assert.Equal("3/2", AVRational.Div(Q(1, 2), Q(1, 3)).ToString());
        }

        [Fact]
        public void CompareToFollowsFFmpegIncludingZeroDenominators()
        {
            Assert.Equal(-1, Q(1, 3).CompareTo(Q(1, 2)));
            Assert.Equal(0, Q(2, 4).CompareTo(Q(1, 2)));
            Assert.Equal(1, Q(1, 2).CompareTo(Q(1, 3)));
            // Difference 1*3 - 1*(-2) = 5 is positive, but the negative denominator flips its
            // sign, giving -1.
            Assert.Equal(-1, Q(1, -2).CompareTo(Q(1, 3)));
            // Both denominators are 0, so the sign bits of the numerators decide: 0 - (-1) = 1.
            Assert.Equal(1, Q(1, 0).CompareTo(Q(-1, 0)));
            // A 0/0 operand yields int.MinValue rather than any ordering.
            Assert.Equal(int.MinValue, Q(0, 0).CompareTo(Q(1, 2)));
            Assert.True(Q(1, 2).IsSameAs(Q(50, 100)));
        }

        [Fact]
        public void RescaleRoundsHalvesAwayFromZero()
        {
            var ms = Q(1, 1000);
            // 3003 ticks at 1/90000 is 33.37 ms, so 33; 45 ticks is exactly 0.5 ms and rounds away
            // from zero to 1, and -45 to -1.
            Assert.Equal(33, ms.RescaleFrom(3003, Q(1, 90000)));
            Assert.Equal(1, ms.RescaleFrom(45, Q(1, 90000)));
            Assert.Equal(-1, ms.RescaleFrom(-45, Q(1, 90000)));
            // 3087 ticks is 34.3 ms, so 34.
            Assert.Equal(34, ms.RescaleWithoutRoundingFrom(3087, Q(1, 90000)));
        }

        [Fact]
        public void RescaleRefusesInvalidTimebasesSourceFirst()
        {
            Assert.Equal("invalid source timebase 0/1",
                Assert.Throws<Exception>(() => Q(1, 1000).RescaleFrom(1, Q(0, 1))).Message);
            Assert.Equal("invalid destination timebase 1/0",
                Assert.Throws<Exception>(() => Q(1, 0).RescaleFrom(1, Q(1, 90000))).Message);
            // With both timebases invalid, the error names the source.
            Assert.Equal("invalid source timebase 1/0",
                Assert.Throws<Exception>(() => Q(0, 1).RescaleFrom(1, Q(1, 0))).Message);
        }

        [Fact]
        public void ReduceReturnsANewValueAndReverseInverts()
        {
            var rate = Q(30000, 1000);
            Assert.Equal("30/1", rate.Reduce().ToString());
            // Reduce returns a new value and leaves rate as it was.
            Assert.Equal("30000/1000", rate.ToString());
            Assert.Equal("-3/2", Q(-6, 4).Reduce().ToString());
            Assert.Equal("30000/1001", Q(1001, 30000).Reverse().ToString());
        }

        [Fact]
        public void ReduceThrowsWhenNotExact()
        {
            // -2147483648 has no positive counterpart in int, so Reduce throws with a message
            // naming the unreduced fraction.
            var error = Assert.Throws<Exception>(() => Q(int.MinValue, 1).Reduce());
            Assert.Equal("cannot reduce -2147483648/1", error.Message);
        }

        [Fact]
        public void ScalesToAndFromSeconds()
        {
            // 135000 / 90000 = 1.5 s, and 1.5 s at 1/1000 is 1500.
            Assert.Equal(1.5, Q(1, 90000).ScaleToDouble(135000));
            Assert.Equal(1500, Q(1, 1000).ScaleFromDouble(1.5));
        }

        [Fact]
        public void FixInvalidRepairsEachZeroPart()
        {
            var noNum = Q(0, 25);
            var noDen = Q(30, 0);
            Assert.False(noNum.IsValid());
            Assert.False(noDen.IsValid());
            // Each zero part becomes 1: 0/25 turns into 1/25 and 30/0 into 30/1.
            noNum.FixInvalid();
            noDen.FixInvalid();
            Assert.Equal("1/25", noNum.ToString());
            Assert.Equal("30/1", noDen.ToString());
            Assert.True(noDen.IsValid());
        }
    }
}
