using System;
using System.Windows.Forms;
using System.IO;

namespace TTR1PhsWriter
{
    static class Program
    {
        public static clsLanguage s_clsLang = null;     // used to handle the language
        public const string c_strLogFileName = "TTR1Phs_update_Log.txt";    // log file name

        // this will be the hex file name if the application was started from double clicking the hex file;
        // the file is taken from Environment.GetCommandLineArgs()[1]
        //
        public static string s_strHexFile = "";
     
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {

            // The log is started fresh on each launch, so it only holds the current session.
            if (File.Exists(c_strLogFileName))
            {
                File.Delete(c_strLogFileName);
            }

            s_clsLang = new clsLanguage(Directory.GetCurrentDirectory(), "English");


            // get the command line
            //
            String[] strArgs = Environment.GetCommandLineArgs();

            if (strArgs.Length > 1)
            {
                // found command line with ttr1 update file name

                s_strHexFile = Path.Combine(Environment.CurrentDirectory, strArgs[1]);
            }
            else
            {

                s_strHexFile = "";
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmTTR1PhsWriter());
        }


        // log the string with time and date to the log file
        public static void vLog(String strLog)
        {

            // Each call opens the log in append mode and closes it, so entries are on disk even if
            // the program ends abruptly.
            strLog = strLog.Insert(0, DateTime.Now.ToString() + ":  ");

            StreamWriter sw = new StreamWriter(c_strLogFileName, true);
            sw.WriteLine(strLog);
            sw.Close();
            sw.Dispose();

        }
    }
}
