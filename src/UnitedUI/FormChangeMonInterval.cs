/*
 * Dialog that shows and sets how often the jig sends monitor data, in milliseconds. On load it
 * puts DisplayInterval in Define.GV.delDisplayMonInterval and requests the current interval.
 * FormMain's timer calls the delegate when that reply is handled. Closing clears the delegate, so
 * replies after that change no label.
 */
using PelneMex;
using System.Windows.Forms;

namespace UnitedUI
{
    class FormChangeMonInterval : Form
    {
        internal Label lblInterval = new Label() { Text = "Current: -", Left = 12, Top = 12, Width = 200 };
        NumericUpDown nudInterval = new NumericUpDown() { Left = 12, Top = 44, Minimum = 1, Maximum = 0x7FFF, Value = 100 };
        Button btnSend = new Button() { Text = "Send", Left = 140, Top = 43 };

        public FormChangeMonInterval()
        {
            Text = "Monitor Interval (ms)";
            ClientSize = new System.Drawing.Size(230, 80);
            Controls.AddRange(new Control[] { lblInterval, nudInterval, btnSend });
            // Sent as four hex digits; for example, 100 ms goes out as "0064", giving "$460064#".
            btnSend.Click += (s, e) =>
                DefineIc.T_frmMain.SendPacket(Packet.Kinds.JigWriteMonSpeed, ((int)nudInterval.Value).ToString("X4"));
            Load += (s, e) =>
            {
                Define.GV.delDisplayMonInterval = DisplayInterval;
                DefineIc.T_frmMain.SendPacket(Packet.Kinds.JigReadMonSpeed);
            };
            FormClosed += (s, e) => Define.GV.delDisplayMonInterval = null;
        }

        void DisplayInterval(ushort interval)
        {
            lblInterval.Text = "Current: " + interval + " ms";
        }
    }
}
