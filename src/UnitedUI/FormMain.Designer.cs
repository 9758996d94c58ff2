using System.Windows.Forms;

namespace UnitedUI
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        internal ComboBox cbPort;
        internal Button btnOpen;
        internal Button btnConnect;
        internal Button btnDisconnect;
        internal Label lblChipID;
        internal CheckBox chk12V;
        internal CheckBox chk5V;
        internal CheckBox chkI2C;
        internal CheckBox chkReset;
        internal Button btnI2cSpeed;
        internal Button btnMonInterval;
        internal Label lblJigInfo;
        internal Label lblReg;
        internal NumericUpDown nudRegAddr;
        internal NumericUpDown nudRegCount;
        internal Button btnRegRead;
        internal Button btnEeprom;
        internal TextBox txtRegVals;
        internal Button btnMonStart;
        internal Button btnMonStop;
        internal CheckBox chkLog;
        internal ListView lvChannel;
        internal Timer timer;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private T Add<T>(T control, string text, int x, int y, int width) where T : Control
        {
            control.Text = text;
            control.SetBounds(x, y, width, 24);
            Controls.Add(control);
            return control;
        }

        private void InitializeComponent()
        {
            cbPort = Add(new ComboBox(), "", 12, 12, 140);
            btnOpen = Add(new Button(), "Open", 160, 12, 75);
            btnConnect = Add(new Button(), "Connect", 260, 12, 75);
            btnDisconnect = Add(new Button(), "Disconnect", 340, 12, 85);
            lblChipID = Add(new Label(), "", 435, 16, 150);
            chk12V = Add(new CheckBox(), "12V", 12, 44, 60);
            chk5V = Add(new CheckBox(), "5V", 75, 44, 60);
            chkI2C = Add(new CheckBox(), "I2C", 138, 44, 60);
            chkReset = Add(new CheckBox(), "Reset", 201, 44, 65);
            btnI2cSpeed = Add(new Button(), "I2C Speed...", 300, 44, 120);
            btnMonInterval = Add(new Button(), "Monitor Interval...", 430, 44, 155);
            lblJigInfo = Add(new Label(), "", 12, 80, 575);
            lblReg = Add(new Label(), "Register (hex)", 12, 112, 100);
            nudRegAddr = Add(new NumericUpDown() { Hexadecimal = true, Maximum = 0xFF }, "", 115, 108, 50);
            nudRegCount = Add(new NumericUpDown() { Hexadecimal = true, Minimum = 1, Maximum = 0xFF }, "", 170, 108, 50);
            btnRegRead = Add(new Button(), "Read", 228, 108, 65);
            btnEeprom = Add(new Button(), "EEPROM", 298, 108, 70);
            txtRegVals = Add(new TextBox() { ReadOnly = true }, "", 375, 108, 212);
            btnMonStart = Add(new Button(), "Start", 12, 140, 75);
            btnMonStop = Add(new Button(), "Stop", 92, 140, 75);
            chkLog = Add(new CheckBox(), "Log", 180, 140, 60);
            lvChannel = Add(new ListView() { View = View.Details, FullRowSelect = true }, "", 12, 172, 575);
            lvChannel.Height = 360;
            lvChannel.Columns.Add("Channel", 90);
            lvChannel.Columns.Add("Touch", 80);
            lvChannel.Columns.Add("Percent(%)", 120);
            lvChannel.Columns.Add("Sense", 120);
            lvChannel.Columns.Add("Reference", 120);
            timer = new Timer(components) { Interval = 100, Enabled = true };

            btnOpen.Click += btnOpen_Click;
            btnConnect.Click += btnConnect_Click;
            btnDisconnect.Click += btnDisconnect_Click;
            chk12V.Click += chkRelay_Click;
            chk5V.Click += chkRelay_Click;
            chkI2C.Click += chkRelay_Click;
            chkReset.Click += chkRelay_Click;
            btnI2cSpeed.Click += btnI2cSpeed_Click;
            btnMonInterval.Click += btnMonInterval_Click;
            btnRegRead.Click += btnRegRead_Click;
            btnEeprom.Click += btnEeprom_Click;
            btnMonStart.Click += btnMonStart_Click;
            btnMonStop.Click += btnMonStop_Click;
            chkLog.CheckedChanged += chkLog_CheckedChanged;
            timer.Tick += timer_Tick;
            FormClosed += FormMain_FormClosed;

            ClientSize = new System.Drawing.Size(600, 545);
            Text = "Touch IC Jig Monitor";
        }
    }
}
