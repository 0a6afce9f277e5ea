using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace FFmpeg.AutoGen.Abstractions
{
    /// <summary>
    /// Sequential layout keeps this field order for native interop. Fields must not be reordered,
    /// retyped or added.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct AVChannelLayout
    {
        /// <summary>
        /// Channel order used in this layout.
        /// </summary>
        public AVChannelOrder order;

        /// <summary>
        /// Number of channels in this layout. E.g. 
        /// - stereo = 2
        /// - 5.1 = 6
        /// </summary>
        public int nb_channels;
        public AVChannelLayout_u u;
        public unsafe void* opaque;
        /// <summary>
        /// Reads u.mask whatever the order is, and formats it as uppercase hex. Mask 3 gives "0x3".
        /// </summary>
        public string FilterText => $"0x{u.mask:X}";
        
        /// <summary>
        /// A null pointer for calls that take an optional layout.
        /// </summary>
        [SuppressMessage("ReSharper", "FieldCanBeMadeReadOnly.Global")]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [SuppressMessage("ReSharper", "IdentifierTypo")]
        [SuppressMessage("ReSharper", "ConvertToConstant.Global")]
        public static unsafe AVChannelLayout* None = null;
    }
}
