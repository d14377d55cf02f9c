/*
 * Drives the Program Flash button of frmTTR1PhsWriter from start to end. A device script answers
 * as the CPU on a serial link, and lstAnswer clicks through the message boxes. The tests then
 * check the status text, the rewritten FlashProg.ini, the log and the private m_bPgmRunning flag,
 * which they read by reflection. Each test first makes a fresh working directory, because the INI
 * files and FlashProg.exe are taken from the current directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static TTR1PhsWriter.Tests.clsTestHelper;

namespace TTR1PhsWriter.Tests
{
    public class FlashTests
    {
        /// <summary>
        /// vLink_port turns this path into a symlink to /dev/null, so the port list shows it but it
        /// cannot be opened as a serial port.
        /// </summary>
        const string c_strFakePort = "/dev/ttyUSB70";

        // Selects strPort once the port list timer has listed it and presses Program Flash,
        // answering the boxes with strButtons; returns the boxes shown.
        static System.Collections.Generic.List<string> lstFlash(frmTTR1PhsWriter frm, string strPort, params string[] strButtons)
        {
            // cbxSerialPorts is filled by the form's port list timer, so the pump waits up to 2 s
            // for strPort to appear. A null strPort ends the wait at once and keeps the current
            // selection.
            ComboBox cbx = tGet<ComboBox>(frm, "cbxSerialPorts");
            vPump(2000, () => strPort == null || cbx.Items.Contains(strPort));
            if (strPort != null)
                cbx.SelectedItem = strPort;
            // The answering timer must be running before the click, because the boxes are shown
            // during PerformClick and the click returns only after they close.
            var lstBoxes = lstAnswer(strButtons);
            tGet<Button>(frm, "btnProgramFlash").PerformClick();
            return lstBoxes;
        }

        /// <summary>
        /// Runs once for each CPU id, each on its own link, so the CPU-specific INI file written
        /// below is the one that must end up in FlashProg.ini.
        /// </summary>
        [Theory]
        [InlineData("42", "/dev/ttyUSB42")]
        [InlineData("22", "/dev/ttyUSB22")]
        public void Flash_probes_the_cpu_rewrites_the_ini_files_and_runs_the_programmer(string strCpu, string strPort)
        {
            string strDir = strMake_work_dir();
            string strHex = Path.Combine(strDir, "update.h20");
            File.WriteAllText(strHex, "firmware");
            // This INI has a comment line, a Baud line and old port and file values. The assertion
            // below expects FlashProg.ini to be this text with only COMPort and OpenFile replaced
            // and every other line kept in order.
            File.WriteAllText("FlashProg_" + strCpu + ".ini", "; CPU " + strCpu + "\nCOMPort=COM1\nOpenFile=old.h20\nBaud=9600\n");
            Process prcDevice = prcStart_device(strCpu, strPort);
            try
            {
                using (frmTTR1PhsWriter frm = frmShow(strHex))
                {
                    // Two Yes answers: the first to the box that asks for the microprocessor to be
                    // turned off and on, and the second to the follow-up instruction box.
                    var lstBoxes = lstFlash(frm, strPort, "Yes", "Yes");

                    Assert.Equal(2, lstBoxes.Count);
                    Assert.StartsWith("Instructions|Turn microprocessor OFF and then ON", lstBoxes[0]);
                    Assert.StartsWith("Instructions|THIS IS THE SECOND TIME", lstBoxes[1]);
                    // The CPU id the device answers with ends the status text; for example, strCpu
                    // "42" gives a text ending in ": 42".
                    Assert.Equal("Toshiba CPU: " + strCpu, tGet<TextBox>(frm, "txtStatus").Text);
                    Assert.Equal("; CPU " + strCpu + "\nCOMPort=" + strPort + "\nOpenFile=" + strHex + "\nBaud=9600\n", File.ReadAllText("FlashProg.ini"));
                    // The flag is still set right after the click, because the started programmer
                    // has not yet exited; the pump below waits for it to clear.
                    Assert.True(tGet<bool>(frm, "m_bPgmRunning"));

                    // a second press while the programmer runs only shows the notice
                    lstBoxes = lstAnswer("Ok");
                    tGet<Button>(frm, "btnProgramFlash").PerformClick();
                    // The notice box has an empty title, so its recorded text starts with the
                    // separator.
                    Assert.Equal("|Please wait until the TTR has been updated.|Ok", lstBoxes[0]);

                    // Waits up to 15 s for the form to see the programmer exit and clear the flag.
                    vPump(15000, () => !tGet<bool>(frm, "m_bPgmRunning"));
                    Assert.False(tGet<bool>(frm, "m_bPgmRunning"));
                    Assert.Contains("Starting the Toshiba Flash Programmer", strLog());
                    Assert.Contains("Toshiba flash programmer exited", strLog());

                    // the port list timer runs again
                    vLink_port(c_strFakePort);
                    // A link made only after the programmer exited must be listed within 1.5 s,
                    // which shows the port list timer was started again. Deleting the link right
                    // after does not change the items, since no timer tick runs before the check.
                    vPump(1500);
                    File.Delete(c_strFakePort);
                    Assert.Contains(c_strFakePort, tGet<ComboBox>(frm, "cbxSerialPorts").Items.Cast<string>());
                }
            }
            finally
            {
                vStop_device(prcDevice, strPort);
            }
        }

        /// <summary>
        /// The first press is refused at the first question. The second press targets the /dev/null
        /// link, whose open fails before any question is asked.
        /// </summary>
        [Fact]
        public void Flash_stops_at_no_and_at_a_port_that_cannot_be_opened()
        {
            string strDir = strMake_work_dir();
            string strHex = Path.Combine(strDir, "update.h20");
            File.WriteAllText(strHex, "firmware");
            Process prcDevice = prcStart_device("42", "/dev/ttyUSB42");
            vLink_port(c_strFakePort);
            try
            {
                using (frmTTR1PhsWriter frm = frmShow(strHex))
                {
                    var lstBoxes = lstFlash(frm, "/dev/ttyUSB42", "No");
                    Assert.Single(lstBoxes);
                    // A No must leave the port closed.
                    Assert.False(tGet<clsCommPortNet>(frm, "m_clsSP").Opened);
                    // The INI is rewritten with the selected port and file before the first
                    // question, so even a No leaves them in it.
                    Assert.Equal("COMPort=/dev/ttyUSB42\nOpenFile=" + strHex + "\n", File.ReadAllText("FlashProg.ini"));

                    lstBoxes = lstFlash(frm, c_strFakePort, "Ok");
                    // The open fails at once, so the first box shown is already the error.
                    Assert.StartsWith("ERROR|Error opening serial port:", lstBoxes[0]);
                    Assert.DoesNotContain("Starting the Toshiba", strLog());
                    // The No from the first press is logged, while no start of the programmer is.
                    Assert.Contains("user chose: No", strLog());
                }
            }
            finally
            {
                File.Delete(c_strFakePort);
                vStop_device(prcDevice, "/dev/ttyUSB42");
            }
        }

        [Fact]
        public void Flash_reports_a_programmer_that_cannot_be_started()
        {
            string strDir = strMake_work_dir();
            string strHex = Path.Combine(strDir, "update.h20");
            File.WriteAllText(strHex, "firmware");
            // With FlashProg.exe removed from the working directory, the start fails after both
            // Yes answers, so the third box is the start error.
            File.Delete("FlashProg.exe");
            Process prcDevice = prcStart_device("22", "/dev/ttyUSB22");
            try
            {
                using (frmTTR1PhsWriter frm = frmShow(strHex))
                {
                    var lstBoxes = lstFlash(frm, "/dev/ttyUSB22", "Yes", "Yes", "Ok");

                    Assert.StartsWith("ERROR|Error starting Toshiba flash programmer.", lstBoxes[2]);
                    Assert.False(tGet<bool>(frm, "m_bPgmRunning"));
                    // A failed start must clear the running flag and leave the port list timer
                    // running.
                    Assert.True(tGet<Timer>(frm, "tmrSerialPortLst").Enabled);
                }
            }
            finally
            {
                vStop_device(prcDevice, "/dev/ttyUSB22");
            }
        }

        /// <summary>
        /// Triggers the checks in order: empty file name, missing file, no port selected,
        /// unreadable FlashProg.ini. Each step removes the previous fault, so only the next check
        /// can fail.
        /// </summary>
        [Fact]
        public void Flash_checks_the_file_the_port_and_the_ini_file_before_it_starts()
        {
            string strDir = strMake_work_dir();
            vLink_port(c_strFakePort);
            using (frmTTR1PhsWriter frm = frmShow(""))
            {
                // frmShow("") can still fill txtFileName from the OpenFile entry of FlashProg.ini,
                // so the box is cleared here.
                tGet<TextBox>(frm, "txtFileName").Text = "";
                Assert.Equal("ERROR|A file has not been selected.\nPlease select a file.|Ok", lstFlash(frm, null, "Ok")[0]);

                tGet<TextBox>(frm, "txtFileName").Text = Path.Combine(strDir, "missing.h20");
                Assert.StartsWith("ERROR|The selected file doesn't exist.", lstFlash(frm, null, "Ok")[0]);

                // Any existing file passes the file check; FlashProg.ini in strDir is used only
                // because it exists.
                tGet<TextBox>(frm, "txtFileName").Text = Path.Combine(strDir, "FlashProg.ini");
                tGet<ComboBox>(frm, "cbxSerialPorts").SelectedIndex = -1;
                // The timer is stopped so that it cannot select a port again before the click.
                tGet<Timer>(frm, "tmrSerialPortLst").Stop();
                Assert.StartsWith("ERROR|A serial port has not been selected.", lstFlash(frm, null, "Ok")[0]);

                tGet<Timer>(frm, "tmrSerialPortLst").Start();
                File.Move("FlashProg.ini", "FlashProg.old");
                // The renamed file still exists, so the file check passes, and only reading
                // FlashProg.ini, now moved away, fails.
                tGet<TextBox>(frm, "txtFileName").Text = Path.Combine(strDir, "FlashProg.old");
                Assert.StartsWith("ERROR|Error reading INI file: FlashProg.ini", lstFlash(frm, c_strFakePort, "Ok")[0]);
                Assert.DoesNotContain("Starting the Toshiba", strLog());
            }
            File.Delete(c_strFakePort);
        }
    }
}
