/*
 * Sends debug, error and exception text through one shared MonitoringLog, whose Print locks and
 * appends. The lines go to a SYSTEM file per day under log\system beside the executable, and each
 * line is tagged with its level.
 */
using System;
using System.Windows.Forms;

namespace PelneMex
{
    class SystemLog
    {
        static MonitoringLog m_log = new MonitoringLog()
        {
            Path = Application.StartupPath + "\\log\\system\\",
            PrefixFileName = "SYSTEM",
        };

        public static void DBGOUT(string text)
        {
            m_log.Print(" [DBG] " + text);
        }

        public static void ERROUT(string text)
        {
            m_log.Print(" [ERR] " + text);
        }

        public static void ExceptionLog(Exception ex)
        {
            m_log.Print(" [EXCEPTION] " + ex.ToString());
        }
    }
}
