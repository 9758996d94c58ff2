/*
 * Tests MonitorData. The percent stays 0.00 until T_AverageCnt samples for a channel are in, then
 * shows the average drop of sense below reference. Log files under log appear only while
 * Define.GV.gMonLogEnabled is set. A second test checks that touch text shorter than three bytes
 * still sets the bits it has.
 */
using PelneMex;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UnitedUI;
using Xunit;

namespace MellaRio.Tests
{
    public class MonitorTests
    {
        static readonly string LogDir = Path.Combine(Application.StartupPath, "log");

        [Fact]
        public void PercentIsAveragedPerBlockAndLogsFillOnlyWhenEnabled()
        {
            // The log folder is removed first, so the later Exists check shows nothing was written
            // while logging was off.
            if (Directory.Exists(LogDir))
            {
                Directory.Delete(LogDir, true);
            }
            MonitorData md = new MonitorData();
            Define.GV.gMonLogEnabled = false;
            for (int iIdx = 1; iIdx <= DefineIc.T_AverageCnt; iIdx++)
            {
                // sense 920 against reference 1000
                md.SetPercent(new Packet("$23040000039803E8#"));
                // (1000 - 920) / 1000 gives 8.00 percent, shown only once the block of samples is
                // complete.
                Assert.Equal(iIdx < DefineIc.T_AverageCnt ? "0.00" : "8.00", md.GetData(0).Percent);
            }
            // Touch text "000100" sets the channel at index 7.
            md.SetTouch("000100");
            Assert.True(md.GetData(7).Touch);
            Assert.False(Directory.Exists(LogDir));

            Define.GV.gMonLogEnabled = true;
            // Mask 020000 is the CH_DM channel, whose details file is read below.
            md.SetPercent(new Packet("$23020000039803E8#"));
            md.SetTouch("010000");
            Define.GV.gMonLogEnabled = false;
            string[] details = File.ReadAllLines(Directory.GetFiles(Path.Combine(LogDir, "details"), "DETAILS_CH_DM_*")[0]);
            Assert.Equal("TIME PERCENT(%) SEN_CNT REF_CNT", details[0]);
            string[] touch = File.ReadAllLines(Directory.GetFiles(Path.Combine(LogDir, "touch"))[0]);
            // "010000" sets only the first channel, so the touch line ends with a 1 followed by
            // nineteen 0s.
            Assert.EndsWith(" 1" + string.Concat(Enumerable.Repeat(" 0", 19)), touch[1]);
        }

        [Fact]
        public void ShortTouchTextKeepsTheBytesAlreadyRead()
        {
            MonitorData md = new MonitorData();
            md.SetTouch("01");
            Assert.True(md.GetData(0).Touch);
            Assert.False(md.GetData(7).Touch);
        }
    }
}
