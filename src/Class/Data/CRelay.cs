/*
 * Mirrors the jig's relay and power lines as booleans. Set(string) decodes them from a hex status
 * byte, and GetHWStr encodes the four line flags back into two hex digits. Bits 0x01, 0x02, 0x04
 * and 0x08 carry 12V, 5V, I2C and reset, and bit 0x80 marks a new jig.
 */
using PelneMex;
using System;
namespace Class.Data
{
    class CRelay
    {
        const int ALL_RELAY_OFF = 0;
        const int C_12V_VAL = 1;
        const int C_5V_VAL = 2;
        const int C_I2C_VAL = 4;
        const int C_RST_VAL = 8;
        const int C_IS_NEW_JIG = 0x80;

        bool m_b12V;
        bool m_b5V;
        bool m_bI2C;
        bool m_bReset;
        bool m_bRelay;
        bool m_bNewJig;  //설정 패킷에서 Chanber ID를 수정하므로 Byte 상위비트를 사용하여 Old Jig, New Jig 구분

        // 12V 상태
        public bool HW12V
        {
            get => m_b12V;
            set => m_b12V = value;
        }
        // 5V 상태
        public bool HW5V
        {
            get => m_b5V;
            set => m_b5V = value;
        }
        // I2C 상태
        public bool HWI2C
        {
            get => m_bI2C;
            set => m_bI2C = value;
        }
        // RESET 상태
        public bool HWReset
        {
            get => m_bReset;
            set => m_bReset = value;
        }

        /// <summary>
        /// Neither Set(string) nor GetHWStr uses this flag; only its setter, Clear and Set(CRelay)
        /// change it.
        /// </summary>
        public bool IsRelay
        {
            get => m_bRelay;
            set => m_bRelay = value;
        }
        public bool NewJig
        {
            get => m_bNewJig;
            set => m_bNewJig = value;
        }



        public CRelay()
        {
            Clear();
        }

        public CRelay(CRelay hwinfo)
        {
            Set(hwinfo);
        }

        public void Clear()
        {
            m_b12V = false;
            m_b5V = false;
            m_bI2C = false;
            m_bReset = false;

            m_bRelay = false;
            m_bNewJig = false;
        }



        public void Set(CRelay hwinfo)
        {
            m_b12V = hwinfo.m_b12V;
            m_b5V = hwinfo.m_b5V;
            m_bI2C = hwinfo.m_bI2C;
            m_bReset = hwinfo.m_bReset;
            m_bRelay = hwinfo.m_bRelay;
            m_bNewJig = hwinfo.m_bNewJig;
        }

        /// <summary>
        /// For example, "8B" is 0x8B, so 12V, 5V, reset and NewJig become true and I2C false, while
        /// IsRelay is left as it was. Non-hex text or a value outside Int16 is logged and leaves
        /// all flags unchanged.
        /// </summary>
        public void Set(string data)
        {
            try
            {
                int iVal = Convert.ToInt16(data, 16);

                m_b12V = ((iVal & C_12V_VAL) == C_12V_VAL);
                m_b5V = ((iVal & C_5V_VAL) == C_5V_VAL);
                m_bI2C = ((iVal & C_I2C_VAL) == C_I2C_VAL);
                m_bReset = ((iVal & C_RST_VAL) == C_RST_VAL);
                m_bNewJig = ((iVal & C_IS_NEW_JIG) == C_IS_NEW_JIG);
            }
            catch(Exception ex)
            {
                SystemLog.ExceptionLog(ex);
            }
        }

        /// <summary>
        /// The NewJig bit is not written back, so after Set("8B") this returns "0B"; with all flags
        /// off it returns "00".
        /// </summary>
        public string GetHWStr()
        {
            int iVal = ALL_RELAY_OFF;
            iVal |= (m_b12V ? C_12V_VAL : ALL_RELAY_OFF);
            iVal |= (m_b5V ? C_5V_VAL : ALL_RELAY_OFF);
            iVal |= (m_bI2C ? C_I2C_VAL : ALL_RELAY_OFF);
            iVal |= (m_bReset ? C_RST_VAL : ALL_RELAY_OFF);

            return iVal.ToString("X2");
        }
    }
}
