/*
 * Holds the jig's firmware and library identification plus a few hex-encoded settings, filled
 * piecewise from response text by the Set* parsers and copyable through the copy constructor or
 * Set(CJigInfo). SetFWInfo and SetFWLibInfo cut fixed-width fields out of a string. SetJigChipID,
 * SetJigI2cSpeed and SetMonDataUpSpeed parse hex, and on bad input they log the exception and keep
 * the previous value. Clear restores the defaults that the parameterless constructor starts from.
 */
using PelneMex;
using System;

namespace Class.Data
{
    class CJigInfo 
    {
        /// <summary>
        /// Fixed layout of the firmware info text: 5 characters of version at offset 0, 8
        /// characters of make date at offset 5, and the target IC from offset 13 to the end.
        /// </summary>
        const int C_OFFSET_FW_VER = 0;
        const int C_OFFSET_FW_MKDATE = 5;
        const int C_OFFSET_FW_TARGETIC = 13;
        const int C_SZ_FW_VER = 5;
        const int C_SZ_FW_MKDATE = 8;

        const int C_OFFSET_FWLIB_VER = 0;
        const int C_OFFSET_FWLIB_MKDATE = 5;
        const int C_SZ_FWLIB_VER = 5;
        const int C_SZ_FWLIB_MKDATE = 8;

        public string Version { get { return m_sFWVer; } set { m_sFWVer = value; } }
        string m_sFWVer = "";

        public string MakeDate { get { return m_sMakeDate; } set { m_sMakeDate = value; } }
        string m_sMakeDate = "";

        public string TargetIC { get { return m_sFWTargetIC; } set { m_sFWTargetIC = value; } }
        string m_sFWTargetIC = "";

        public byte ChipID { get { return m_iChipID; } set { m_iChipID = value; } }
        byte m_iChipID;

        public int MonDataUpSpeed { get { return m_iMonDataUpSpeed; } set { m_iMonDataUpSpeed = value; } }
        int m_iMonDataUpSpeed;
        public bool IsNewJig { get { return m_bNewJig; } set { m_bNewJig = value; } }
        bool m_bNewJig;

        public string LibVersion { get { return m_sFWLibVer; } set { m_sFWLibVer = value; } }
        string m_sFWLibVer = "";

        public string LibMakeDate { get { return m_sFWLibMakeDate; } set { m_sFWLibMakeDate = value; } }
        string m_sFWLibMakeDate = "";

        public int JigI2CSpd { get { return m_iJigI2CSpd;  } set { m_iJigI2CSpd = value; } }
        int m_iJigI2CSpd;

        public CJigInfo()
        {
            Clear();
        }

        /// <summary>
        /// Copies every field from ji; a null ji throws a NullReferenceException inside Set.
        /// </summary>
        public CJigInfo(CJigInfo ji)
        {
            Set(ji);
        }

        public void Clear()
        {
            m_sFWVer = "";
            m_sMakeDate = "";
            m_sFWTargetIC = "";
            // Default chip ID after Clear, which SetJigChipID overwrites.
            m_iChipID = 0x58;
            m_iMonDataUpSpeed = 0;
            m_bNewJig = false;

            m_sFWLibVer = ""; 
            m_sFWLibMakeDate = "";

            m_iJigI2CSpd = 0;
        }
        public void Set(CJigInfo ji)
        {
            m_sFWVer = ji.m_sFWVer;
            m_sMakeDate = ji.m_sMakeDate;
            m_sFWTargetIC = ji.m_sFWTargetIC;
            m_iChipID = ji.m_iChipID;
            m_iMonDataUpSpeed = ji.m_iMonDataUpSpeed;
            m_bNewJig = ji.m_bNewJig;
            m_sFWLibVer = ji.m_sFWLibVer;
            m_sFWLibMakeDate = ji.m_sFWLibMakeDate;
            m_iJigI2CSpd = ji.m_iJigI2CSpd;
        }

        public void SetFWInfo(string data)
        {
            // data must hold at least 13 characters or Substring throws
            // ArgumentOutOfRangeException, and any field assigned before the throw keeps its new
            // value. For example, a 16-character string gives the version from characters 0–4, the
            // date from 5–12 and the target IC from 13–15.
            m_sFWVer = data.Substring(C_OFFSET_FW_VER, C_SZ_FW_VER);
            m_sMakeDate = data.Substring(C_OFFSET_FW_MKDATE, C_SZ_FW_MKDATE);
            m_sFWTargetIC = data.Substring(C_OFFSET_FW_TARGETIC);
        }

        public void SetFWLibInfo(string data)
        {
            // Also needs at least 13 characters; any text after the date is ignored.
            m_sFWLibVer = data.Substring(C_OFFSET_FWLIB_VER, C_SZ_FWLIB_VER);
            m_sFWLibMakeDate = data.Substring(C_OFFSET_FWLIB_MKDATE, C_SZ_FWLIB_MKDATE);
            
        }

        public void SetJigChipID(string data)
        {
            try
            {
                // Parses hex, so "58" gives 0x58. Values above "FF" overflow a byte, and that or
                // non-hex text is caught below, leaving the old chip ID.
                m_iChipID = Convert.ToByte(data, 16);
            }
            catch (Exception ex)
            {
                SystemLog.ExceptionLog(ex);
            }
            
        }

        public void SetJigI2cSpeed(string data)
        {
            try
            {
                // Parsed as a signed 16-bit hex value, so "FFFF" becomes -1 rather than 65535; a
                // failure leaves the old speed.
                m_iJigI2CSpd = Convert.ToInt16(data, 16);
            }
            catch (Exception ex)
            {
                SystemLog.ExceptionLog(ex);
            }

        }

        public void SetMonDataUpSpeed(string data)
        {
            try
            {
                // Same parsing as the I2C speed: "000A" gives 10, and values from "8000" up come
                // out negative.
                m_iMonDataUpSpeed = Convert.ToInt16(data, 16);
            }
            catch (Exception ex)
            {
                SystemLog.ExceptionLog(ex);
            }
        }
    }
}
