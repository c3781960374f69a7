using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// The supply stand-in on the far end of a socat pty pair whose near end is linked as /dev/ttyUSBn,
    /// or on a loopback TCP port. Everything the stand-in prints is kept in Lines.
    /// </summary>
    public sealed class Unit : IDisposable
    {
        static int nextPort = 60;
        static readonly string StandIn = Path.Combine(Repo.Root, "stubs", "SupplyStandIn", "bin", "Debug", "net48", "SupplyStandIn.exe");

        public readonly string Port;
        public readonly int TcpPort;
        readonly string far;
        readonly Process socat;
        readonly FileStream holdFar;
        readonly string config;
        readonly string[] extra;
        Process standIn;
        readonly List<string> lines = new List<string>();

        Unit(string config, string port, int tcpPort, string[] extra)
        {
            this.config = config;
            this.extra = extra;
            Port = port;
            TcpPort = tcpPort;
            if (port != null)
            {
                far = "/tmp/supply-" + Path.GetFileName(port);
                socat = LinkPair(port, far);
                // Held open so that the pair outlives a stopped stand-in.
                holdFar = new FileStream(far, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            }
            Start();
        }

        public static Unit Serial(string config = null, params string[] extra)
        {
            return new Unit(config ?? Repo.ConfigXml, NextPort(), 0, extra);
        }

        internal static string NextPort()
        {
            return "/dev/ttyUSB" + Interlocked.Increment(ref nextPort);
        }

        /// <summary>Links a new socat pty pair as port and far, and returns the socat process.</summary>
        internal static Process LinkPair(string port, string far)
        {
            File.Delete(port);
            File.Delete(far);
            Process socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + port + " pty,raw,echo=0,link=" + far) { UseShellExecute = false });
            if (!Ui.Until(() => File.Exists(port) && File.Exists(far), 5000))
                throw new Exception("socat made no pty pair");
            return socat;
        }

        public static Unit Tcp(int tcpPort, string config = null, params string[] extra)
        {
            return new Unit(config ?? Repo.ConfigXml, null, tcpPort, extra);
        }

        public void Start()
        {
            string where = Port != null ? "--serial " + far : "--tcp " + TcpPort;
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + StandIn + "\" \"" + config + "\" " + where + " " + string.Join(" ", extra))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            standIn = Process.Start(psi);
            standIn.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            standIn.BeginOutputReadLine();
            if (!WaitFor(l => l.StartsWith("serving") || l.StartsWith("listening"), 15000))
                throw new Exception("the stand-in did not start");
        }

        public void Stop()
        {
            if (!standIn.HasExited)
                standIn.Kill();
            standIn.WaitForExit();
        }

        public List<string> Lines
        {
            get { lock (lines) return lines.ToList(); }
        }

        /// <summary>Pumps the message loop until the stand-in has printed a line that matches.</summary>
        public bool WaitFor(Func<string, bool> match, int ms = 8000)
        {
            return Ui.Until(() => Lines.Any(match), ms);
        }

        public bool Printed(string line, int ms = 8000)
        {
            return WaitFor(l => l == line, ms);
        }

        public void Dispose()
        {
            Stop();
            if (holdFar != null)
                holdFar.Dispose();
            if (socat != null && !socat.HasExited)
            {
                socat.Kill();
                socat.WaitForExit();
            }
            if (socat != null)
                RemoveLinks();
        }

        void RemoveLinks()
        {
            File.Delete(Port);
            File.Delete(far);
        }
    }

    /// <summary>
    /// A bootloader scripted by the test on the far end of a pty pair linked as /dev/ttyUSBn: each
    /// frame, up to its ETX, is kept in Frames and answered with what the test's function gives
    /// (nothing for null), NUL-padded to the 128 characters an uploader reads at once.
    /// </summary>
    public sealed class SerialPeer : IDisposable
    {
        public readonly string Port = Unit.NextPort();
        public readonly List<string> Frames = new List<string>();
        readonly string far;
        readonly Process socat;
        readonly FileStream input;
        readonly FileStream output;

        public SerialPeer(Func<string, string> answer)
        {
            far = "/tmp/peer-" + Path.GetFileName(Port);
            socat = Unit.LinkPair(Port, far);
            input = new FileStream(far, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            output = new FileStream(far, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            new Thread(() => Serve(answer)) { IsBackground = true }.Start();
        }

        void Serve(Func<string, string> answer)
        {
            string frame = "";
            int b;
            try
            {
                while ((b = input.ReadByte()) >= 0)
                {
                    frame += (char)b;
                    if (b != 0x03)
                        continue;
                    lock (Frames)
                        Frames.Add(frame);
                    string reply = answer(frame);
                    frame = "";
                    if (reply == null)
                        continue;
                    byte[] padded = new byte[128];
                    Encoding.ASCII.GetBytes(reply).CopyTo(padded, 0);
                    output.Write(padded, 0, padded.Length);
                    output.Flush();
                }
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            socat.Kill();
            socat.WaitForExit();
            input.Dispose();
            output.Dispose();
            File.Delete(Port);
            File.Delete(far);
        }
    }
}
