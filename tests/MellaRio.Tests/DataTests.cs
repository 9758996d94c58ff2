/*
 * Checks that CRelay decodes a relay status byte and keeps its flags when given text that is not
 * hex. Also checks that CJigInfo splits the firmware and library strings, reads the hex I2C speed,
 * and ignores a chip ID too wide for a byte.
 */
using Class.Data;
using Xunit;

namespace MellaRio.Tests
{
    public class DataTests
    {
        [Fact]
        public void RelayByteDecodesAndABadOneKeepsTheFlags()
        {
            CRelay relay = new CRelay();
            relay.Set("8B");
            Assert.True(relay.HW12V && relay.HW5V && !relay.HWI2C && relay.HWReset && relay.NewJig);
            // 0x8B sets bits 0, 1 and 3 and the 0x80 bit shown by NewJig, which GetHWStr leaves
            // out.
            Assert.Equal("0B", relay.GetHWStr());
            relay.Set("XY");
            Assert.Equal("0B", relay.GetHWStr());
        }

        [Fact]
        public void JigInfoDecodesAndABadChipIdKeepsTheOld()
        {
            CJigInfo ji = new CJigInfo();
            ji.SetFWInfo("1.0.320261015TC-20CH");
            ji.SetFWLibInfo("2.1.020260915");
            // "0190" is 400 kHz.
            ji.SetJigI2cSpeed("0190");
            ji.SetJigChipID("5A");
            ji.SetJigChipID("1FF");
            Assert.Equal(new object[] { "1.0.3", "20261015", "TC-20CH", "2.1.0", "20260915", 400, (byte)0x5A },
                         new object[] { ji.Version, ji.MakeDate, ji.TargetIC, ji.LibVersion, ji.LibMakeDate, ji.JigI2CSpd, ji.ChipID });
        }
    }
}
