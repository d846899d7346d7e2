/*
 * Checks that Tracer.WriteLine writes a bracketed line followed by the message, while Write adds
 * only the bare text. Both go to trace/trace.txt under the working directory.
 */
using System;
using System.IO;
using Xunit;

namespace UFIDA.Retail.Utility.Tests
{
    public class TracerTests
    {
        [Fact]
        public void WriteLineAppendsTimestampedEntryAndWriteTheBareText()
        {
            string path = Path.GetFullPath("trace/trace.txt");
            if (File.Exists(path)) {
                File.Delete(path);
            }
            Tracer.WriteLine("merged");
            Tracer.Write("bare");
            string[] lines = File.ReadAllLines(path);
            Assert.StartsWith("[", lines[0]);
            Assert.EndsWith("]", lines[0]);
            Assert.Equal("merged", lines[1]);
            Assert.Equal("bare", lines[2]);
        }
    }
}
