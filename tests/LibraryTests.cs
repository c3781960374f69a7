/*
 * Tests drive MiriTra's Comms and Config from outside, the way a caller would, against helper
 * units that answer over a serial port or loopback TCP. Most tests first load the configuration
 * into Config's static state, which every Comms instance then reads. One test switches Config into
 * simulation and turns it off again at the end. FreePort picks the TCP ports. Upload gathers a
 * firmware upload's progress reports in order, and Errors captures what an action writes to
 * Console.Error. These helpers let the upload tests assert on the last report and on the error
 * text.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using MiriTra;
using Xunit;

namespace Tests
{
    /// <summary>MiriTra's calls that the program does not make, run as a caller would.</summary>
    public class LibraryTests
    {
        /// <summary>
        /// S-record firmware shared by the upload and checksum tests; AssertUploaded expects the
        /// unit to report receiving as many records as this file has lines.
        /// </summary>
        static readonly string Firmware = Path.Combine(Repo.Root, "tests", "data", "firmware.s2");

        /// <summary>
        /// Binding port 0 makes the system choose an unused loopback port; the listener is stopped
        /// at once so a Unit, a peer or Comms can take the number.
        /// </summary>
        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void EthernetConnectCallsSavedSettingsAndReconnect()
        {
            // Config is static, so each test that needs the command table loads it first rather
            // than relying on test order.
            Repo.LoadConfig();
            int port = FreePort();
            string dir = Repo.TempDir();
            using (Unit unit = Unit.Tcp(port))
            {
                Comms comms = new Comms();
                Assert.Equal(CommResult.CmdGood, comms.Connect(Comms.IP(127, 0, 0, 1), port));
                Assert.Equal(CommState.CommEthernet, comms.GetCommState());
                Assert.Equal(CommResult.CmdGood, comms.GetScaling());
                Assert.Equal(CommResult.CmdGood, comms.SetKV(30));
                // The third argument is precision, so the kV read back only has to match 30 to one
                // decimal place.
                Assert.Equal(30, comms.GetKVSet(), 1);
                Assert.Equal(CommResult.CmdGood, comms.SendCommand("PowerLimit", "1"));
                Assert.Equal(CommResult.CmdGood, comms.SendCommand("GetPower"));
                // GetReceivedData holds the reply fields of the last command, here the power limit
                // just set.
                Assert.Equal("1", comms.GetReceivedData()[0]);

                string file = Path.Combine(dir, "ComType.dat");
                comms.WriteComSettings(file);
                // The settings file holds the connection type, then the port, then the address,
                // one per line.
                Assert.Equal(new[] { "ETHERNET", port.ToString(), "127.0.0.1" }, File.ReadAllLines(file));
                comms.Disconnect();
                // After Disconnect, a command returns CmdNotConnected rather than reaching the
                // unit.
                Assert.Equal(CommResult.CmdNotConnected, comms.SendCommand("GetKV"));

                Comms again = new Comms();
                // ReadComSettings returns the fields with the address before the port, unlike the
                // order of the lines in the file.
                Assert.Equal(new[] { "ETHERNET", "127.0.0.1", port.ToString() }, again.ReadComSettings(file));
                // Reading settings only marks the instance as configured; the parameterless
                // Connect below uses them.
                Assert.Equal(CommState.CommConfigured, again.GetCommState());
                Assert.Equal(CommResult.CmdGood, again.Connect());
                // A fresh connection reads back 30 kV, so the unit kept the setpoint made by the
                // first connection.
                Assert.Equal(30, again.GetKVSet(), 1);
                again.Disconnect();
            }
            // Once the using block has disposed the unit, nothing listens on the port and Connect
            // reports CmdErr.
            Assert.Equal(CommResult.CmdErr, new Comms().Connect(Comms.IP(127, 0, 0, 1), port));
        }

        /// <summary>
        /// Shared by the serial and Ethernet test so both transports must give the same bytes,
        /// results and event order.
        /// </summary>
        static void RawRoundTrip(Comms comms)
        {
            List<string> events = new List<string>();
            comms.PacketSent += (s, e) => events.Add("sent " + e.result);
            // Bytes 1 and 2 of a received packet are the two-character reply code that follows the
            // first byte, which is "MN" for this reply.
            comms.PacketRecv += (s, e) => events.Add("recv " + e.result + " " + Encoding.ASCII.GetString(e.data, 1, 2));
            byte[] packet = new byte[128];
            // BuildCommand fills the buffer in serial format and returns the used length, so only
            // the first n bytes are sent.
            int n = Comms.BuildCommand(Config.commands["GetModelNumber"], new string[0], packet, Config.serialFormat);
            Assert.Equal(CommResult.CmdGood, comms.SendRawPacket(packet.Take(n).ToArray(), n));
            // The sent copy is compared with the whole 128-byte buffer, zero padding included.
            Assert.Equal(packet, comms.GetLastSent());

            byte[] reply = new byte[128];
            int got = comms.RecvRawPacket(ref reply, 150);
            byte[] expected = new byte[128];
            // The expected reply is built by the same encoder, using the response arguments of
            // GetModelNumber in the response format, so its length and bytes must equal what
            // arrived.
            Command answer = new Command { commandString = "MN", arguments = Config.commands["GetModelNumber"].responses };
            Assert.Equal(Comms.BuildCommand(answer, new[] { "MBX-50" }, expected, Config.serialResponse), got);
            Assert.Equal(expected, comms.GetLastRecv());
            Assert.Equal(new[] { "sent CmdGood", "recv CmdGood MN" }, events);

            // A second read with nothing pending returns 0 bytes and leaves CmdTimeout as the last
            // result.
            Assert.Equal(0, comms.RecvRawPacket(ref reply, 50));
            Assert.Equal(CommResult.CmdTimeout, comms.GetLastResult());
        }

        [Fact]
        public void RawPacketsOnSerialAndEthernetRaiseTheirEvents()
        {
            Repo.LoadConfig();
            // Before any connection, a raw send is refused with CmdNotConnected.
            Assert.Equal(CommResult.CmdNotConnected, new Comms().SendRawPacket(new byte[128], 1));
            using (Unit unit = Unit.Serial())
            {
                Comms comms = new Comms();
                Assert.Equal(CommResult.CmdGood, comms.Connect(unit.Port, 9600));
                RawRoundTrip(comms);
                comms.Disconnect();
            }
            int port = FreePort();
            using (Unit unit = Unit.Tcp(port))
            {
                Comms comms = new Comms();
                Assert.Equal(CommResult.CmdGood, comms.Connect(Comms.IP(127, 0, 0, 1), port));
                RawRoundTrip(comms);
                comms.Disconnect();
            }
        }

        [Fact]
        public void UnitCallsArcCountLocalModeFilamentTemperatureAndStatus()
        {
            Repo.LoadConfig();
            using (Unit unit = Unit.Serial())
            {
                Comms comms = new Comms();
                Assert.Equal(CommResult.CmdGood, comms.Connect(unit.Port, 9600));
                // Its result is not checked; it runs before the scaled setters and getters, as in
                // the Ethernet test.
                comms.GetScaling();
                Assert.Equal(CommResult.CmdGood, comms.SetLocalMode());
                // Status entry 1 reads "0" in local mode and "1" after SetRemoteMode; the status
                // holds exactly two entries.
                Assert.Equal("0", comms.GetStatus()[1]);
                Assert.Equal(CommResult.CmdGood, comms.SetRemoteMode());
                OrderedDictionary status = comms.GetStatus();
                Assert.Equal(new[] { "0", "1" }, status.Values.Cast<string>());

                Assert.Equal(CommResult.CmdGood, comms.SetFilamentRaw(1024));
                Assert.Equal(1024, comms.GetFilamentSetRaw());
                // The asserts fit 2047 counts standing for 1.25, so 1024 counts reads back as 1024
                // / 2047 × 1.25 ≈ 0.625.
                Assert.Equal(0.625, comms.GetFilamentSet(), 3);
                Assert.Equal(CommResult.CmdGood, comms.SetFilament(1.25));
                Assert.Equal(2047, comms.GetFilamentSetRaw());
                // With HV off the filament reading is 0 whatever the setpoint; it follows the
                // setpoint only once HV is on below.
                Assert.Equal(0, comms.GetFilament());
                Assert.Equal(25, comms.GetTemp());

                comms.SetMA(0.5);
                comms.SetHV(true);
                Assert.Equal("1", comms.GetStatus()[0]);
                Assert.Equal(1.2497, comms.GetFilament(), 3);
                Assert.Equal(0.5, comms.GetMA(), 3);

                Assert.Equal(0u, comms.GetArcCount());
                // With HV on, 48 kV makes the unit record one fault and one arc and turn HV off,
                // as the next three asserts show.
                comms.SetKV(48);
                Assert.Equal(1, comms.GetFaults());
                Assert.Equal("0", comms.GetStatus()[0]);
                Assert.Equal(1u, comms.GetArcCount());
                Assert.Equal(CommResult.CmdGood, comms.ResetArcCount());
                Assert.Equal(0u, comms.GetArcCount());
                Assert.Equal(CommResult.CmdGood, comms.ResetFaults());
                Assert.Equal(0, comms.GetFaults());
                comms.Disconnect();
            }
        }

        /// <summary>
        /// The progress delegate passed to run appends each report, so the list keeps the order in
        /// which the upload made them.
        /// </summary>
        static List<FirmwareStatusReport> Upload(Action<Comms.FirmwareProgressUpdate> run)
        {
            List<FirmwareStatusReport> reports = new List<FirmwareStatusReport>();
            run(r => reports.Add(r));
            return reports;
        }

        /// <summary>
        /// The last report must show completion with no error at 100 percent, and at least one
        /// earlier report must show a percentage strictly between 0 and 100.
        /// </summary>
        static void AssertUploaded(List<FirmwareStatusReport> reports, Unit unit)
        {
            FirmwareStatusReport last = reports.Last();
            Assert.Equal(FirmwareUploadStates.UploadComplete, last.UploadState);
            Assert.Equal(FirmwareErrorCodes.NoError, last.ErrorCode);
            Assert.Equal(100, last.PercentComplete);
            Assert.Contains(reports, r => r.UploadState == FirmwareUploadStates.UploadingFile && r.PercentComplete > 0 && r.PercentComplete < 100);
            Assert.True(unit.Printed("records received: " + File.ReadAllLines(Firmware).Length));
        }

        [Fact]
        public void FirmwareUploadsToEachBootloader()
        {
            Repo.LoadConfig();
            // Each unit starts with the bootloader that matches the upload routine given to it.
            using (Unit unit = Unit.Serial(null, "--boot", "altera"))
                AssertUploaded(Upload(f => Comms.AlteraUploadFirmware(unit.Port, 115200, Firmware, f)), unit);
            using (Unit unit = Unit.Serial(null, "--boot", "ti"))
                AssertUploaded(Upload(f => Comms.TIUploadFirmware(unit.Port, 115200, Firmware, f)), unit);
            int port = FreePort();
            using (Unit unit = Unit.Tcp(port, null, "--boot", "ti"))
                AssertUploaded(Upload(f => Comms.TIUploadFirmwareTCP("127.0.0.1", port, Firmware, f)), unit);
            using (Unit unit = Unit.Serial(null, "--boot", "freescale"))
                AssertUploaded(Upload(f => Comms.Freescale56kUploadFirmware(unit.Port, 115200, Firmware, f)), unit);
        }

        [Fact]
        public void FirmwareUploadFailuresAndTheS2Checksum()
        {
            string missing = Path.Combine(Repo.TempDir(), "none.s2");
            // For every routine, a missing file yields exactly one report, FileLoadError with
            // UploadFailed, and no further report.
            foreach (Action<Comms.FirmwareProgressUpdate> run in new Action<Comms.FirmwareProgressUpdate>[]
            {
                f => Comms.AlteraUploadFirmware("/dev/ttyUSB0", 115200, missing, f),
                f => Comms.TIUploadFirmware("/dev/ttyUSB0", 115200, missing, f),
                f => Comms.TIUploadFirmwareTCP("127.0.0.1", 1, missing, f),
                f => Comms.Freescale56kUploadFirmware("/dev/ttyUSB0", 115200, missing, f)
            })
            {
                FirmwareStatusReport r = Upload(run).Single();
                Assert.Equal(FirmwareErrorCodes.FileLoadError, r.ErrorCode);
                Assert.Equal(FirmwareUploadStates.UploadFailed, r.UploadState);
            }
            // Serial devices that do not exist, and a TCP port just freed with nothing listening,
            // each give exactly one PortOpenFail report.
            foreach (Action<Comms.FirmwareProgressUpdate> run in new Action<Comms.FirmwareProgressUpdate>[]
            {
                f => Comms.AlteraUploadFirmware("/dev/ttyNOPE", 115200, Firmware, f),
                f => Comms.TIUploadFirmware("/dev/ttyNOPE", 115200, Firmware, f),
                f => Comms.TIUploadFirmwareTCP("127.0.0.1", FreePort(), Firmware, f),
                f => Comms.Freescale56kUploadFirmware("/dev/ttyNOPE", 115200, Firmware, f)
            })
                Assert.Equal(FirmwareErrorCodes.PortOpenFail, Upload(run).Single().ErrorCode);

            // Fixed expected checksum of the test firmware file.
            Assert.Equal(60168, Comms.CalculateS2Checksum(Firmware));
        }

        /// <summary>What the action writes to Console.Error.</summary>
        static string Errors(Action run)
        {
            StringWriter err = new StringWriter();
            TextWriter old = Console.Error;
            Console.SetError(err);
            try
            {
                run();
            }
            finally
            {
                // Restored in finally so that an action which throws does not leave later tests
                // writing to the StringWriter.
                Console.SetError(old);
            }
            return err.ToString();
        }

        [Fact]
        public void FirmwareUploadsBearSplitRefusedAndMissingReplies()
        {
            string[] records = File.ReadAllLines(Firmware);
            List<FirmwareStatusReport> reports = null;
            // Over TCP: replies that come a byte at a time, a refusal without an error code, and none at all.
            using (ScriptedPeer peer = new ScriptedPeer { Reply = Encoding.ASCII.GetBytes("\x02" + "92,$\x03"), Gap = 100 })
                Assert.Equal("", Errors(() => reports = Upload(f => Comms.TIUploadFirmwareTCP("127.0.0.1", peer.Port, Firmware, f))));
            Assert.Equal(FirmwareUploadStates.UploadComplete, reports.Last().UploadState);
            // A reply with E where the accepted one has $ is a refusal; the upload writes the
            // failing line number and the record count to Console.Error.
            using (ScriptedPeer peer = new ScriptedPeer { Reply = Encoding.ASCII.GetBytes("\x02" + "92,E\x03") })
                Assert.Contains("Bootloader failed on line 1 of 5!", Errors(() => Upload(f => Comms.TIUploadFirmwareTCP("127.0.0.1", peer.Port, Firmware, f))));
            using (ScriptedPeer peer = new ScriptedPeer())
            {
                // Run as a task so the test can bound the wait to 30 seconds; a peer that never
                // answers gives one BootloaderNotResponding report.
                Task<List<FirmwareStatusReport>> silent = Task.Run(() => Upload(f => Comms.TIUploadFirmwareTCP("127.0.0.1", peer.Port, Firmware, f)));
                Assert.True(silent.Wait(30000));
                Assert.Equal(FirmwareErrorCodes.BootloaderNotResponding, silent.Result.Single().ErrorCode);
            }

            // Over serial: the TI bootloader refuses the second record once, without an error code,
            // and the Altera one leaves it unanswered once; each upload then starts again from the first record.
            int seen = 0;
            // Frames that start the loader, with or without the leading 0, get a reply frame;
            // every other frame is counted, and the second counted one is refused.
            using (SerialPeer ti = new SerialPeer(frame =>
            {
                if (frame == "\x02" + "91,\x03" || frame == "\x02" + "091,\x03")
                    return "\x02" + "91\x03";
                return ++seen == 2 ? "\x02" + "92,E\x03" : "\x02" + "92,$\x03";
            }))
            {
                reports = Upload(f => Comms.TIUploadFirmware(ti.Port, 115200, Firmware, f));
                Assert.Equal(FirmwareUploadStates.UploadComplete, reports.Last().UploadState);
                // Trace: frame 0 starts the loader, frame 1 is record 0, frame 2 is the refused
                // record 1, frame 3 starts again in the "091" form and frame 4 resends record 0.
                Assert.Equal("\x02" + "091,\x03", ti.Frames[3]);
                Assert.Equal("\x02" + "092," + records[0] + ",\x03", ti.Frames[4]);
            }
            // The handler lambdas capture the same variable, so the count must restart for the
            // second peer.
            seen = 0;
            // Returning null leaves the second frame unanswered; every other frame gets the reply
            // frame.
            using (SerialPeer altera = new SerialPeer(frame => ++seen == 2 ? null : "\x02\x03"))
            {
                reports = Upload(f => Comms.AlteraUploadFirmware(altera.Port, 115200, Firmware, f));
                Assert.Equal(FirmwareUploadStates.UploadComplete, reports.Last().UploadState);
                // The third frame sent is the first record again, ending in ",B", so the
                // unanswered frame made the upload start over.
                Assert.Equal("\x02" + "92," + records[0] + ",B\x03", altera.Frames[2]);
            }
        }

        [Fact]
        public void SimulatedResetFaultsReportsSuccess()
        {
            Config.InitSim(180, 2);
            Comms comms = new Comms();
            comms.Connect();
            Assert.Equal(CommResult.CmdGood, comms.ResetFaults());
            comms.Disconnect();
            // Simulation is a static Config setting, so it is switched off again for the tests
            // that use real units.
            Config.isSimulation = false;
        }

        [Fact]
        public void UsbListsNoDevicesHereAndConnectFails()
        {
            Repo.LoadConfig();
            // No USB devices are found on the test host, so Connect("USB0") fails and the state
            // stays disconnected.
            Assert.Empty(Comms.GetUSBDevices());
            Comms comms = new Comms();
            Assert.Equal(CommResult.CmdErr, comms.Connect("USB0", 9600));
            Assert.Equal(CommState.CommDisconnected, comms.GetCommState());
        }

        [Fact]
        public void EulaShowsTheLicenceAndAnswersAcceptOrDecline()
        {
            string licence = Path.Combine(Repo.Root, "tests", "data", "licence.txt");
            string shown = null;
            Application.EnableVisualStyles();
            using (Dialogs d = new Dialogs())
            {
                // Builds a dialog handler that records the licence text box and then clicks the
                // button with the given caption.
                Func<string, Action<Form>> press = button => f =>
                {
                    shown = f.Controls.OfType<TextBox>().Single().Text;
                    f.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
                };
                // The queued handlers answer the first dialog with Accept and the second with
                // Decline.
                d.Answer(press("Accept")).Answer(press("Decline"));
                Assert.True(Comms.ShowEULA(licence));
                // The newlines of the licence file are shown as Environment.NewLine in the text
                // box.
                Assert.Equal(File.ReadAllText(licence).Replace("\n", Environment.NewLine), shown);
                Assert.False(Comms.ShowEULA(licence));
            }
            // GetDLLVersion returns the Build part of the library assembly's version.
            Assert.Equal(typeof(Comms).Assembly.GetName().Version.Build, Comms.GetDLLVersion());
        }

        [Fact]
        public void ExamplePrintsModelFirmwareAndSetpointsOverSerialAndEthernet()
        {
            string exe = Path.Combine(Repo.Root, "MiriTra", "example", "bin", "Debug", "net48", "MiriTraExample.exe");
            Func<string, string> run = where =>
            {
                // The example takes the config path, a host:port or a serial port, then kV and mA
                // setpoints, here 30 and 0.8.
                System.Diagnostics.Process p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono",
                    "\"" + exe + "\" \"" + Repo.ConfigXml + "\" " + where + " 30 0.8") { UseShellExecute = false, RedirectStandardOutput = true });
                // Output is read to the end before WaitForExit, so a full output pipe cannot stall
                // the child process.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                return output;
            };
            int port = FreePort();
            // The unit reports firmware revisions 3.2 and 1.4, which the example prints joined by
            // " / ".
            using (Unit unit = Unit.Tcp(port, null, "--firmware", "3.2,1.4"))
            {
                string output = run("127.0.0.1:" + port);
                Assert.Contains("Model number: MBX-50\n", output);
                Assert.Contains("Firmware revision: 3.2 / 1.4\n", output);
                Assert.Contains("kV set 30.00, read back 30.00\n", output);
                Assert.Contains("mA set 0.800, read back 0.800\n", output);
            }
            using (Unit unit = Unit.Serial())
                Assert.Contains("kV set 30.00, read back 30.00\n", run(unit.Port));
        }

        [Fact]
        public void OlderHtmlAndCommandFormatDocumentation()
        {
            Repo.LoadConfig();
            // With an argument count of 2, the format shows ARG0 and ARG1; with no count, as
            // below, it shows no arguments.
            Assert.Equal("&lt;0x02&gt;&lt;CMD&gt;,&lt;ARG0&gt;,&lt;ARG1&gt;,&lt;CSUM&gt;&lt;0x03&gt;",
                Config.GenerateCommandFormatHTML(Config.serialFormat, 2));
            Assert.Equal("&lt;0x02&gt;&lt;CMD&gt;&lt;CSUM&gt;&lt;0x03&gt;", Config.GenerateCommandFormatHTML(Config.serialFormat));

            string file = Path.Combine(Repo.TempDir(), "old.html");
            Config.GenerateHTMLold(file);
            string html = File.ReadAllText(file);
            Assert.Contains("Command with arguments:<br>&nbsp;&nbsp;&nbsp;<font face=\"Courier New\">&lt;0x02&gt;&lt;CMD&gt;,&lt;ARG&gt;,&lt;CSUM&gt;&lt;0x03&gt;</font>", html);
            Assert.Contains("<b>Command name:</b>&nbsp;SetKV<br>", html);
            Assert.Contains("<li><u>kvCounts:</u>&nbsp;kV setpoint in counts, 0000 to 4095</li>", html);
            // The old page must contain exactly 31 <hr> separators.
            Assert.Equal(31, html.Split(new[] { "<hr>" }, StringSplitOptions.None).Length - 1);
        }
    }
}
