using System.Linq;
using System.Threading;
using UnitedUI;
using Xunit;

namespace MellaRio.Tests
{
    public class ReceiveTests
    {
        [Fact]
        public void ChunksFromThePortReachTheirOwnersAndOnlyNonMonitorPacketsAreQueued()
        {
            DefineIc.RpkQue.Clear();
            // '#'-only noise, noise before '$', a split frame, a restarted frame, a bad code, monitor frames
            foreach (string chunk in new[] { "12#", "xx$015A#", "$10020A", "0B#", "$1100#", "$4", "$425A#",
                                              "$9958#", "$22010000#$23040000039803E8#" })
            {
                DefineIc.RecvDataQue.Enqueue(chunk);
            }
            CRecvThread recv = new CRecvThread();
            Thread worker = new Thread(recv.DoWork);
            worker.Start();
            while (DefineIc.RecvDataQue.Count > 0 && worker.IsAlive)
            {
                Thread.Sleep(5);
            }
            recv.Stop();
            worker.Join();

            Assert.Equal("5A", DefineIc.T_ChipID);
            // The EEPROM answer with count 00 leaves the register values as they were.
            Assert.Equal(new[] { "0A", "0B" }, DefineIc.RegControl.Vals);
            Assert.True(DefineIc.MonData.GetData(0).Touch);
            Assert.Equal(new[] { Packet.Kinds.Connect, Packet.Kinds.RegRead, Packet.Kinds.JigReadEeprom, Packet.Kinds.JigReadChipId },
                         DefineIc.RpkQue.Select(rp => rp.Kind).ToArray());
        }
    }
}
