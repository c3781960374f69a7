// Stand-in for the Monoblock high-voltage supply (a device that cannot be had here). It reads the same
// configuration as the program with MiriTra.Config and frames every reply with Comms.BuildCommand, so the
// wire format is the configuration's own. Each setting command stores its argument; a query answers what
// its setting stored; the kV, mA and filament readbacks follow their setpoints while HV is on and read 0
// while it is off; with a 5 s time constant the temperature approaches ambient + 50 degrees times the power
// share (kV and mA shares of full scale) while HV is on, and cools back toward ambient while it is off. A kV
// or mA setpoint above 90 % of full scale with HV on, a temperature above the critical one, or a watchdog
// that no well-formed command has restarted within its timeout latches that fault, switches HV off and
// counts one arc; ClearFaults clears the fault.
// With --boot it instead acts as one of the four bootloaders that the firmware upload methods talk to,
// acknowledging each record and printing how many records it has received. Each bootloader answer is
// padded with NUL bytes to the 128 characters an uploader asks for in one read: Mono's SerialPort.Read
// into a char array waits for all the characters it was asked for, where .NET returns what has come.
//
//   mono SupplyStandIn.exe <config.xml|.shv> (--serial <pty> | --tcp <port>) [--firmware <rev>]
//        [--boot altera|ti|freescale]
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MiriTra;

namespace SupplyStandIn
{
    /// <summary>The unit's state and its answer to each command.</summary>
    class Supply
    {
        static readonly Dictionary<string, string> SettingOf = new Dictionary<string, string>
        {
            { "GetKVSet", "SetKV" }, { "GetMASet", "SetMA" }, { "GetFilamentSet", "SetFilament" },
            { "GetKVComp", "SetKVComp" }, { "GetMAComp", "SetMAComp" }, { "GetRampTime", "RampTime" }, { "GetPower", "PowerLimit" }
        };
        static readonly Dictionary<string, string> ReadbackOf = new Dictionary<string, string>
        {
            { "GetKV", "SetKV" }, { "GetMA", "SetMA" }, { "GetFilament", "SetFilament" }
        };
        const double Ambient = 25.0;

        readonly Dictionary<string, string> stored = new Dictionary<string, string>();
        readonly string[] firmware;
        readonly Stopwatch clock = Stopwatch.StartNew();
        bool answered;
        bool hvOn;
        bool remote;
        int faultCode;
        uint arcCount;
        int watchdogSeconds;
        double lastTickle;
        double lastUpdate;
        double temperature = Ambient;

        readonly Timer ticker;

        public Supply(string firmware)
        {
            this.firmware = firmware.Split(',');
            // The unit keeps its own time: faults latch even while nobody asks.
            ticker = new Timer(_ => { lock (this) Update(); }, null, 200, 200);
        }

        double Now
        {
            get { return clock.Elapsed.TotalSeconds; }
        }

        double Counts(string setting)
        {
            string v;
            double d;
            return stored.TryGetValue(setting, out v) && double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        void Trip(string faultName)
        {
            foreach (KeyValuePair<int, string> f in Config.faultList)
            {
                if (f.Value == faultName)
                    faultCode = f.Key;
            }
            hvOn = false;
            arcCount++;
            Console.WriteLine("fault " + faultName + " (" + faultCode + ")");
        }

        /// <summary>Advances temperature and the fault checks to now.</summary>
        void Update()
        {
            double now = Now;
            double share = hvOn ? (Counts("SetKV") / 4095.0 + Counts("SetMA") / 4095.0) / 2.0 : 0;
            temperature += (Ambient + 50.0 * share - temperature) * (1 - Math.Exp((lastUpdate - now) / 5.0));
            if (hvOn)
            {
                if (Counts("SetKV") > 0.9 * 4095)
                    Trip("overVoltageFault");
                else if (Counts("SetMA") > 0.9 * 4095)
                    Trip("overCurrentFault");
                else if (temperature > Config.tmCritical)
                    Trip("overTempFault");
            }
            if (watchdogSeconds > 0 && now - lastTickle > watchdogSeconds && faultCode == 0)
                Trip("watchdogFault");
            lastUpdate = now;
        }

        static string Format(double d)
        {
            return d.ToString("G6", CultureInfo.InvariantCulture);
        }

        /// <summary>The reply fields for a command, after acting on its arguments.</summary>
        public string[] Handle(string name, Command cmd, string[] args)
        {
            lock (this)
                return Act(name, cmd, args);
        }

        string[] Act(string name, Command cmd, string[] args)
        {
            if (!answered)
                Console.WriteLine("link up");
            answered = true;
            Update();
            // Any well-formed command restarts the communications watchdog.
            lastTickle = Now;
            switch (name)
            {
                case "GetFirmwareRev":
                    return cmd.responses.Select((r, i) => firmware[Math.Min(i, firmware.Length - 1)]).ToArray();
                case "GetScaling":
                    return new[] { Format(Config.kvScaling * 4095), Format(Config.maScaling * 4095) };
                case "GetModelNumber":
                    return new[] { Config.modelNumber };
                case "GetStatus":
                    return new[] { hvOn ? "1" : "0", remote ? "1" : "0" };
                case "GetFaults":
                    return new[] { faultCode.ToString() };
                case "ClearFaults":
                    faultCode = 0;
                    break;
                case "ProgHV":
                    // A latched fault keeps HV off until it is cleared.
                    hvOn = args[0] == "1" && faultCode == 0;
                    break;
                case "SetLocalRemote":
                    remote = args[0] == "1";
                    break;
                case "SetWatchdog":
                    watchdogSeconds = int.Parse(args[0]);
                    break;
                case "GetTemp":
                    return new[] { ((int)Math.Round(temperature / Config.tmScaling)).ToString() };
                case "ResetArcCount":
                    arcCount = 0;
                    break;
                case "GetArcCount":
                    return new[] { arcCount.ToString() };
            }
            if (SettingOf.ContainsKey(name))
                return new[] { stored.ContainsKey(SettingOf[name]) ? stored[SettingOf[name]] : "0" };
            if (ReadbackOf.ContainsKey(name))
                return new[] { hvOn ? Format(Counts(ReadbackOf[name])) : "0" };
            if (args.Length > 0)
            {
                stored[name] = string.Join(",", args);
                Console.WriteLine(name + " " + stored[name]);
            }
            return new string[0];
        }
    }

    /// <summary>Splits the byte stream into the configuration's frames and answers each.</summary>
    class Framer
    {
        readonly Supply supply;
        readonly List<byte> pending = new List<byte>();

        public Framer(Supply supply)
        {
            this.supply = supply;
        }

        static List<Config.CmdParts> Format(List<Config.CmdParts> format)
        {
            return format.Count > 0 ? format : Config.serialFormat;
        }

        /// <summary>Takes received bytes and gives the replies to every frame they complete.</summary>
        public byte[] Receive(byte[] data, int count, bool network)
        {
            List<byte> output = new List<byte>();
            byte[] stop = Config.stopString != null ? Encoding.ASCII.GetBytes(Config.stopString) : new[] { Config.stop };
            for (int i = 0; i < count; i++)
            {
                pending.Add(data[i]);
                if (pending.Count >= stop.Length && pending.Skip(pending.Count - stop.Length).SequenceEqual(stop))
                {
                    output.AddRange(Answer(pending.ToArray(), stop.Length, network));
                    pending.Clear();
                }
            }
            return output.ToArray();
        }

        byte[] Answer(byte[] frame, int stopLength, bool network)
        {
            List<Config.CmdParts> request = network ? Format(Config.ipFormat) : Config.serialFormat;
            List<Config.CmdParts> response = network ? Format(Config.ipResponse.Count > 0 ? Config.ipResponse : Config.ipFormat)
                : (Config.serialResponse.Count > 0 ? Config.serialResponse : Config.serialFormat);
            int startLength = Config.startString != null ? Config.startString.Length : 1;
            int checksumLength = request.Contains(Config.CmdParts.CmdIntegrity) ? 1 : 0;
            int bodyLength = frame.Length - startLength - stopLength - checksumLength;
            if (bodyLength <= 0)
                return new byte[0];
            string[] parts = Encoding.ASCII.GetString(frame, startLength, bodyLength).Split((char)Config.separator);
            List<string> args = parts.Skip(1).ToList();
            if (Config.separatorAfterLastArg && args.Count > 0 && args[args.Count - 1] == "")
                args.RemoveAt(args.Count - 1);

            KeyValuePair<string, Command> found = Config.commands.FirstOrDefault(c => c.Value.commandString == parts[0]);
            if (found.Value == null || found.Value.arguments.Length != args.Count)
            {
                Console.WriteLine("unknown frame: " + Encoding.ASCII.GetString(frame));
                return new byte[0];
            }
            // The frame must be exactly what the configuration's framing gives, checksum included.
            byte[] expected = new byte[256];
            int n = Comms.BuildCommand(found.Value, args.ToArray(), expected, request);
            if (n != frame.Length || !expected.Take(n).SequenceEqual(frame))
            {
                Console.WriteLine("bad checksum or framing: " + Encoding.ASCII.GetString(frame));
                return new byte[0];
            }

            string[] fields = supply.Handle(found.Key, found.Value, args.ToArray());
            Command reply = new Command
            {
                commandString = found.Value.responseString,
                arguments = found.Value.responses,
                responses = new Parameter[0]
            };
            byte[] buf = new byte[256];
            n = Comms.BuildCommand(reply, fields, buf, response);
            return buf.Take(n).ToArray();
        }
    }

    /// <summary>The bootloaders that Comms' four upload methods talk to.</summary>
    class Bootloader
    {
        public const int ReadSize = 128;
        readonly string kind;
        readonly List<byte> pending = new List<byte>();
        int records;

        public Bootloader(string kind)
        {
            this.kind = kind;
        }

        void Record()
        {
            records++;
            Console.WriteLine("records received: " + records);
        }

        /// <summary>An answer as the uploader reads it: the text, then NUL bytes up to one read's size.</summary>
        public static byte[] Padded(string answer)
        {
            byte[] b = new byte[ReadSize];
            Encoding.ASCII.GetBytes(answer).CopyTo(b, 0);
            return b;
        }

        /// <summary>Takes received bytes and writes the bootloader's answers with send.</summary>
        public void Receive(byte[] data, int count, Action<byte[]> send)
        {
            for (int i = 0; i < count; i++)
            {
                pending.Add(data[i]);
                if (kind == "freescale")
                {
                    // Raw S-records without line ends: a record is complete once its byte count is in.
                    string text = Encoding.ASCII.GetString(pending.ToArray());
                    int length;
                    if (text.Length >= 4 && int.TryParse(text.Substring(2, 2), NumberStyles.HexNumber, null, out length) && text.Length == 4 + 2 * length)
                    {
                        pending.Clear();
                        Record();
                        send(Padded("\x13"));
                        Thread.Sleep(30);
                        send(Padded("\x11"));
                    }
                }
                else if (data[i] == 0x03)
                {
                    string frame = Encoding.ASCII.GetString(pending.ToArray()).Trim('\x02', '\x03');
                    pending.Clear();
                    if (kind == "altera" && frame.StartsWith("92,"))
                    {
                        Record();
                        send(Padded("\x02\x03"));
                    }
                    else if (kind == "ti" && (frame == "91," || frame == "091,"))
                        send(Padded("\x02" + "91" + "\x03"));
                    else if (kind == "ti" && frame.StartsWith("092,"))
                    {
                        Record();
                        send(Padded("\x02" + "92,$" + "\x03"));
                    }
                }
            }
        }
    }

    static class Program
    {
        static int Main(string[] args)
        {
            string config = args.Length > 0 ? args[0] : "";
            string serial = null, boot = null, firmware = "1.0";
            int tcp = 0;
            for (int i = 1; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--serial": serial = args[i + 1]; break;
                    case "--tcp": tcp = int.Parse(args[i + 1]); break;
                    case "--firmware": firmware = args[i + 1]; break;
                    case "--boot": boot = args[i + 1]; break;
                }
            }
            bool loaded = config.EndsWith(".shv") ? Config.LoadBinary(config) : File.Exists(config) && Config.Parse(config);
            if (!loaded || (serial == null && tcp == 0))
            {
                Console.Error.WriteLine("usage: SupplyStandIn.exe <config.xml|.shv> (--serial <pty> | --tcp <port>) [--firmware <rev>] [--boot altera|ti|freescale]");
                return 2;
            }
            Console.Out.Flush();
            Supply supply = new Supply(firmware);
            if (serial != null)
                ServeSerial(serial, supply, boot);
            else
                ServeTcp(tcp, supply, boot);
            return 0;
        }

        static void ServeSerial(string path, Supply supply, string boot)
        {
            using (FileStream input = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
            using (FileStream output = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
            {
                Action<byte[]> send = b => { output.Write(b, 0, b.Length); output.Flush(); };
                Console.WriteLine("serving " + path);
                Serve(input.Read, send, supply, boot, false);
            }
        }

        static void ServeTcp(int port, Supply supply, string boot)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + port);
            while (true)
            {
                using (Socket client = listener.AcceptSocket())
                {
                    Action<byte[]> send = b => client.Send(b);
                    try
                    {
                        Serve((buf, off, n) => client.Receive(buf, off, n, SocketFlags.None), send, supply, boot, true);
                    }
                    catch (SocketException)
                    {
                    }
                }
            }
        }

        static void Serve(Func<byte[], int, int, int> read, Action<byte[]> send, Supply supply, string boot, bool network)
        {
            byte[] buf = new byte[512];
            Framer framer = new Framer(supply);
            Bootloader loader = boot != null ? new Bootloader(boot) : null;
            // The 56k bootloader greets first; the line keeps the banner until the uploader opens it.
            if (boot == "freescale")
                send(Bootloader.Padded("\n\rRENLARIX\n\r"));
            int n;
            while ((n = read(buf, 0, buf.Length)) > 0)
            {
                if (loader != null)
                    loader.Receive(buf, n, send);
                else
                {
                    byte[] reply = framer.Receive(buf, n, network);
                    if (reply.Length > 0)
                        send(reply);
                }
            }
        }
    }
}
