/*
 * Checks Packet's validation. A register read is accepted only with as many values as its count,
 * while frames with missing values, no '#', an unknown code or too little data are rejected. Build
 * wraps the code and data in '$' and '#'.
 */
using UnitedUI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MellaRio.Tests
{
    public class PacketTests
    {
        [Fact]
        public void IsPacketNeedsFrameKnownCodeAndEnoughData()
        {
            Packet rp = new Packet("$10020A0B#");
            Assert.True(rp.IsPacket);
            Assert.Equal(Packet.Kinds.RegRead, rp.Kind);
            Assert.Equal(2, rp.RCount);
            Assert.Equal("0A0B", rp.RegData);
            // Count 02 but only one value.
            Assert.False(new Packet("$10020A#").IsPacket);
            Assert.False(new Packet("$1002").IsPacket);
            Assert.False(new Packet("$9958#").IsPacket);
            // Connect needs two data characters and gets one.
            Assert.False(new Packet("$015#").IsPacket);
            Assert.Equal("$310B#", Packet.Build(Packet.Kinds.HwWriteRelay, "0B"));
        }
    }
}
