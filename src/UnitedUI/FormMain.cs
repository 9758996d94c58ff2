/*
 * Main window of the jig monitor. Opening a serial port starts two background threads: ReadPort
 * copies raw text from the port into DefineIc.RecvDataQue, and a CRecvThread worker takes it from
 * there. Packets that reach DefineIc.RpkQue are handled by timer_Tick on the UI thread every 100
 * ms. It updates the relay boxes, jig info, register text and any open dialog, then redraws the
 * chip ID and channel table. Buttons and dialogs send requests through SendPacket, which writes a
 * frame only while the port is open.
 */
using Class.Data;
using PelneMex;
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace UnitedUI
{
    partial class FormMain : Form
    {
        /// <summary>
        /// Null whenever no port is open; btnOpen_Click and SendPacket both use it to tell the open
        /// state.
        /// </summary>
        SerialPort m_port;
        /// <summary>
        /// Volatile so ReadPort's loop sees ClosePort clearing it from the UI thread.
        /// </summary>
        volatile bool m_bReading;
        Thread m_readThread;
        CRecvThread m_recvThread;
        Thread m_recvWorker;

        public FormMain()
        {
            InitializeComponent();
            // Dialogs reach SendPacket through this reference.
            DefineIc.T_frmMain = this;
            cbPort.Items.AddRange(SerialPort.GetPortNames());
            for (int iIdx = 0; iIdx < DefineIc.MAX_CH_CNT; iIdx++)
            {
                // One row per channel: the row at CH_DM1_IDX is named CH_DM, and the others are
                // numbered from 1, e.g. index 0 is CH_1.
                string strName = iIdx == DefineIc.CH_DM1_IDX ? "CH_DM" : "CH_" + (iIdx + 1);
                // Four empty subitems make indexes 1 to 4 exist, so timer_Tick can set the Touch,
                // Percent, Sense and Reference columns.
                lvChannel.Items.Add(strName).SubItems.AddRange(new[] { "", "", "", "" });
            }
        }

        void btnOpen_Click(object sender, EventArgs e)
        {
            // The same button closes an open port, since its text switches to Close after opening.
            if (m_port != null)
            {
                ClosePort();
                return;
            }
            try
            {
                m_port = new SerialPort(cbPort.Text, 115200, Parity.None, 8, StopBits.One);
                m_port.Open();
            }
            catch (Exception ex)
            {
                // Cleared so the next click tries to open again instead of closing a port that
                // failed.
                m_port = null;
                SystemLog.ExceptionLog(ex);
                MessageBox.Show(ex.Message, "Open " + cbPort.Text);
                return;
            }
            // The flag is set before the thread starts, or ReadPort's loop would exit at once.
            m_bReading = true;
            m_readThread = new Thread(ReadPort) { IsBackground = true };
            m_readThread.Start();
            m_recvThread = new CRecvThread();
            m_recvWorker = new Thread(m_recvThread.DoWork) { IsBackground = true };
            m_recvWorker.Start();
            btnOpen.Text = "Close";
            // These first queries are sent only after both threads run, so their answers are read
            // and set the relay boxes and jig info.
            SendPacket(Packet.Kinds.HwReadRelayStatus);
            SendPacket(Packet.Kinds.JigReadFwInfo);
            SendPacket(Packet.Kinds.JigReadLibInfo);
            SendPacket(Packet.Kinds.JigReadChipId);
        }

        /// <summary>
        /// Mono never raises DataReceived, so the port is polled into RecvDataQue.
        /// </summary>
        void ReadPort()
        {
            // Any exception, such as one raised when the port closes, is logged and ends the
            // thread.
            try
            {
                while (m_bReading)
                {
                    if (m_port.BytesToRead > 0)
                    {
                        // The queue is locked while enqueueing because the receive worker takes
                        // from it on another thread.
                        lock (DefineIc.RecvDataQue)
                        {
                            DefineIc.RecvDataQue.Enqueue(m_port.ReadExisting());
                        }
                    }
                    else
                    {
                        // With no bytes waiting, the loop sleeps briefly instead of spinning.
                        Thread.Sleep(5);
                    }
                }
            }
            catch (Exception ex)
            {
                SystemLog.ExceptionLog(ex);
            }
        }

        void ClosePort()
        {
            if (m_port == null)
            {
                return;
            }
            // Stop order: end ReadPort and wait for it so nothing reads a closed port, then stop
            // and join the receive worker, and only then close the port.
            m_bReading = false;
            m_readThread.Join();
            m_recvThread.Stop();
            m_recvWorker.Join();
            m_port.Close();
            m_port = null;
            btnOpen.Text = "Open";
        }

        public void SendPacket(Packet.Kinds kind, string data = "")
        {
            string strPacket = Packet.Build(kind, data);
            // With no port open, the frame is logged as an error and dropped.
            if (m_port == null)
            {
                SystemLog.ERROUT("[SEND][PORT CLOSED][" + strPacket + "]");
                return;
            }
            SystemLog.DBGOUT("[SEND][" + strPacket + "]");
            m_port.Write(strPacket);
        }

        void btnConnect_Click(object sender, EventArgs e) => SendPacket(Packet.Kinds.Connect);

        void btnDisconnect_Click(object sender, EventArgs e) => SendPacket(Packet.Kinds.Disconnect);

        /// <summary>
        /// Every relay box is read on any click, so the written byte carries all four states, not
        /// just the one clicked.
        /// </summary>
        void chkRelay_Click(object sender, EventArgs e)
        {
            CRelay relay = Define.GV.Relay;
            relay.HW12V = chk12V.Checked;
            relay.HW5V = chk5V.Checked;
            relay.HWI2C = chkI2C.Checked;
            relay.HWReset = chkReset.Checked;
            SendPacket(Packet.Kinds.HwWriteRelay, relay.GetHWStr());
        }

        void btnRegRead_Click(object sender, EventArgs e) => SendRegRead(Packet.Kinds.RegRead);

        void btnEeprom_Click(object sender, EventArgs e) => SendRegRead(Packet.Kinds.JigReadEeprom);

        void SendRegRead(Packet.Kinds kind)
        {
            // Address then count, two hex digits each; for example, address 0x10 and count 4 give
            // "1004" and the frame "$101004#".
            SendPacket(kind, ((int)nudRegAddr.Value).ToString("X2") + ((int)nudRegCount.Value).ToString("X2"));
        }

        void btnMonStart_Click(object sender, EventArgs e)
        {
            DefineIc.MonData.Clear();
            SendPacket(Packet.Kinds.RegMonStart);
        }

        void btnMonStop_Click(object sender, EventArgs e) => SendPacket(Packet.Kinds.RegMonStop);

        void chkLog_CheckedChanged(object sender, EventArgs e) => Define.GV.gMonLogEnabled = chkLog.Checked;

        void btnI2cSpeed_Click(object sender, EventArgs e)
        {
            // The dialog is stored in DefineIc before ShowDialog, which blocks until it is closed.
            DefineIc.T_FrmChangeI2cSpeed = new FormChangeI2cSpeed();
            DefineIc.T_FrmChangeI2cSpeed.ShowDialog(this);
        }

        void btnMonInterval_Click(object sender, EventArgs e)
        {
            DefineIc.T_FrmChangeMonInterval = new FormChangeMonInterval();
            DefineIc.T_FrmChangeMonInterval.ShowDialog(this);
        }

        void FormMain_FormClosed(object sender, FormClosedEventArgs e) => ClosePort();

        /// <summary>
        /// Hands each queued packet to the class that owns its data, then refreshes the window.
        /// </summary>
        internal void timer_Tick(object sender, EventArgs e)
        {
            CJigInfo ji = Define.GV.JigInfo;
            // Drains every packet queued since the last tick; only the dequeue is done under the
            // lock.
            while (DefineIc.RpkQue.Count > 0)
            {
                Packet rp;
                lock (DefineIc.RpkQue)
                {
                    rp = DefineIc.RpkQue.Dequeue();
                }
                switch (rp.Kind)
                {
                    case Packet.Kinds.HwReadRelayStatus:
                        // The relay byte from the jig overwrites the checkboxes, so the UI shows
                        // the jig's state rather than the last click.
                        Define.GV.Relay.Set(rp.Data);
                        chk12V.Checked = Define.GV.Relay.HW12V;
                        chk5V.Checked = Define.GV.Relay.HW5V;
                        chkI2C.Checked = Define.GV.Relay.HWI2C;
                        chkReset.Checked = Define.GV.Relay.HWReset;
                        break;
                    case Packet.Kinds.JigReadFwInfo:
                        ji.SetFWInfo(rp.Data);
                        break;
                    case Packet.Kinds.JigReadLibInfo:
                        ji.SetFWLibInfo(rp.Data);
                        break;
                    case Packet.Kinds.JigReadChipId:
                        ji.SetJigChipID(rp.Data);
                        break;
                    case Packet.Kinds.JigReadI2cSpeed:
                        ji.SetJigI2cSpeed(rp.Data);
                        // Invoked only while a speed dialog is open, since its close handler nulls
                        // the delegate.
                        Define.GV.delDisplaySpeed?.Invoke((ushort)ji.JigI2CSpd);
                        break;
                    case Packet.Kinds.JigReadMonSpeed:
                        ji.SetMonDataUpSpeed(rp.Data);
                        Define.GV.delDisplayMonInterval?.Invoke((ushort)ji.MonDataUpSpeed);
                        break;
                    case Packet.Kinds.RegRead:
                    case Packet.Kinds.JigReadEeprom:
                        // Both replies show RegControl's stored values joined by spaces, e.g. "0A
                        // 0B".
                        txtRegVals.Text = string.Join(" ", DefineIc.RegControl.Vals);
                        break;
                }
            }
            lblChipID.Text = "Chip ID: " + DefineIc.T_ChipID;
            // {5:X2} prints the chip ID byte as two hex digits, e.g. 0x5A as "5A".
            lblJigInfo.Text = string.Format("FW {0} {1} {2}   LIB {3} {4}   Jig Chip ID {5:X2}",
                ji.Version, ji.MakeDate, ji.TargetIC, ji.LibVersion, ji.LibMakeDate, ji.ChipID);
            // Redrawing is suspended while every channel row is rewritten each tick.
            lvChannel.BeginUpdate();
            for (int iIdx = 0; iIdx < DefineIc.MAX_CH_CNT; iIdx++)
            {
                ChannelData cd = DefineIc.MonData.GetData(iIdx);
                ListViewItem.ListViewSubItemCollection items = lvChannel.Items[iIdx].SubItems;
                items[1].Text = cd.Touch ? "TOUCH" : "";
                items[2].Text = cd.Percent;
                // Sense and reference are shown with no decimals.
                items[3].Text = cd.dSense.ToString("F0");
                items[4].Text = cd.dReference.ToString("F0");
            }
            lvChannel.EndUpdate();
        }
    }
}
