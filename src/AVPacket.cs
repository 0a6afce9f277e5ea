using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace FFmpeg.AutoGen.Abstractions
{
    /// <summary>
    /// Sequential layout must match the native packet field by field. The properties and static
    /// methods add no storage, but any new instance field would shift the offsets.
    /// </summary>
    [SuppressMessage("ReSharper", "IdentifierTypo")]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct AVPacket
    {
        /// <summary>
        /// Buffer.
        /// </summary>
        public AVBufferRef* buf;

        /// <summary>
        /// Presentation timestamp in <see cref="time_base"/> units.
        /// This is the time at which the decompressed packet will be
        /// presented to the user.
        /// Can be AV_NOPTS_VALUE if it is not stored in the file.
        /// pts MUST be larger or equal to dts as presentation cannot happen before
        /// decompression, unless one wants to view hex dumps. Some formats misuse
        /// the terms dts and pts/cts to mean something different. Such timestamps
        /// must be converted to true pts/dts before they are stored in AVPacket.
        /// </summary>
        public long pts;

        /// <summary>
        /// Decompression timestamp in <see cref="time_base"/> units.
        /// This is the time at which the packet is decompressed.
        /// Can be AV_NOPTS_VALUE if it is not stored in the file.
        /// </summary>
        public long dts;

        /// <summary>
        /// Packet data.
        /// </summary>
        public byte* data;
        
        /// <summary>
        /// Size of the data.
        /// </summary>
        public int size;
        
        /// <summary>
        /// Stream number this packet belongs to.
        /// </summary>
        public int stream_index;
        
        /// <summary>
        /// A combination of AV_PKT_FLAG values.
        /// </summary>
        public int flags;
        
        /// <summary>
        /// Additional packet data that can be provided by the container.
        /// Packet can contain several types of side information.
        /// </summary>
        public AVPacketSideData* side_data;
        /// <summary>
        /// The number of entries in side_data; 0 when there is no side data.
        /// </summary>
        public int side_data_elems;

        /// <summary>
        /// Duration of this packet in <see cref="time_base"/> units, 0 if unknown.
        /// Equals next pts - this pts in presentation order.
        /// </summary>
        public long duration;

        /// <summary>
        /// Byte position in stream, -1 if unknown.
        /// </summary>
        public long pos;
        
        /// <summary>
        /// for some private data of the user
        /// </summary>
        public void* opaque;

        /// <summary>
        /// AVBufferRef for free use by the API user. FFmpeg will never check the
        /// contents of the buffer ref. FFmpeg calls av_buffer_unref() on it when
        /// the packet is unreferenced.  av_packet_copy_props() calls create a new
        /// reference with av_buffer_ref() for the target packet's opaque_ref field.
        ///
        /// This is unrelated to the opaque field, although it serves a similar
        /// purpose.
        /// </summary>
        public AVBufferRef* opaque_ref;
        
        /// <summary>
        /// Time base of the packet's timestamps.
        /// In the future, this field may be set on packets output by encoders or
        /// demuxers, but its value will be by default ignored on input to decoders
        /// or muxers.
        /// </summary>
        public AVRational time_base;
        
        /// <summary>
        /// Is this packet a key frame?
        /// </summary>
        public readonly bool IsKeyPacket => (flags & ffmpeg.AV_PKT_FLAG_KEY) != 0;

        /// <summary>
        /// <para>
        /// Free the packet, if the packet is reference counted, it will be
        /// unreferenced first.
        /// </para>
        /// <para>
        /// This also calls <see cref="ffmpeg.av_free"/> on the packet
        /// </para>
        /// </summary>
        public static void Free(AVPacket* packet)
        {
            // A null packet is ignored, so Free can be called on a packet that was never
            // allocated.
            if(packet == null) return;
            // Unreferencing first releases buf, side_data and opaque_ref while the struct is still
            // readable. Freeing the struct first would leave those references unreachable.
            ffmpeg.av_packet_unref(packet);
            // Releases the struct itself, so the caller's pointer dangles after this call and must
            // not be used again.
            ffmpeg.av_free(packet);
        }

        /// <summary>
        /// Sets the size of the packet to indicate that it is not in use.
        /// </summary>
        public static void Done(AVPacket* packet)
        {
            // Only size is cleared. data, buf and side data stay referenced until the packet is
            // unreferenced. The packet must not be null.
            packet->size = 0;
        }
        
        /// <summary>
        /// Gets the pts or the dts if pts is not known.
        /// </summary>
        /// <remarks>
        /// The packet timestamp might not be set correctly and if so will
        /// be AV_NOPTS_VALUE or NULL
        /// </remarks>
        public long TimeStampInUnits => pts == ffmpeg.AV_NOPTS_VALUE ? dts : pts;
    }
}
