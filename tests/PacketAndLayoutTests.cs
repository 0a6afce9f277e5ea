/*
 * Tests the managed AVPacket and AVChannelLayout against libavcodec and libavutil: struct sizes,
 * the key flag, the timestamp's fallback from pts to dts, what Done and Free do to a packet, and
 * the hex text of a channel mask. The Free test needs native memory, so it imports FFmpeg's own
 * packet and buffer functions and reads the buffer's reference count before and after Free.
 */
using System.Runtime.InteropServices;
using Xunit;

namespace FFmpeg.AutoGen.Abstractions.Tests
{
    public unsafe class PacketAndLayoutTests
    {
        // The caller's part of Free: FFmpeg allocates the packet and its buffer.
        [DllImport("avcodec")]
        private static extern AVPacket* av_packet_alloc();

        /// <summary>
        /// Returns 0 on success and a negative error code on failure, so the test asserts 0 before
        /// touching packet-&gt;buf.
        /// </summary>
        [DllImport("avcodec")]
        private static extern int av_new_packet(AVPacket* pkt, int size);

        [DllImport("avutil")]
        private static extern AVBufferRef* av_buffer_ref(AVBufferRef* buf);

        [DllImport("avutil")]
        private static extern int av_buffer_get_ref_count(AVBufferRef* buf);

        [Fact]
        public void StructsMatchTheNativeLayout()
        {
            // Native code reads these structs through pointers, so each size must equal the one
            // asserted here.
            Assert.Equal(104, sizeof(AVPacket));
            Assert.Equal(24, sizeof(AVChannelLayout));
        }

        [Fact]
        public void KeyFlagAndTimestampFallBackToDts()
        {
            // Flags 3 sets the key bit along with another bit; with flags 2 the key bit is clear,
            // so IsKeyPacket must test that bit alone.
            var packet = new AVPacket { flags = ffmpeg.AV_PKT_FLAG_KEY | 2, pts = 7, dts = 5 };
            Assert.True(packet.IsKeyPacket);
            Assert.Equal(7, packet.TimeStampInUnits);
            packet.flags = 2;
            // Once pts holds AV_NOPTS_VALUE, TimeStampInUnits reports dts, here 5.
            packet.pts = ffmpeg.AV_NOPTS_VALUE;
            Assert.False(packet.IsKeyPacket);
            Assert.Equal(5, packet.TimeStampInUnits);
        }

        [Fact]
        public void DoneClearsOnlyTheSize()
        {
            byte data = 9;
            // The data pointer targets a local byte; after Done the size must be 0 while data
            // still points at that same byte.
            var packet = new AVPacket { data = &data, size = 1 };
            AVPacket.Done(&packet);
            Assert.Equal(0, packet.size);
            Assert.True(packet.data == &data);
        }

        [Fact]
        public void FreeUnreferencesTheBufferAndIgnoresNull()
        {
            AVPacket.Free(null);
            var packet = av_packet_alloc();
            Assert.Equal(0, av_new_packet(packet, 16));
            // Taking a second reference raises the count to 2, so after Free the count of 1 shows
            // Free dropped only the packet's own reference.
            var second = av_buffer_ref(packet->buf);
            Assert.Equal(2, av_buffer_get_ref_count(second));
            AVPacket.Free(packet);
            Assert.Equal(1, av_buffer_get_ref_count(second));
            // Releases the second reference through a packet that holds it.
            var holder = new AVPacket { buf = second };
            ffmpeg.av_packet_unref(&holder);
        }

        [Fact]
        public void ChannelLayoutFilterTextIsUppercaseHexOfTheMask()
        {
            var layout = new AVChannelLayout { order = AVChannelOrder.AV_CHANNEL_ORDER_NATIVE, nb_channels = 2 };
            layout.u.mask = 3;
            Assert.Equal("0x3", layout.FilterText);
            // 0x3F prints as "0x3F": uppercase hex digits with no zero padding.
            layout.u.mask = 0x3F;
            Assert.Equal("0x3F", layout.FilterText);
            Assert.True(AVChannelLayout.None == null);
        }
    }
}
