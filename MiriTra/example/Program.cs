/*
 * Command-line example that loads a unit configuration, connects to the unit over TCP or a serial
 * line, and applies kV and mA setpoints with high voltage on. It prints each value as set and as
 * read back, then turns high voltage off and disconnects. Exit code 2 means bad arguments or a
 * configuration that would not load, 1 means a failed connection, and 0 means success.
 */
using System;
using System.Globalization;
using System.Net;
using MiriTra;

namespace MiriTraExample
{
    /// <summary>
    /// MiriTra in use: loads a configuration, connects to a unit on a serial port or at host:port, and
    /// prints the model number, the firmware revision, and kV and mA as set and as read back.
    ///   mono MiriTraExample.exe &lt;config.xml|.shv&gt; &lt;serial port|host:port&gt; [kV] [mA]
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: MiriTraExample.exe <config.xml|.shv> <serial port|host:port> [kV] [mA]");
                return 2;
            }
            // The check is case-sensitive: only a name ending exactly in ".shv" is loaded as
            // binary, and every other name goes to Config.Parse.
            bool loaded = args[0].EndsWith(".shv") ? Config.LoadBinary(args[0]) : Config.Parse(args[0]);
            if (!loaded)
            {
                Console.Error.WriteLine("Cannot load " + args[0]);
                return 2;
            }
            // Missing values default to 25 kV and 0.5 mA. The invariant culture makes "25.5" parse
            // the same on every locale, and text that is not a number throws here uncaught.
            double kV = args.Length > 2 ? double.Parse(args[2], CultureInfo.InvariantCulture) : 25;
            double mA = args.Length > 3 ? double.Parse(args[3], CultureInfo.InvariantCulture) : 0.5;

            Comms unit = new Comms();
            string[] hostPort = args[1].Split(':');
            CommResult result = hostPort.Length == 2
                ? unit.Connect(IPAddress.Parse(hostPort[0]).GetAddressBytes(), int.Parse(hostPort[1]))
                : unit.Connect(args[1], 9600);
            if (result != CommResult.CmdGood)
            {
                Console.Error.WriteLine("Cannot connect to " + args[1] + ": " + result);
                return 1;
            }

            unit.GetScaling();
            unit.GetModelNumber();
            Console.WriteLine("Model number: " + Config.modelNumber);
            Console.WriteLine("Firmware revision: " + string.Join(" / ", unit.GetFirmwareRev()));

            unit.SetRemoteMode();
            unit.SetKV(kV);
            unit.SetMA(mA);
            unit.SetHV(true);
            Console.WriteLine("kV set " + unit.GetKVSet().ToString("F2", CultureInfo.InvariantCulture)
                + ", read back " + unit.GetKV().ToString("F2", CultureInfo.InvariantCulture));
            Console.WriteLine("mA set " + unit.GetMASet().ToString("F3", CultureInfo.InvariantCulture)
                + ", read back " + unit.GetMA().ToString("F3", CultureInfo.InvariantCulture));
            // High voltage is switched off before the link is closed.
            unit.SetHV(false);
            unit.Disconnect();
            return 0;
        }
    }
}
