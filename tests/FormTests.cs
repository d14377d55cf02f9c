/*
 * Builds frmTTR1PhsWriter in fresh working directories and checks how it starts, which texts it
 * shows, how a language file changes them, the serial port list, the file dialog, the Done button
 * and the log file. Private controls and fields are read by reflection through tGet. Before each
 * form is made, the tests set Program's static s_strHexFile and, where needed, s_clsLang.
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
    public class FormTests
    {
        [Fact]
        public void Start_from_the_command_line_deletes_the_old_log_and_opens_the_window()
        {
            string strLog = Path.Combine(s_strBinDir, Program.c_strLogFileName);
            File.WriteAllText(strLog, "old session");

            // Runs the built program through mono with a file argument, so the real Main runs. The
            // loop waits up to 10 s for the program to delete the old log.
            Process prc = Process.Start(new ProcessStartInfo("mono", "TTR1PhsWriter.exe update.h20") { UseShellExecute = false, WorkingDirectory = s_strBinDir });
            for (int i = 0; i < 100 && File.Exists(strLog); i++)
                System.Threading.Thread.Sleep(100);
            // A process still running after 3 s has opened its window and is waiting; it is
            // killed, and the assertion below requires it not to have exited.
            bool bExited = prc.WaitForExit(3000);
            if (!bExited)
                prc.Kill();

            Assert.False(File.Exists(strLog));
            Assert.False(bExited);
        }

        [Fact]
        public void Start_shows_the_texts_and_the_file_from_the_command_line_or_the_ini_file()
        {
            string strDir = strMake_work_dir();
            // When no file is passed in, the form takes txtFileName from this OpenFile entry. The
            // second form shows that a file passed in wins over the entry.
            File.WriteAllText("FlashProg.ini", "COMPort=/dev/ttyS0\nOpenFile=/upd/last.h20\n");

            using (frmTTR1PhsWriter frm = frmShow(""))
            {
                Assert.StartsWith("Single Phase TTR Flash ROM Writer    Version: ", frm.Text);
                Assert.NotNull(frm.Icon);
                Assert.Equal("File Name", tGet<Label>(frm, "lblFileName").Text);
                Assert.Equal("Select Serial Port", tGet<Label>(frm, "lblSelSerialPort").Text);
                Assert.Equal("Program Flash", tGet<Button>(frm, "btnProgramFlash").Text);
                string strInstructions = tGet<RichTextBox>(frm, "rtxtInstructions").Text;
                Assert.StartsWith("Select the firmware file to download", strInstructions);
                Assert.Contains("This takes about 3 seconds.\n\nSelect the \"Yes\" button to get CPU type.", strInstructions);
                Assert.EndsWith("Close the Toshiba Flash Programmer.", strInstructions);
                Assert.Equal("/upd/last.h20", tGet<TextBox>(frm, "txtFileName").Text);
            }
            using (frmTTR1PhsWriter frm = frmShow(Path.Combine(strDir, "update.h20")))
            {
                Assert.Equal(Path.Combine(strDir, "update.h20"), tGet<TextBox>(frm, "txtFileName").Text);
            }
        }

        [Fact]
        public void Language_file_replaces_its_tags_and_keeps_english_for_the_rest()
        {
            string strDir = strMake_work_dir();
            // The file translates only DONE and YES, so Done shows the translation and File Name
            // keeps its English text. The "English" setting reads the en-US file name.
            File.WriteAllText("TTR1PhsWriter en-US.xml", "<TTR1PhsWriter><DONE>Fertig</DONE><YES>Ja</YES></TTR1PhsWriter>");
            Program.s_clsLang = new clsLanguage(strDir, "English");

            using (frmTTR1PhsWriter frm = frmShow(""))
            {
                Assert.Equal("Fertig", tGet<Button>(frm, "btnDone").Text);
                Assert.Equal("File Name", tGet<Label>(frm, "lblFileName").Text);
            }
            // LAST gives an empty string both with a language file loaded and from a default
            // clsLanguage, which gives English texts for ids such as DONE.
            Assert.Equal("", Program.s_clsLang.strGet_text(eLanguageID.LAST));
            Assert.Equal("", new clsLanguage().strGet_text(eLanguageID.LAST));
            Assert.Equal("Done", new clsLanguage().strGet_text(eLanguageID.DONE));
        }

        [Fact]
        public void Port_list_selects_the_first_keeps_the_selection_and_follows_a_port_that_goes()
        {
            strMake_work_dir();
            // A symlink under /dev is enough for the port list to show it.
            vLink_port("/dev/ttyUSB71");
            try
            {
                using (frmTTR1PhsWriter frm = frmShow(""))
                {
                    ComboBox cbx = tGet<ComboBox>(frm, "cbxSerialPorts");
                    // About 1 s lets the list timer tick. With nothing selected yet, the first
                    // entry is selected.
                    vPump(1000);
                    Assert.Contains("/dev/ttyUSB71", cbx.Items.Cast<string>());
                    Assert.Equal(0, cbx.SelectedIndex);

                    // A chosen port must stay selected when another port appears.
                    cbx.SelectedItem = "/dev/ttyUSB71";
                    vLink_port("/dev/ttyUSB72");
                    vPump(1000);
                    Assert.Contains("/dev/ttyUSB72", cbx.Items.Cast<string>());
                    Assert.Equal("/dev/ttyUSB71", cbx.SelectedItem);

                    // When the selected port disappears, it leaves the list and the selection
                    // falls back to index 0.
                    File.Delete("/dev/ttyUSB71");
                    vPump(1000);
                    Assert.DoesNotContain("/dev/ttyUSB71", cbx.Items.Cast<string>());
                    Assert.Equal(0, cbx.SelectedIndex);
                }
            }
            finally
            {
                File.Delete("/dev/ttyUSB71");
                File.Delete("/dev/ttyUSB72");
            }
        }

        [Fact]
        public void Select_file_puts_the_chosen_file_in_the_file_name_box()
        {
            string strDir = strMake_work_dir();
            File.WriteAllText("update.s24", "firmware");
            using (frmTTR1PhsWriter frm = frmShow(""))
            {
                string[] strFilters = null;
                // The file dialog is modal, so this timer runs during the click. It finds the
                // dialog by its title "Open", records the filter list, types the path into the
                // empty combo box and presses Open.
                Timer tmr = new Timer { Interval = 200 };
                tmr.Tick += delegate
                {
                    Form frmDlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Open");
                    if (frmDlg == null)
                        return;
                    tmr.Stop();
                    ComboBox[] cbxs = frmDlg.Controls.OfType<ComboBox>().ToArray();
                    strFilters = cbxs.First(c => c.Items.Count > 1).Items.Cast<object>().Select(o => o.ToString()).ToArray();
                    cbxs.First(c => c.Text == "").Text = Path.Combine(strDir, "update.s24");
                    frmDlg.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                };
                tmr.Start();

                tGet<Button>(frm, "btnSelectFile").PerformClick();

                Assert.Equal(Path.Combine(strDir, "update.s24"), tGet<TextBox>(frm, "txtFileName").Text);
                Assert.Equal(new[] { "HexFile (*.h20)", "SFile (*.s24)", "SFile (*.s32)" }, strFilters);
            }
        }

        [Fact]
        public void Done_closes_the_window_and_a_port_left_open()
        {
            strMake_work_dir();
            Process prcDevice = prcStart_device("42", "/dev/ttyUSB42");
            try
            {
                frmTTR1PhsWriter frm = frmShow("");
                clsCommPortNet clsSP = new clsCommPortNet("/dev/ttyUSB42");
                Assert.True(clsSP.bOpen());
                // The opened port is put into the form's private m_clsSP, so Done must close a
                // port the form did not open itself.
                frm.GetType().GetField("m_clsSP", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(frm, clsSP);

                tGet<Button>(frm, "btnDone").PerformClick();

                // Done may dispose the form or only hide it; either one passes.
                Assert.True(frm.IsDisposed || !frm.Visible);
                Assert.False(clsSP.Opened);
            }
            finally
            {
                vStop_device(prcDevice, "/dev/ttyUSB42");
            }
        }

        [Fact]
        public void Log_appends_time_stamped_lines()
        {
            strMake_work_dir();

            Program.vLog("first");
            Program.vLog("second");

            // vLog writes the log into the current working directory, one line per call.
            string[] strLines = File.ReadAllLines(Program.c_strLogFileName);
            Assert.Equal(2, strLines.Length);
            Assert.EndsWith(":  second", strLines[1]);
            // Each line starts with a time stamp followed by a colon and two spaces. Searching for
            // that two-space separator skips the colons inside the time, and the text before it
            // must parse as a date and time.
            Assert.True(DateTime.TryParse(strLines[0].Substring(0, strLines[0].IndexOf(":  ")), out DateTime dt));
        }
    }
}
