/*
 * Dialog that shows and sets the jig's I2C speed. On load it puts DisplaySpeed in
 * Define.GV.delDisplaySpeed and asks the jig for the current speed. FormMain's timer calls that
 * delegate when the answer is dequeued. Closing the dialog clears the delegate, so later answers
 * update nothing.
 */
using PelneMex;
using System.Windows.Forms;

namespace UnitedUI
{
    class FormChangeI2cSpeed : Form
    {
        internal Label lblSpeed = new Label() { Text = "Current: -", Left = 12, Top = 12, Width = 200 };
        NumericUpDown nudSpeed = new NumericUpDown() { Left = 12, Top = 44, Maximum = 0x7FFF, Value = 400 };
        Button btnSend = new Button() { Text = "Send", Left = 140, Top = 43 };

        public FormChangeI2cSpeed()
        {
            Text = "I2C Speed (kHz)";
            ClientSize = new System.Drawing.Size(230, 80);
            Controls.AddRange(new Control[] { lblSpeed, nudSpeed, btnSend });
            // The speed is sent as four upper-case hex digits; for example, 400 becomes "0190" and
            // the frame "$440190#".
            btnSend.Click += (s, e) =>
                DefineIc.T_frmMain.SendPacket(Packet.Kinds.JigWriteI2cSpeed, ((int)nudSpeed.Value).ToString("X4"));
            Load += (s, e) =>
            {
                Define.GV.delDisplaySpeed = DisplaySpeed;
                DefineIc.T_frmMain.SendPacket(Packet.Kinds.JigReadI2cSpeed);
            };
            FormClosed += (s, e) => Define.GV.delDisplaySpeed = null;
        }

        void DisplaySpeed(ushort speed)
        {
            lblSpeed.Text = "Current: " + speed + " kHz";
        }
    }
}
