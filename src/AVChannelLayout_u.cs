using System.Runtime.InteropServices;

namespace FFmpeg.AutoGen.Abstractions
{
    /// <summary>
    /// The union that details an <see cref="AVChannelLayout"/>. Only its mask is read here.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct AVChannelLayout_u
    {
        /// <summary>
        /// Bitmask of the channels present, for the native and ambisonic orders.
        /// </summary>
        [FieldOffset(0)]
        public ulong mask;
    }
}
