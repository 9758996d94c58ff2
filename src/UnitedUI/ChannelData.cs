/*
 * Averages raw sense and reference counts for one channel over DefineIc.T_AverageCnt samples and
 * derives a percent from each completed window; it also holds the channel's touch flag. The
 * averages and the percent keep the last completed window's values until the next window finishes
 * or ClearPercent resets them.
 */
using PelneMex;
using System;
namespace UnitedUI
{
    class ChannelData
    {
        int m_iDCnt;
        double m_dSumSen;
        double m_dSumRef;
        double m_dAvgSen;
        double m_dAvgRef;
        double m_dPercent;
        // Touch 여부
        bool m_bTouch;

        // 백분률
        public string Percent
        {
            get => m_dPercent.ToString("F2");
        }

        public double dPercent
        {
            get => m_dPercent;
        }

        public double dReference
        {
            get => m_dAvgRef;
        }

        public double dSense
        {
            get => m_dAvgSen;
        }

        public bool Touch
        {
            get => m_bTouch;
            set => m_bTouch = value;
        }


        public ChannelData()
        {
            Clear();
        }

        // 초기화
        public void Clear()
        {
            ClearPercent();
            ClearTouch();
        }

        public void ClearTouch()
        {
            m_bTouch = false;
        }

        public void ClearPercent()
        {
            m_iDCnt = 0;
            m_dSumSen = 0;
            m_dSumRef = 0;
            m_dAvgSen = 0;
            m_dAvgRef = 0;
            m_dPercent = 0;
        }

        public void SetPercent(string Sen, string Ref)
        {
            try
            {
                // Hex counts are parsed as signed 16-bit, so values from "8000" up are negative. A
                // parse failure is logged before m_iDCnt grows, so that sample is dropped.
                double dSen = Convert.ToInt16(Sen, 16);
                double dRef = Convert.ToInt16(Ref, 16);

                m_dSumSen += dSen;
                m_dSumRef += dRef;

                m_iDCnt++;
                if(m_iDCnt == DefineIc.T_AverageCnt)  //누적된 Count로 평균 계산
                {
                    Average();
                }
            }
            catch (Exception ex)
            {
                SystemLog.ExceptionLog(ex);
            }
        }
        private void Average()
        {
            m_dAvgSen = m_dSumSen / DefineIc.T_AverageCnt;
            m_dAvgRef = m_dSumRef / DefineIc.T_AverageCnt;
            if (m_dAvgRef != 0)
            {
                // Example with T_AverageCnt 4: sense sums to 3600 and reference to 4000, giving
                // averages of 900 and 1000 and a percent of 10.00.
                m_dPercent = ((m_dAvgRef - m_dAvgSen) / m_dAvgRef) * 100;
            }
            else
            {
                m_dPercent = 0;
            }

            // Starts the next window from zero.
            m_iDCnt = 0;
            m_dSumSen = 0;
            m_dSumRef = 0;
        }
    }
}
