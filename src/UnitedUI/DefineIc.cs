/*
 * Static state shared by the receive thread, the monitoring data and the forms. It holds the
 * channel counts, the averaging settings, the chip ID taken from connect packets, and the two
 * queues that carry raw text into CRecvThread and parsed packets out of it.
 */
using PelneMex;
using System.Collections.Generic;

namespace UnitedUI
{
    class DefineIc
    {
        /// <summary>
        /// 21 channels in all; index 20 is the DM channel, and the logs number the other 20 as CH_1
        /// to CH_20.
        /// </summary>
        public const int MAX_CH_CNT  = 21;
        public const int CH_DM1_IDX = 20;

        /// <summary>
        /// Number of samples ChannelData averages per window.
        /// </summary>
        public static int T_AverageCnt = 4;
        public static int T_SenseLoop = 0;
        public static string T_ChipID = "F4";
        public static double[] T_Threshold = new double[MAX_CH_CNT];
        public static volatile FormMain T_frmMain;
        public static MonitorData m_monitorData = new MonitorData();
        public static MonitorData MonData { get => m_monitorData; } 
        public static MDDisplay T_MDDisplay = MDDisplay.None;
        public static volatile bool T_PerDataFilter = true;
        public static volatile bool T_MonMfm = false;

        public static RegisterController m_regControl = new RegisterController();
        public static RegisterController RegControl { get => m_regControl; }
        /// <summary>
        /// Filled by the reader side and drained by CRecvThread; Queue&lt;T&gt; itself has no
        /// locking, so both sides lock it, as they do RpkQue.
        /// </summary>
        public static volatile Queue<string> m_recvDataQue = new Queue<string>();
        public static Queue<string> RecvDataQue { get => m_recvDataQue; }

        /// <summary>
        /// CRecvThread fills it, under a lock, with every valid packet except touch and percent
        /// monitoring packets.
        /// </summary>
        public static volatile Queue<Packet> m_rpkQue = new Queue<Packet>();
        public static Queue<Packet> RpkQue { get => m_rpkQue; }

        public static FormChangeMonInterval T_FrmChangeMonInterval;

        public static FormChangeI2cSpeed T_FrmChangeI2cSpeed;
        public static FormChangeI2cSpeed FrmChangeI2cSpeed { get; set; }
        public enum MDDisplay
        {
            None = -1,
            Touch = 0,
            ALL = 1,
        };

    }
}
