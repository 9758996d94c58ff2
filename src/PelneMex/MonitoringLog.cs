using System;
using System.IO;

namespace PelneMex
{
    class MonitoringLog
    {
        public string Path = "";
        public string PrefixFileName = "";
        // The time column; callers append their own column names
        public string HeaderText = "TIME";

        /// <summary>
        /// Appends the time and text to Path + PrefixFileName + date; a new file starts with
        /// HeaderText.
        /// </summary>
        public void Print(string text)
        {
            lock (this)
            {
                Directory.CreateDirectory(Path);
                string strFile = Path + PrefixFileName + DateTime.Now.ToString("_yyyyMMdd") + ".txt";
                bool bNew = !File.Exists(strFile);
                using (StreamWriter sw = File.AppendText(strFile))
                {
                    if (bNew)
                    {
                        sw.WriteLine(HeaderText);
                    }
                    sw.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + text);
                }
            }
        }
    }
}
