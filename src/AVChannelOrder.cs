namespace FFmpeg.AutoGen.Abstractions
{
    /// <summary>
    /// How the channels of an <see cref="AVChannelLayout"/> are described. Int-sized, as the C enum.
    /// </summary>
    public enum AVChannelOrder : int
    {
        /// <summary>
        /// Only the channel count is known.
        /// </summary>
        AV_CHANNEL_ORDER_UNSPEC = 0,

        /// <summary>
        /// The channels are in native order, given by the bitmask u.mask.
        /// </summary>
        AV_CHANNEL_ORDER_NATIVE = 1,

        /// <summary>
        /// The channels are described one by one in u.map.
        /// </summary>
        AV_CHANNEL_ORDER_CUSTOM = 2,

        /// <summary>
        /// Ambisonic channels, optionally followed by channels in u.mask.
        /// </summary>
        AV_CHANNEL_ORDER_AMBISONIC = 3,
    }
}
