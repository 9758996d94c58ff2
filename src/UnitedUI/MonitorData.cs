/*
 * Keeps one ChannelData and one details log per channel, plus a touch log across the channels, and
 * updates them from monitoring packets handed over by CRecvThread. SetPercent routes a percent
 * packet to its channel by the channel string. SetTouch decodes a six-digit hex touch mask into
 * per-channel flags. Both write a log line only while Define.GV.gMonLogEnabled is set. The Clear
 * methods reset every channel's data and leave the logs untouched.
 */
using PelneMex;
using System;
using System.Collections.Generic;

namespace UnitedUI
{
    class MonitorData
    {
        /// <summary>
        /// Maps a packet's six-character channel field to a channel index. Only these 21 strings
        /// are accepted, and the DM channel has its own key.
        /// </summary>
        static Dictionary<string, int> C_DIC_CHANNEL_IDX = new Dictionary<string, int>()
        {
            {"020000", DefineIc.CH_DM1_IDX},
            {"040000", 0},
            {"080000", 1},
            {"100000", 2},
            {"200000", 3},
            {"400000", 4},
            {"800000", 5},
            {"000100", 6},
            {"000400", 7},
            {"000800", 8},
            {"001000", 9},
            {"002000", 10},
            {"004000", 11},
            {"008000", 12},
            {"000001", 13},
            {"000002", 14},
            {"000004", 15},
            {"000008", 16},
            {"000010", 17},
            {"000020", 18},
            {"000040", 19},
        };

        /// <summary>
        /// The constructor fills it with exactly MAX_CH_CNT entries, so indexes 0 to 20 are valid
        /// after construction.
        /// </summary>
        List<ChannelData> m_listChData = new List<ChannelData>();


        // 모니터링 로그
        MonitoringLog[] m_detailsLog = new MonitoringLog[DefineIc.MAX_CH_CNT];
        MonitoringLog m_touchLog = new MonitoringLog();

        public MonitorData()
        {
            m_touchLog.Path = System.Windows.Forms.Application.StartupPath + "\\log\\touch\\";
            m_touchLog.PrefixFileName = "TOUCH_OUTPUT";
            for (int iIdx = 0; iIdx < DefineIc.MAX_CH_CNT; iIdx++)
            {
                m_listChData.Add(new ChannelData());
                m_detailsLog[iIdx] = new MonitoringLog();

                m_detailsLog[iIdx].HeaderText += " PERCENT(%) SEN_CNT REF_CNT";
                m_detailsLog[iIdx].Path = System.Windows.Forms.Application.StartupPath + "\\log\\details\\";

                if(iIdx == DefineIc.CH_DM1_IDX)
                {
                    m_detailsLog[iIdx].PrefixFileName = "DETAILS_CH_DM";
                }
                else 
                {
                    // The DM channel gets no column here, so the touch header lists CH_1 to CH_20
                    // in index order.
                    m_touchLog.HeaderText += string.Format(" CH_{0}", iIdx + 1);
                    m_detailsLog[iIdx].PrefixFileName = string.Format("DETAILS_CH_{0}", iIdx + 1);   
                }
            }
        }

        // 초기화
        public void Clear()
        {
            for (int iIdx = 0; iIdx < DefineIc.MAX_CH_CNT; iIdx++)
            {
                m_listChData[iIdx].Clear();
            }
        }

        public void ClearTouch()
        {
            for (int iIdx = 0; iIdx < DefineIc.MAX_CH_CNT; iIdx++)
            {
                m_listChData[iIdx].ClearTouch();
            }
        }
        public void ClearPercent()
        {
            for (int iIdx = 0; iIdx < DefineIc.MAX_CH_CNT; iIdx++)
            {
                m_listChData[iIdx].ClearPercent();
            }
        }

        public void SetPercent(Packet rp)
        {
            // A packet whose channel string is not in the table is ignored without logging.
            if (!C_DIC_CHANNEL_IDX.ContainsKey(rp.Channel)) { return; }
            int iIdx = C_DIC_CHANNEL_IDX[rp.Channel];
            m_listChData[iIdx].SetPercent(rp.SenCnt, rp.RefCnt);
            // Logs the last completed average rather than the sample just added, e.g. " 10.00 900
            // 1000".
            string strLog = string.Format(" {0} {1:F0} {2:F0}",
                                        m_listChData[iIdx].Percent,
                                        m_listChData[iIdx].dSense,
                                        m_listChData[iIdx].dReference);
            if (Define.GV.gMonLogEnabled)
            {
                m_detailsLog[iIdx].Print(strLog);
            }
        }

        // Index로써 해당 채널의 데이터 반환
        public ChannelData GetData(int channel)
        {
            // There is no range check: channel must be from 0 to MAX_CH_CNT - 1, or the list
            // indexer throws.
            return m_listChData[channel];
        }

        public void SetTouch(string touchStr)
        {
            try
            {
                // Each of the three hex byte pairs in touchStr covers a block of channels. Pair 0
                // sets channels 0 to 6 from elements 0 to 6 of the bit array, pair 1 sets channels
                // 7 to 14, and pair 2 sets channels 15 to 19. The DM channel at index 20 is never
                // set here.
                for (int stIdx = 0; stIdx < 3; stIdx++)
                {
                    bool[] bBits = new bool[8];
                    // A string shorter than six characters, or non-hex text, throws. The exception
                    // is logged below, and any pairs already applied keep their new flags.
                    Function.IntToBinArr(Convert.ToInt16(touchStr.Substring(stIdx * 2, 2), 16), bBits);

                    if (stIdx == 0)
                    {
                        for (int eIdx = 0; eIdx < 7; eIdx++)
                        {
                            m_listChData[0 + eIdx].Touch= bBits[eIdx];
                        }
                    }
                    else if(stIdx == 1)
                    {
                        for (int eIdx = 0; eIdx < 8; eIdx++)
                        {
                            m_listChData[7 + eIdx].Touch = bBits[eIdx];
                        }
                    }
                    else if (stIdx == 2)
                    {
                        for (int eIdx = 0; eIdx < 5; eIdx++)
                        {
                            m_listChData[15 + eIdx].Touch = bBits[eIdx];
                        }
                    }
                }
                if (Define.GV.gMonLogEnabled)
                {
                    string touchData = "";
                    // Writes the 20 non-DM channels in the same order as the touch header columns.
                    for (int eIdx = 0; eIdx < DefineIc.MAX_CH_CNT - 1; eIdx++)
                    {
                        touchData += (m_listChData[eIdx].Touch ? " 1" : " 0");
                    }
                    m_touchLog.Print(touchData);
                }
            }
            catch (Exception ex)
            {
                SystemLog.ExceptionLog(ex);
            }
        }
    }
}
