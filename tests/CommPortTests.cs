using System.Diagnostics;
using Xunit;
using static TTR1PhsWriter.Tests.clsTestHelper;

namespace TTR1PhsWriter.Tests
{
    public class CommPortTests
    {
        [Fact]
        public void Write_and_read_through_the_instrument_return_the_byte_sent()
        {
            Process prcDevice = prcStart_device("42", "/dev/ttyUSB42");
            try
            {
                clsCommPortNet clsSP = new clsCommPortNet("/dev/ttyUSB42");

                Assert.False(clsSP.bRead(100));
                Assert.True(clsSP.bOpen(), clsSP.Error);
                Assert.True(clsSP.bWrite(new byte[] { 0x41 }));
                Assert.True(clsSP.bRead(500));
                Assert.Equal("A", clsSP.DataIn);
                Assert.True(clsSP.bClose());
                Assert.False(clsSP.Opened);
            }
            finally
            {
                vStop_device(prcDevice, "/dev/ttyUSB42");
            }
        }

        [Fact]
        public void Silent_instrument_and_missing_port_return_false()
        {
            Process prcDevice = prcStart_device("22", "/dev/ttyUSB22");
            try
            {
                clsCommPortNet clsSP = new clsCommPortNet("/dev/ttyUSB22");
                Assert.True(clsSP.bOpen(), clsSP.Error);
                Assert.True(clsSP.bWrite(new byte[] { 0x86 }));
                Assert.False(clsSP.bRead(300));
                clsSP.bClose();

                clsSP = new clsCommPortNet("/dev/ttyUSB_missing");
                Assert.False(clsSP.bOpen());
                Assert.False(string.IsNullOrEmpty(clsSP.Error));
            }
            finally
            {
                vStop_device(prcDevice, "/dev/ttyUSB22");
            }
        }
    }
}
