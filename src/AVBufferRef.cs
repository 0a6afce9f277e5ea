namespace FFmpeg.AutoGen.Abstractions
{
    /// <summary>
    /// A reference to a native data buffer. Only ever used behind a pointer, so it holds no fields.
    /// </summary>
    public struct AVBufferRef
    {
    }
}
