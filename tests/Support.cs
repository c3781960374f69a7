/*
 * Holds shared fixtures for the tests. Repo finds the checkout root by climbing from the test
 * assembly's folder until MonoblockX.sln appears, then builds the config path and fresh temporary
 * folders from it. ScriptedPeer listens on a loopback port that the system picks and answers each
 * packet it receives with a byte array set by the test. The assembly attribute runs the tests one
 * at a time, since FormSession changes the current directory and shared static configuration.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Paths inside the checkout, found from the test assembly's folder.</summary>
    public static class Repo
    {
        /// <summary>
        /// Worked out once, when Repo is first used; every path below is built from it.
        /// </summary>
        public static readonly string Root = FindRoot();

        static string FindRoot()
        {
            string dir = Path.GetDirectoryName(typeof(Repo).Assembly.Location);
            // Each pass moves up one folder; trimming a trailing separator first makes sure a path
            // ending in one still moves up.
            while (!File.Exists(Path.Combine(dir, "MonoblockX.sln")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return dir;
        }

        public static string ConfigXml
        {
            get { return Path.Combine(Root, "MonoblockX", "config", "Monoblock.xml"); }
        }

        /// <summary>Loads the shipped configuration; a simulated start earlier in this process is undone first.</summary>
        public static void LoadConfig()
        {
            MiriTra.Config.isSimulation = false;
            MiriTra.Config.Parse(ConfigXml);
        }

        public static string TempDir()
        {
            // The GUID in "N" form is 32 hex digits with no hyphens, so each session gets its own
            // folder and never reads another's saved files such as ComType.dat.
            string dir = Path.Combine(Path.GetTempPath(), "mbx-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    /// <summary>
    /// A loopback TCP peer that answers each received packet with the bytes the test gives, at
    /// once or, with Gap set, one byte every Gap milliseconds.
    /// </summary>
    public sealed class ScriptedPeer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port; the Port property reads it back after Start.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly Thread thread;
        /// <summary>
        /// Volatile so the serving thread sees a Reply or Gap that the test changes between
        /// packets.
        /// </summary>
        public volatile byte[] Reply = new byte[0];
        public volatile int Gap;
        public byte[] LastReceived = new byte[0];

        public ScriptedPeer()
        {
            listener.Start();
            // A background thread, so a Serve still blocked in Accept or Receive does not keep the
            // test process alive.
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        void Serve()
        {
            try
            {
                // Accepts one connection only; when that client closes, Receive returns 0 and the
                // loop ends.
                using (Socket s = listener.AcceptSocket())
                {
                    s.NoDelay = true;
                    byte[] buf = new byte[256];
                    int n;
                    while ((n = s.Receive(buf)) > 0)
                    {
                        byte[] got = new byte[n];
                        Array.Copy(buf, got, n);
                        LastReceived = got;
                        // With Gap 0 the whole reply goes out in one Send; otherwise a 4-byte
                        // reply with Gap 50 takes about 200 ms.
                        if (Gap == 0)
                            s.Send(Reply);
                        else
                            foreach (byte b in Reply)
                            {
                                s.Send(new[] { b });
                                Thread.Sleep(Gap);
                            }
                    }
                }
            }
            catch (Exception) { }
        }

        public void Dispose()
        {
            // Stopping the listener makes a pending AcceptSocket throw, and Serve's catch ends the
            // thread.
            listener.Stop();
        }
    }
}
