// Stand-in for the touch-sensor IC test jig (a device, not rebuilt here). It reads frames on
// standard input and answers on standard output from its own state, as DESIGN's protocol table
// says; while monitoring it streams samples in which one touched channel moves along.
using System;
using System.Linq;
using System.Threading;

class Jig
{
    // MonitorData's channel masks, in channel order CH_1..CH_20, CH_DM
    static readonly string[] Masks = ("040000 080000 100000 200000 400000 800000 000100 000400 000800 001000 "
        + "002000 004000 008000 000001 000002 000004 000008 000010 000020 000040 020000").Split(' ');
    static int relay = 0x80, chipId = 0x5A, i2cSpeed = 400, interval = 100;
    static readonly byte[] regs = new byte[256], eeprom = new byte[256];
    static volatile bool monitoring;
    static readonly object sendLock = new object();

    static void Send(string code, string data = "")
    {
        lock (sendLock)
        {
            Console.Out.Write("$" + code + data + "#");
            Console.Out.Flush();
        }
    }

    static string Read(byte[] mem, string data)
    {
        int addr = Convert.ToInt32(data.Substring(0, 2), 16), count = Convert.ToInt32(data.Substring(2, 2), 16);
        if (addr + count > mem.Length)
        {
            count = 0;
        }
        return count.ToString("X2") + string.Concat(mem.Skip(addr).Take(count).Select(b => b.ToString("X2")));
    }

    static void Answer(string code, string data)
    {
        switch (code)
        {
            case "01": case "02": case "42": Send(code, chipId.ToString("X2")); break;
            case "10": Send(code, Read(regs, data)); break;
            case "11": Send(code, Read(eeprom, data)); break;
            case "20": monitoring = true; Send(code); break;
            case "21": monitoring = false; Send(code); break;
            case "31": relay = 0x80 | Convert.ToInt32(data.Substring(0, 2), 16); goto case "30";
            case "30": Send("30", relay.ToString("X2")); break;
            case "40": Send(code, "1.0.320261015TC-20CH"); break;
            case "41": Send(code, "2.1.020260915"); break;
            case "44": i2cSpeed = Convert.ToInt32(data.Substring(0, 4), 16); goto case "43";
            case "43": Send("43", i2cSpeed.ToString("X4")); break;
            case "46": interval = Convert.ToInt32(data.Substring(0, 4), 16); goto case "45";
            case "45": Send("45", interval.ToString("X4")); break;
        }
    }

    // Every interval: one touch frame and one percent frame per channel mask
    static void Stream()
    {
        for (int step = 0; ; step++)
        {
            Thread.Sleep(Math.Max(interval, 1));
            if (!monitoring)
            {
                continue;
            }
            int touched = step / 10 % 20;
            // bits 0-6 of the first byte are CH_1..CH_7, then all 8 bits of the second, then the third
            int bits = 1 << (touched < 7 ? touched : touched + 1);
            Send("22", (bits & 0xFF).ToString("X2") + (bits >> 8 & 0xFF).ToString("X2") + (bits >> 16).ToString("X2"));
            for (int ch = 0; ch < Masks.Length; ch++)
            {
                int reference = 1000 + ch, sense = reference - (ch == touched ? 80 : step % 5);
                Send("23", Masks[ch] + sense.ToString("X4") + reference.ToString("X4"));
            }
        }
    }

    static void Main()
    {
        for (int i = 0; i < 256; i++)
        {
            regs[i] = (byte)i;
            eeprom[i] = (byte)(255 - i);
        }
        new Thread(Stream) { IsBackground = true }.Start();
        string frame = null;
        for (int c; (c = Console.In.Read()) != -1; )
        {
            if (c == '$')
            {
                frame = "";
            }
            else if (c == '#' && frame != null && frame.Length >= 2)
            {
                try
                {
                    Answer(frame.Substring(0, 2), frame.Substring(2));
                }
                catch (Exception)
                {
                    // a frame with too little or bad data gets no answer
                }
                frame = null;
            }
            else if (frame != null)
            {
                frame += (char)c;
            }
        }
    }
}
