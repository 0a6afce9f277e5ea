namespace FFmpeg.AutoGen.Abstractions
{
    /// <summary>
    /// Side data of a packet. Only ever used behind a pointer, so it holds no fields.
    /// </summary>
    public struct AVPacketSideData
    {
    }
}
