using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MMessageBox;
using TTR1PhsWriter;

// The tests share the working directory, Program's statics and /dev, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TTR1PhsWriter.Tests
{
    static class clsTestHelper
    {
        public static readonly string s_strBinDir = AppDomain.CurrentDomain.BaseDirectory;

        // A fresh working directory holding the INI files and the programmer stand-in, with the
        // language read as Main reads it.
        public static string strMake_work_dir()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "ttr1_" + Guid.NewGuid().ToString("N"));

            Directory.CreateDirectory(strDir);
            foreach (string strFile in new[] { "FlashProg.ini", "FlashProg_22.ini", "FlashProg_42.ini", "FlashProg.exe" })
                File.Copy(Path.Combine(s_strBinDir, strFile), Path.Combine(strDir, strFile));
            Environment.CurrentDirectory = strDir;
            Program.s_clsLang = new clsLanguage(strDir, "English");
            return strDir;
        }

        public static frmTTR1PhsWriter frmShow(string strHexFile)
        {
            Program.s_strHexFile = strHexFile;
            frmTTR1PhsWriter frm = new frmTTR1PhsWriter();
            frm.Show();
            return frm;
        }

        public static T tGet<T>(object obj, string strField)
        {
            return (T)obj.GetType().GetField(strField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
        }

        // Lets the form's timers and events run for iMs milliseconds, or until bDone is true.
        public static void vPump(int iMs, Func<bool> bDone = null)
        {
            DateTime dtEnd = DateTime.Now.AddMilliseconds(iMs);
            while (DateTime.Now < dtEnd && (bDone == null || !bDone()))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static System.Drawing.Rectangle s_rctLastBox;   // where the last box answered stood

        // Answers the message boxes as they open, one button text (null: closed without a button)
        // a box, and returns "title|message|buttons" of each box answered.
        public static List<string> lstAnswer(params string[] strButtons)
        {
            List<string> lstBoxes = new List<string>();
            Queue<string> queReplies = new Queue<string>(strButtons);
            System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer();

            tmr.Interval = 100;
            tmr.Tick += delegate
            {
                MMsgBox clsMB = Application.OpenForms.OfType<MMsgBox>().FirstOrDefault(f => f.Visible);
                if (clsMB == null || queReplies.Count == 0)
                    return;
                string strReply = queReplies.Dequeue();
                s_rctLastBox = clsMB.Bounds;
                lstBoxes.Add(clsMB.Text + "|" + string.Join("|", clsMB.Controls.Cast<Control>().Select(c => c.Text)));
                if (strReply == null)
                    clsMB.Close();
                else
                    clsMB.Controls.OfType<Button>().First(b => b.Text == strReply).PerformClick();
                if (queReplies.Count == 0)
                    tmr.Stop();
            };
            tmr.Start();
            return lstBoxes;
        }

        // The TTR stand-in (stubs/ttr/ttr_device.sh) answering as CPU 42 or 22 on strLink.
        public static Process prcStart_device(string strCpu, string strLink)
        {
            string strScript = Path.Combine(s_strBinDir, "..", "..", "..", "..", "stubs", "ttr", "ttr_device.sh");
            Process prc = Process.Start(new ProcessStartInfo("bash", "\"" + strScript + "\" " + strCpu + " " + strLink) { UseShellExecute = false });

            for (int i = 0; i < 100 && !File.Exists(strLink); i++)
                Thread.Sleep(100);
            Thread.Sleep(200);
            return prc;
        }

        public static void vStop_device(Process prc, string strLink)
        {
            // SIGTERM, so the script's trap ends socat and removes the link
            Process.Start("kill", prc.Id.ToString()).WaitForExit();
            prc.WaitForExit();
            for (int i = 0; i < 50 && File.Exists(strLink); i++)
                Thread.Sleep(100);
        }

        // A port that the list shows but that can't be opened as a serial port.
        public static void vLink_port(string strLink)
        {
            Process.Start("ln", "-sf /dev/null " + strLink).WaitForExit();
        }

        public static string strLog()
        {
            return File.Exists(Program.c_strLogFileName) ? File.ReadAllText(Program.c_strLogFileName) : "";
        }
    }
}
