/*
 * Checks clsCommPortNet against the serial device that prcStart_device puts on a link. Reading
 * before opening fails, a written byte is read back, and closing clears Opened. A port path with
 * no link behind it fails to open and leaves a non-empty Error.
 */
using System.Diagnostics;
using Xunit;
using static TTR1PhsWriter.Tests.clsTestHelper;

namespace TTR1PhsWriter.Tests
{
    public class CommPortTests
    {
        [Fact]
        public void Write_and_read_return_the_byte_sent_and_a_missing_port_leaves_its_error()
        {
            Process prcDevice = prcStart_device("42", "/dev/ttyUSB42");
            try
            {
                clsCommPortNet clsSP = new clsCommPortNet("/dev/ttyUSB42");

                Assert.False(clsSP.bRead(100));
                Assert.True(clsSP.bOpen(), clsSP.Error);
                Assert.True(clsSP.bWrite(new byte[] { 0x41 }));
                // Expects the device to answer the written 0x41 with that byte, which DataIn holds
                // as the text "A".
                Assert.True(clsSP.bRead(500));
                Assert.Equal("A", clsSP.DataIn);
                Assert.True(clsSP.bClose());
                Assert.False(clsSP.Opened);

                // No link of this name is ever made, so bOpen must fail.
                clsSP = new clsCommPortNet("/dev/ttyUSB_missing");
                Assert.False(clsSP.bOpen());
                Assert.False(string.IsNullOrEmpty(clsSP.Error));
            }
            finally
            {
                vStop_device(prcDevice, "/dev/ttyUSB42");
            }
        }
    }
}
