/*
 * Parses and builds the jig's text frames. The constructor checks the delimiters and a known
 * two-character code, then looks up the kind and the least data length for it. It sets IsPacket
 * from that length and, for register and EEPROM answers, from the count in the data. The accessors
 * then cut Data at fixed places for each kind. Build does the reverse lookup from kind to code for
 * outgoing frames.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnitedUI
{
    /// <summary>
    /// One jig frame: '$' + two-digit code + data + '#', numbers in upper-case hex.
    /// </summary>
    class Packet
    {
        public enum Kinds
        {
            None,
            Connect,
            Disconnect,
            RegRead,
            JigReadEeprom,
            RegMonStart,
            RegMonStop,
            RegMonTouch,
            RegMonPercent,
            HwReadRelayStatus,
            HwWriteRelay,
            JigReadFwInfo,
            JigReadLibInfo,
            JigReadChipId,
            JigReadI2cSpeed,
            JigWriteI2cSpeed,
            JigReadMonSpeed,
            JigWriteMonSpeed,
        };

        /// <summary>
        /// Maps the code of a frame to its kind and the least data length that kind needs.
        /// </summary>
        static Dictionary<string, (Kinds Kind, int Len)> C_DIC_KIND = new Dictionary<string, (Kinds, int)>()
        {
            {"01", (Kinds.Connect, 2)},
            {"02", (Kinds.Disconnect, 2)},
            {"10", (Kinds.RegRead, 2)},
            {"11", (Kinds.JigReadEeprom, 2)},
            {"20", (Kinds.RegMonStart, 0)},
            {"21", (Kinds.RegMonStop, 0)},
            {"22", (Kinds.RegMonTouch, 6)},
            {"23", (Kinds.RegMonPercent, 14)},
            {"30", (Kinds.HwReadRelayStatus, 2)},
            {"31", (Kinds.HwWriteRelay, 2)},
            {"40", (Kinds.JigReadFwInfo, 13)},
            {"41", (Kinds.JigReadLibInfo, 13)},
            {"42", (Kinds.JigReadChipId, 2)},
            {"43", (Kinds.JigReadI2cSpeed, 4)},
            {"44", (Kinds.JigWriteI2cSpeed, 4)},
            {"45", (Kinds.JigReadMonSpeed, 4)},
            {"46", (Kinds.JigWriteMonSpeed, 4)},
        };

        /// <summary>
        /// A rejected frame leaves Kind as None, Data empty and IsPacket false.
        /// </summary>
        public Kinds Kind { get; } = Kinds.None;
        public bool IsPacket { get; }
        public string Data { get; } = "";

        public string ChipID => Data.Substring(0, 2);
        public int RCount => Convert.ToInt32(Data.Substring(0, 2), 16);
        public string RegData => Data.Substring(2);
        public string Touch => Data;
        /// <summary>
        /// Percent frames cut Data into a 6-digit channel mask, 4-digit sense and 4-digit
        /// reference, matching the 14-character minimum for code 23. For example, "040000039803E8"
        /// gives "040000", "0398" and "03E8".
        /// </summary>
        public string Channel => Data.Substring(0, 6);
        public string SenCnt => Data.Substring(6, 4);
        public string RefCnt => Data.Substring(10, 4);

        public Packet(string frame)
        {
            // Four characters is the shortest frame: '$', two code digits and '#', with no data.
            if (frame.Length < 4 || frame[0] != '$' || frame[frame.Length - 1] != '#'
                || !C_DIC_KIND.ContainsKey(frame.Substring(1, 2)))
            {
                return;
            }
            (Kinds kind, int len) = C_DIC_KIND[frame.Substring(1, 2)];
            Kind = kind;
            // Data is everything between the code and '#'.
            Data = frame.Substring(3, frame.Length - 4);
            // For example, "$015#" has Data "5", one character against the 2 Connect needs, so it
            // is not a packet.
            IsPacket = Data.Length >= len;
            // A register or EEPROM answer also needs its count of two-digit values.
            if (IsPacket && (kind == Kinds.RegRead || kind == Kinds.JigReadEeprom))
            {
                // For example, "$10020A0B#" has count 02, so it needs 2 + 2*2 = 6 characters, and
                // "020A0B" has exactly that.
                IsPacket = int.TryParse(Data.Substring(0, 2), NumberStyles.HexNumber, null, out int iCnt)
                           && Data.Length >= 2 + iCnt * 2;
            }
        }

        // The frame that the program sends
        public static string Build(Kinds kind, string data = "")
        {
            // Kind is found by searching the table, and First throws if the kind has no code, as
            // with None.
            return "$" + C_DIC_KIND.First(p => p.Value.Kind == kind).Key + data + "#";
        }
    }
}
