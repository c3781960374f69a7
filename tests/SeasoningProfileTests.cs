/*
 * Tests SeasoningProfile's reading and writing through streams. A two-step profile written to
 * memory must read back the same into an empty profile. Malformed, short or empty text must be
 * refused with no steps kept, and a stream that cannot be written must be reported as failure.
 */
using System.IO;
using System.Text;
using MiriTra;
using Xunit;

namespace Tests
{
    public class SeasoningProfileTests
    {
        [Fact]
        public void WrittenProfileReadsBackIntoAnEmptyOne()
        {
            SeasoningProfile sp = new SeasoningProfile(2);
            sp.KV[0] = 12.5; sp.mA[0] = 0.25; sp.seconds[0] = 30;
            sp.KV[1] = 40; sp.mA[1] = 0.5; sp.seconds[1] = 90;
            MemoryStream ms = new MemoryStream();
            Assert.True(sp.WriteToFile(ms));

            SeasoningProfile back = new SeasoningProfile(0);
            // Reading from a new stream over the written bytes starts at position 0, whatever the
            // position left by writing.
            Assert.True(back.ReadFromFile(new MemoryStream(ms.ToArray())));
            Assert.Equal(2, back.steps);
            Assert.Equal(new[] { 12.5, 40 }, back.KV);
            Assert.Equal(new[] { 0.25, 0.5 }, back.mA);
            Assert.Equal(new[] { 30, 90 }, back.seconds);
        }

        /// <summary>
        /// Cases: a field that is not a number on the second line, a line with only two fields, and
        /// empty text.
        /// </summary>
        [Theory]
        [InlineData("10,0.1,30\nten,0.2,30\n")]
        [InlineData("10,0.1\n")]
        [InlineData("")]
        public void BadOrEmptyFileIsRefused(string text)
        {
            SeasoningProfile sp = new SeasoningProfile(0);
            Assert.False(sp.ReadFromFile(new MemoryStream(Encoding.ASCII.GetBytes(text))));
            // Even when an earlier line parsed, a refused read leaves the step count at 0.
            Assert.Equal(0, sp.steps);
        }

        [Fact]
        public void UnwritableStreamIsReported()
        {
            SeasoningProfile sp = new SeasoningProfile(1);
            // A MemoryStream made with writable set to false refuses writes, and WriteToFile
            // returns false rather than throwing.
            Assert.False(sp.WriteToFile(new MemoryStream(new byte[0], false)));
        }
    }
}
