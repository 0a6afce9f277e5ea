using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace FFmpeg.AutoGen.Abstractions
{
    /// <summary>
    /// The constants and functions of FFmpeg's libavutil and libavcodec that the structs call.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static unsafe class ffmpeg
    {
        /// <summary>
        /// The packet contains a keyframe.
        /// </summary>
        public const int AV_PKT_FLAG_KEY = 1;

        /// <summary>
        /// Undefined timestamp value.
        /// </summary>
        public const long AV_NOPTS_VALUE = long.MinValue;

        /// <summary>
        /// Free a memory block allocated by FFmpeg.
        /// </summary>
        [DllImport("avutil")]
        public static extern void av_free(void* ptr);

        /// <summary>
        /// Rescale a 64-bit integer by 2 rational numbers, rounding to nearest.
        /// </summary>
        [DllImport("avutil")]
        public static extern long av_rescale_q(long a, AVRational bq, AVRational cq);

        /// <summary>
        /// Reduce a fraction. Returns 1 if the result is exact, 0 otherwise.
        /// </summary>
        [DllImport("avutil")]
        public static extern int av_reduce(int* dst_num, int* dst_den, long num, long den, long max);

        /// <summary>
        /// Multiply two rationals.
        /// </summary>
        [DllImport("avutil")]
        public static extern AVRational av_mul_q(AVRational b, AVRational c);

        /// <summary>
        /// Divide one rational by another.
        /// </summary>
        [DllImport("avutil")]
        public static extern AVRational av_div_q(AVRational b, AVRational c);

        /// <summary>
        /// Add two rationals.
        /// </summary>
        [DllImport("avutil")]
        public static extern AVRational av_add_q(AVRational b, AVRational c);

        /// <summary>
        /// Subtract one rational from another.
        /// </summary>
        [DllImport("avutil")]
        public static extern AVRational av_sub_q(AVRational b, AVRational c);

        /// <summary>
        /// Wipe the packet and unreference the buffer it references.
        /// </summary>
        [DllImport("avcodec")]
        public static extern void av_packet_unref(AVPacket* pkt);

        /// <summary>
        /// Compare two rationals. FFmpeg declares this static inline and exports no symbol for it.
        /// </summary>
        /// <returns>
        /// 0 if a == b, 1 if a &gt; b, -1 if a &lt; b; for two infinities, their order by sign;
        /// int.MinValue when a 0/0 is compared.
        /// </returns>
        public static int av_cmp_q(AVRational a, AVRational b)
        {
            long difference = a.num * (long)b.den - b.num * (long)a.den;
            if (difference != 0)
            {
                // A negative denominator flips the sign of the difference.
                return (int)((difference ^ a.den ^ b.den) >> 63) | 1;
            }
            if (a.den != 0 && b.den != 0)
            {
                return 0;
            }
            if (a.num != 0 && b.num != 0)
            {
                return (a.num >> 31) - (b.num >> 31);
            }
            return int.MinValue;
        }
    }
}
