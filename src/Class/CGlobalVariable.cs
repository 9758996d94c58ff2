using Class.Data;

namespace Class
{
    class CGlobalVariable
    {
        // Relay values
        public CRelay Relay = new CRelay();
        // Jig Info
        public CJigInfo JigInfo = new CJigInfo();
        // 샘플 모니터링 속도 변경 Delegate
        public delegate void DelDisplaySpeed(ushort speed);
        public DelDisplaySpeed delDisplaySpeed;
        // 모니터링 속도 변경 Delegate
        public delegate void DelDisplayMonInverval(ushort speed);
        public DelDisplayMonInverval delDisplayMonInterval;

        /// <summary>
        /// Only gates the file output of MonitorData; percent and touch state are still updated
        /// when this is false.
        /// </summary>
        public bool gMonLogEnabled = false;
    }
}
