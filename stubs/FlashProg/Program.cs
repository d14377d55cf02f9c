// Stand-in for the Toshiba Flash Programmer (FlashProg.exe), a Windows program that can't be had
// here. Like the real one it is started with no arguments and takes its settings from FlashProg.ini
// in its working directory; it prints the serial port and the update file found there and exits.
using System;
using System.IO;

namespace FlashProg
{
    static class Program
    {
        static void Main()
        {
            string strPort = "";
            string strFile = "";

            foreach (string strLine in File.ReadAllLines("FlashProg.ini"))
            {
                if (strLine.StartsWith("COMPort="))
                    strPort = strLine.Substring("COMPort=".Length);
                else if (strLine.StartsWith("OpenFile="))
                    strFile = strLine.Substring("OpenFile=".Length);
            }
            Console.WriteLine("Toshiba Flash Programmer stand-in: serial port " + strPort + ", update file " + strFile);
        }
    }
}
