/*
 * Checks the frames Comms.BuildCommand writes and how SendCommand decodes replies, against frames
 * built by hand with Frame and Checksum. The SendCommand tests connect over TCP to a ScriptedPeer
 * on the loopback address. Its Reply is set before each call, and its LastReceived is compared
 * with the expected request.
 */
using System.Text;
using MiriTra;
using Xunit;

namespace Tests
{
    public class FramingTests
    {
        /// <summary>
        /// Worked example for "VR" plus stop byte: 0x56 + 0x52 + 0x03 = 0xAB; 0x100 - 0xAB = 0x55;
        /// masking with 0x7F keeps 0x55, and bit 6 is already set, so the byte is 0x55 ('U'). In
        /// C#, &amp; binds tighter than |, so bit 6 is set after the mask.
        /// </summary>
        static byte Checksum(string body)
        {
            // The unit's rule: 0x100 minus the byte sum (after the start byte, with the stop byte), low 7 bits, bit 6 set.
            int sum = 0;
            foreach (char c in body) sum += c;
            return (byte)((0x100 - sum) & 0x7F | 0x40);
        }

        /// <summary>
        /// Gives start byte 0x02, the body, the checksum over body plus 0x03, then 0x03, which is
        /// body length plus 3 bytes. Frame("VR") is 02 56 52 55 03.
        /// </summary>
        static byte[] Frame(string body)
        {
            byte[] frame = new byte[body.Length + 3];
            frame[0] = 0x02;
            Encoding.ASCII.GetBytes(body).CopyTo(frame, 1);
            frame[body.Length + 1] = Checksum(body + "\x03");
            frame[body.Length + 2] = 0x03;
            return frame;
        }

        [Fact]
        public void BuildCommandFramesArgumentsAndChecksum()
        {
            Repo.LoadConfig();
            byte[] buf = new byte[128];
            int n = Comms.BuildCommand(Config.commands["SetKV"], new[] { "2047" }, buf, Config.serialFormat);
            // The trailing comma comes from the configuration's separatorAfterLastArg. A command
            // with no arguments, such as GetKV below, gets no separator at all.
            Assert.Equal(Frame("SV,2047,"), buf.Take(n));

            n = Comms.BuildCommand(Config.commands["GetKV"], new string[0], buf, Config.serialFormat);
            Assert.Equal(Frame("VR"), buf.Take(n));
        }

        [Fact]
        public void SendCommandDecodesFieldsAndRefusesBadChecksumsAndShortReplies()
        {
            Repo.LoadConfig();
            using (ScriptedPeer peer = new ScriptedPeer())
            {
                Comms comms = new Comms();
                Assert.Equal(CommResult.CmdGood, comms.Connect(Comms.IP(127, 0, 0, 1), peer.Port));

                // A good reply carries the response string and both GetStatus fields, each
                // followed by a separator.
                peer.Reply = Frame("ST,1,0,");
                Assert.Equal(CommResult.CmdGood, comms.SendCommand("GetStatus"));
                Assert.Equal(Frame("ST"), peer.LastReceived);
                Assert.Equal("1", comms.GetReceivedData()[0]);
                Assert.Equal("0", comms.GetReceivedData()[1]);

                byte[] bad = Frame("ST,0,1,");
                // This flips the low bit of the checksum byte, which sits just before the stop
                // byte.
                bad[bad.Length - 2] ^= 0x01;
                peer.Reply = bad;
                Assert.Equal(CommResult.CmdErr, comms.SendCommand("GetStatus"));

                // One field where GetStatus defines two makes the reply short, so SendCommand
                // reports CmdErr.
                peer.Reply = Frame("ST,1,");
                Assert.Equal(CommResult.CmdErr, comms.SendCommand("GetStatus"));

                peer.Reply = Frame("FW,");
                Assert.Equal(CommResult.CmdErr, comms.SendCommand("GetFirmwareRev"));
                comms.Disconnect();
            }
        }

        [Fact]
        public void StartAndStopStringsFrameAndDecode()
        {
            Repo.LoadConfig();
            // Config is static, so these strings frame every later command in the process until
            // the finally sets them back to null.
            Config.startString = Config.respStartString = "@";
            Config.stopString = Config.respStopString = "\r\n";
            try
            {
                byte[] buf = new byte[128];
                int n = Comms.BuildCommand(Config.commands["SetKV"], new[] { "2047" }, buf, Config.serialFormat);
                // Only the first character of the stop string counts in the checksum.
                Assert.Equal("@SV,2047," + (char)Checksum("SV,2047,\r") + "\r\n", Encoding.ASCII.GetString(buf, 0, n));

                using (ScriptedPeer peer = new ScriptedPeer())
                {
                    Comms comms = new Comms();
                    comms.Connect(Comms.IP(127, 0, 0, 1), peer.Port);
                    // In the reply as in the request, only "\r" of the "\r\n" stop string enters
                    // the checksum.
                    peer.Reply = Encoding.ASCII.GetBytes("@ST,1,0," + (char)Checksum("ST,1,0,\r") + "\r\n");
                    Assert.Equal(CommResult.CmdGood, comms.SendCommand("GetStatus"));
                    Assert.Equal("0", comms.GetReceivedData()[1]);
                    // The same reply with a start character other than "@" is refused.
                    peer.Reply = Encoding.ASCII.GetBytes("#ST,1,0," + (char)Checksum("ST,1,0,\r") + "\r\n");
                    Assert.Equal(CommResult.CmdErr, comms.SendCommand("GetStatus"));

                    // A one-character stop string right after the last field, in a response without checksum.
                    Config.stopString = Config.respStopString = "\r";
                    // This rewrites the TCP response format without I. The reply below therefore
                    // has no checksum byte, and "\r" follows the last field with no separator.
                    Config.ParseCmdFormat("PCsAE", Config.ipResponse);
                    peer.Reply = Encoding.ASCII.GetBytes("@ST,0,1\r");
                    Assert.Equal(CommResult.CmdGood, comms.SendCommand("GetStatus"));
                    Assert.Equal("1", comms.GetReceivedData()[1]);
                    comms.Disconnect();
                }
            }
            finally
            {
                Config.startString = Config.respStartString = Config.stopString = Config.respStopString = null;
            }
        }

        [Fact]
        public void ArgumentErrorsAreCaughtBeforeSending()
        {
            Repo.LoadConfig();
            Comms comms = new Comms();
            // Only GetKV, which takes no arguments, reaches the connection check. The SetKV calls
            // fail with CmdErr on their arguments although nothing is connected, so arguments are
            // checked first.
            Assert.Equal(CommResult.CmdNotConnected, comms.SendCommand("GetKV"));
            Assert.Equal(CommResult.CmdErr, comms.SendCommand("SetKV", "1,2"));
            // SetKV's argument has paramLen 4 in this configuration, while "12" has two
            // characters.
            Assert.Equal(CommResult.CmdErr, comms.SendCommand("SetKV", "12"));
            // An argument array shorter than the command's argument list and an unknown command
            // name both give CmdNotSupported rather than CmdErr.
            Assert.Equal(CommResult.CmdNotSupported, comms.SendCommand(Config.commands["SetKV"], new string[0]));
            Assert.Equal(CommResult.CmdNotSupported, comms.SendCommand("NoSuchCommand"));
        }
    }

    static class ByteArrayExtensions
    {
        /// <summary>
        /// Copies the first n bytes of a buffer, and Array.Copy throws if n exceeds the buffer's
        /// length. System.Linq is not imported in this file, so Take on a byte array binds here.
        /// </summary>
        public static byte[] Take(this byte[] buf, int n)
        {
            byte[] r = new byte[n];
            System.Array.Copy(buf, r, n);
            return r;
        }
    }
}
