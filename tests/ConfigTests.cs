/*
 * Tests what Config holds after parsing the XML configuration, after parsing it again under a
 * comma-decimal culture, after parsing a command whose list elements are empty, after mapping
 * format letters, and after a binary save and reload. Config keeps its results in static fields,
 * so each test reloads through Repo.LoadConfig before it asserts anything.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MiriTra;
using Xunit;

namespace Tests
{
    public class ConfigTests
    {
        [Fact]
        public void ParseReadsCommandsProfilesFaultsAndFraming()
        {
            Repo.LoadConfig();

            Assert.Equal("MBX-50", Config.modelNumber);
            Assert.Equal((ushort)3, Config.protocolVersion);
            Assert.Equal(31, Config.commands.Count);
            Command setKV = Config.commands["SetKV"];
            Assert.Equal("SV", setKV.commandString);
            Assert.Equal("SV", setKV.responseString);
            Assert.Equal(4u, setKV.arguments[0].paramLen);
            Assert.Equal(2, Config.commands["GetStatus"].responses.Length);
            Assert.Equal((byte)0x02, Config.start);
            Assert.Equal((byte)0x03, Config.rstop);
            // With separatorAfterLastArg set, built frames put a separator after their last
            // argument as well, which FramingTests expects in "SV,2047,".
            Assert.True(Config.separatorAfterLastArg);

            SeasoningProfile monthly = Config.seasoningProfiles["Monthly"];
            Assert.Equal(4, monthly.steps);
            Assert.Equal(new double[] { 20, 30, 40, 45 }, monthly.KV);
            Assert.Equal(0.5, monthly.mA[3]);
            Assert.Equal(60, monthly.seconds[0]);
            Assert.True(Config.seasoningProfiles["Daily"].stayOnAfterSeasoning);
            // Fault codes are the dictionary's keys, so code 6 is looked up by key and not by
            // position.
            Assert.Equal("watchdogFault", Config.faultList[6]);

            // The file's numbers read the same where the decimal separator is a comma.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE a culture-bound double.Parse takes the dot as a group separator and
            // reads "0.1" as 1, so the asserts below fail unless Config parses with a fixed
            // culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Repo.LoadConfig();
            }
            finally
            {
                // The finally restores the thread's culture even if loading throws, so later tests
                // on this thread keep their own culture.
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal(0.1, Config.tmScaling);
            Assert.Equal(0.5, Config.seasoningProfiles["Monthly"].mA[3]);

            // Empty arguments, responses and example elements end like any other.
            string xml = "<configuration><commands><command><name>Ping</name><commandString>PG</commandString>"
                + "<arguments/><responses/><example/></command></commands></configuration>";
            // Parsing runs on a pool thread and gets 10 s, so a parser that loops on self-closing
            // elements fails the test instead of hanging it.
            Task<bool> parse = Task.Run(() => Config.Parse(new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes(xml)))));
            Assert.True(parse.Wait(10000));
            Assert.Empty(Config.commands["Ping"].arguments);
            Assert.Empty(Config.commands["Ping"].responses);
        }

        [Fact]
        public void CmdFormatMapsLettersAndSkipsUnknownOnes()
        {
            // The list starts with a CmdEnd entry that is absent from the result, so
            // ParseCmdFormat replaces the list's contents. The unknown letter x gives no entry,
            // and the six letters left map in order.
            List<Config.CmdParts> list = new List<Config.CmdParts> { Config.CmdParts.CmdEnd };
            Config.ParseCmdFormat("PxCsAIE", list);
            Assert.Equal(new[] { Config.CmdParts.CmdPreamble, Config.CmdParts.CmdString, Config.CmdParts.CmdSeparatorArgs,
                Config.CmdParts.CmdArgs, Config.CmdParts.CmdIntegrity, Config.CmdParts.CmdEnd }, list.ToArray());
        }

        [Fact]
        public void BinaryRoundTripKeepsTheConfigurationAndRefusesABadChecksum()
        {
            string dir = Repo.TempDir();
            string shv = Path.Combine(dir, "Monoblock.shv");
            Repo.LoadConfig();
            Config.SaveBinary(shv);

            // Changing a field after saving shows that LoadBinary overwrites it from the file.
            Config.modelNumber = "changed";
            Assert.True(Config.LoadBinary(shv));
            Assert.Equal("MBX-50", Config.modelNumber);
            Assert.Equal("CS-MBX-0003", Config.partNumber);
            Assert.Equal(31, Config.commands.Count);
            Assert.Equal("Programs the kV setpoint in counts.", Config.commands["SetKV"].commandDescription);
            Assert.Equal(4u, Config.commands["SetKV"].arguments[0].paramLen);
            Assert.Equal(new double[] { 10, 20, 30, 40, 45 }, Config.seasoningProfiles["NewTube"].KV);
            // This value is compared to two decimal places, unlike the exact mA check after the
            // XML parse.
            Assert.Equal(0.3, Config.seasoningProfiles["Weekly"].mA[0], 2);
            Assert.Equal(11, Config.faultList.Count);
            Assert.Equal(6, Config.serialResponse.Count);
            Assert.Equal(0.1, Config.tmScaling);

            byte[] data = File.ReadAllBytes(shv);
            // XOR with 0x01 flips one bit of byte 10, so the stored checksum no longer matches the
            // contents and LoadBinary must report false.
            data[10] ^= 0x01;
            File.WriteAllBytes(shv, data);
            Assert.False(Config.LoadBinary(shv));
        }
    }
}
