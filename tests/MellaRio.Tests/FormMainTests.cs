/*
 * Puts ready-made packets in the queue that FormMain's timer drains. Then it checks that the relay
 * boxes, the jig info label and an open I2C speed dialog are updated, and that closing the dialog
 * clears its callback.
 */
using PelneMex;
using System;
using UnitedUI;
using Xunit;

namespace MellaRio.Tests
{
    public class FormMainTests
    {
        [Fact]
        public void TimerHandsPacketsToRelaysInfoAndTheOpenDialog()
        {
            using (FormMain frm = new FormMain())
            using (FormChangeI2cSpeed dlg = new FormChangeI2cSpeed())
            {
                // Show raises Load, which registers the dialog's display delegate for the timer to
                // call.
                dlg.Show();
                DefineIc.RpkQue.Clear();
                // "$3085#" carries relay byte 0x85, bits 0 and 2, so only 12V and I2C end up
                // checked. "$430190#" is 400 kHz.
                foreach (string frame in new[] { "$3085#", "$401.0.320261015TC-20CH#", "$412.1.020260915#", "$425A#", "$430190#" })
                {
                    DefineIc.RpkQue.Enqueue(new Packet(frame));
                }
                frm.timer_Tick(null, EventArgs.Empty);

                Assert.Equal(new[] { true, false, true, false },
                             new[] { frm.chk12V.Checked, frm.chk5V.Checked, frm.chkI2C.Checked, frm.chkReset.Checked });
                Assert.Equal("FW 1.0.3 20261015 TC-20CH   LIB 2.1.0 20260915   Jig Chip ID 5A", frm.lblJigInfo.Text);
                Assert.Equal("Current: 400 kHz", dlg.lblSpeed.Text);
                dlg.Close();
                Assert.Null(Define.GV.delDisplaySpeed);
            }
        }
    }
}
