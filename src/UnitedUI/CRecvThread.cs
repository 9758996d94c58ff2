/*
 * A worker loop drains raw text chunks from DefineIc.RecvDataQue, joins them into a buffer and
 * splits the buffer into '$'…'#' packets. Each packet is parsed into a Packet. Connect,
 * disconnect, register-read, EEPROM-read and monitoring packets update the shared DefineIc state.
 * Every valid packet except the two monitoring kinds is also queued on DefineIc.RpkQue for other
 * code to consume. DoWork runs until Stop sets the flag, which is only checked between chunks, so
 * a chunk already dequeued is fully processed first.
 */
using PelneMex;
using System;
using System.Threading;

namespace UnitedUI
{
    class CRecvThread
    {
        volatile bool m_bStop = false;
        /// <summary>
        /// Carries incomplete text over between chunks, so a packet split across two reads is
        /// joined before it is parsed.
        /// </summary>
        volatile string m_sRData = "";
        public void Stop()
        {
            m_bStop = true;
        }

        public void DoWork()
        {

            while (!m_bStop)
            {
                if (DefineIc.RecvDataQue.Count == 0)
                {
                    Thread.Sleep(1);
                    continue;
                }
                // Locked because the reader side enqueues on the same queue.
                lock (DefineIc.RecvDataQue)
                {
                    m_sRData += DefineIc.RecvDataQue.Dequeue();
                }
                while (m_sRData.Length > 0)
                {
                    int iStIdx = m_sRData.IndexOf('$');
                    // Anything before the first '$' is discarded. When there is no '$' at all, the
                    // text is kept until a '#' arrives, then dropped through that '#'.
                    if (iStIdx > 0)
                    {
                        m_sRData = m_sRData.Substring(iStIdx);
                        iStIdx = 0;
                    }
                    int iEdIdx = m_sRData.IndexOf('#');
                    if (iEdIdx == -1)
                    {
                        break;
                    }
                    if (iStIdx == -1)
                    {
                        m_sRData = m_sRData.Substring(iEdIdx + 1);
                        continue;
                    }
                    // iStIdx is always 0 at this point, so the length iEdIdx + 1 takes the text up
                    // to and including the first '#'.
                    string strPacket = m_sRData.Substring(iStIdx, iEdIdx + 1);
                    int iSof = strPacket.LastIndexOf('$');

                    // When a packet's end was lost and a new one began, e.g. "$AB$CD#", only
                    // "$CD#" from the last '$' is parsed and "$AB" is dropped.
                    if (iSof != 0)
                    {
                        strPacket = strPacket.Substring(iSof);
                    }


                    Packet rp = new Packet(strPacket);
                    // Relay-status reads are kept out of the debug output.
                    if(rp.Kind != Packet.Kinds.HwReadRelayStatus)
                    {
                        SystemLog.DBGOUT("[RECV][" + strPacket + "]");
                    }

                    if (rp.IsPacket)
                    {
                        switch (rp.Kind)
                        {
                            case Packet.Kinds.Connect:      //CHIP ID 추출
                            case Packet.Kinds.Disconnect:
                                DefineIc.T_ChipID = rp.ChipID;
                                break;
                            case Packet.Kinds.RegRead:
                                DefineIc.RegControl.SetVals(rp.RCount, rp.RegData);
                                break;
                            case Packet.Kinds.JigReadEeprom:
                                {
                                    if(rp.RCount > 0)
                                    {
                                        DefineIc.RegControl.SetVals(rp.RCount, rp.RegData);
                                    }
                                }
                                break;
                            case Packet.Kinds.RegMonTouch:
                                DefineIc.MonData.SetTouch(rp.Touch);
                                break;
                            case Packet.Kinds.RegMonPercent:
                                DefineIc.MonData.SetPercent(rp);
                                break;
                        }

                        // Touch and percent monitoring packets end at MonitorData and are not
                        // queued.
                        if ( (rp.Kind != Packet.Kinds.RegMonTouch && rp.Kind != Packet.Kinds.RegMonPercent))
                        {
                            lock (DefineIc.RpkQue)
                            {
                                DefineIc.RpkQue.Enqueue(rp);
                            }
                        }
                    }
                    else
                    {
                        SystemLog.ERROUT("[RECV][ERROR PACKET][" + strPacket + "]");
                    }

                    // Removes the handled text through its '#', whether or not it parsed, so the
                    // loop moves on to the next packet.
                    m_sRData = m_sRData.Substring(iEdIdx + 1);
                }
            }
        }
    }
}
