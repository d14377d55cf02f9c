/*
 * Drives the flash update from the main window. The user picks an update file and a serial port,
 * and the Program Flash click rewrites the INI files, talks to the target over the port and then
 * launches the external FlashProg.exe. A 500 ms timer keeps the port list in step with the ports
 * present; it is stopped while the external programmer runs and restarted by the process Exited
 * handler. The field m_bPgmRunning is shared by the click handler, the launcher and the Exited
 * handler, and it blocks a second launch. User-facing text comes from Program.s_clsLang, and
 * errors go to both the log file and a message box through vReport_error.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using System.IO.Ports;
using MMessageBox;

namespace TTR1PhsWriter
{
    public partial class frmTTR1PhsWriter : Form
    {
        /// <summary>
        /// Started by vStart_Toshiba_flash_programmer with shell execute; the working directory set
        /// there is where it is looked for.
        /// </summary>
        public const string c_strToshibaFlashProgName   = "FlashProg.exe";
        /// <summary>
        /// The INI file the external programmer reads. It is first rewritten with port and file,
        /// then overwritten with a copy of one of the two templates below just before launch.
        /// </summary>
        public const string c_strFlashProgINI           = "FlashProg.ini";
        /// <summary>
        /// Template chosen when bRead(500) returns false after the probe byte is written.
        /// </summary>
        public const string c_strToshibaFlashProgINIFile22 = "FlashProg_22.ini";
        /// <summary>
        /// Template chosen when bRead(500) returns true after the probe byte is written.
        /// </summary>
        public const string c_strToshibaFlashProgINIFile42 = "FlashProg_42.ini";
        /// <summary>
        /// Keys are matched as substrings anywhere in a line, and the value is taken to start one
        /// character past the key. For example, in COMPort=COM1 the value starts right after the
        /// equals sign.
        /// </summary>
        public const string c_strINIEntrySerialPort     = "COMPort";
        /// <summary>
        /// Read by strGet_last_hex_file_name at start-up and rewritten by bUpdate_ini_file on every
        /// Program Flash click.
        /// </summary>
        public const string c_strINIEntryFile           = "OpenFile";

        /// <summary>
        /// Applied to the port object only after FlashProg.ini is updated, and before the first of
        /// its two bOpen calls.
        /// </summary>
        public const Int32 c_iBaudRate = 9600;
        public const Int32 c_iDataBits = 8;
        public const StopBits c_sbStopbits = StopBits.One;
        public const Parity   c_pParity    = Parity.None;
        public const bool c_bDTREnable = true;      // pin 4 on 9 pin serial port

        #region Constructor

        /// <summary>
        /// Created anew with the chosen port name on each Program Flash click that passes the file
        /// and port checks. It is null until then, which is why FormClosing tests for null.
        /// </summary>
        clsCommPortNet m_clsSP;
        /// <summary>
        /// True from just before the external programmer starts until its Exited event. While it is
        /// true, Program Flash only shows a wait message and the port list timer stays stopped.
        /// </summary>
        bool m_bPgmRunning;

        public frmTTR1PhsWriter()
        {
            InitializeComponent();
        }
#endregion
        #region Form events
        // Load
        //
        private void frmTTR1PhsWriter_Load(object sender, EventArgs e)
        {
            // Sets all texts first. The timer is then enabled; a WinForms timer ticks first after
            // one 500 ms interval, so the combo box starts empty.
            vSet_text();

            tmrSerialPortLst.Enabled = true;
            tmrSerialPortLst.Start();

            // A file given on the command line wins. Otherwise the OpenFile value from
            // FlashProg.ini is shown, which is empty if that file cannot be read or has no such
            // line.
            if ( Program.s_strHexFile == "" )
            {
                txtFileName.Text = strGet_last_hex_file_name();
            }
            else
            {
                txtFileName.Text = Program.s_strHexFile;
            }

        }
        // Form Closing
        // 
        private void frmTTR1PhsWriter_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The timer is stopped first so that a tick cannot refill the combo box while the form
            // is closing.
            tmrSerialPortLst.Enabled = false;
            tmrSerialPortLst.Stop();

            // m_clsSP is null before the first Program Flash click. A failed close here is only
            // logged, with no message box, and the form closes regardless.
            if ( (m_clsSP != null) && (m_clsSP.Opened) )
            {
                if (!m_clsSP.bClose())
                {
                    Program.vLog(Program.s_clsLang.strGet_text(eLanguageID.ERR_CLOSE_SERIAL_PORT) + "\n" + m_clsSP.Error);
                }
            }
           
        }
#endregion
        #region Timer
        // Serial Port Timer
        // 

        private void tmrSerialPortLst_Tick(object sender, EventArgs e)
        {
            // Stays empty when the combo box had no items, so the refilled list then selects index
            // 0.
            string strSelected = "";

            // search for existing serial ports

            String[] strPorts = SerialPort.GetPortNames();

            // The list is rebuilt only when the port count differs from the item count, so the
            // comparison is by count, not by name. For example, COM1,COM3 shown and COM1,COM3,COM4
            // reported gives 3 against 2, so the list is refilled.
            if ( (strPorts.Length > 0) && (strPorts.Length != cbxSerialPorts.Items.Count) )
            {
                if ( cbxSerialPorts.Items.Count > 0 )
                {
                    // Remembers the current choice by name so it can be selected again after the
                    // refill.
                    strSelected = cbxSerialPorts.SelectedItem.ToString();
                    cbxSerialPorts.Items.Clear();
                }
                if (strPorts.Length > 0)
                {
                    cbxSerialPorts.Items.AddRange(strPorts);

                    if (cbxSerialPorts.Items.Count > 0)
                    {
                        if (strSelected == "")
                        {
                            cbxSerialPorts.SelectedIndex = 0;
                        }
                        else if ((cbxSerialPorts.SelectedIndex = cbxSerialPorts.FindString(strSelected)) < 0)
                        {
                            // The assignment in the condition above has already set SelectedIndex
                            // to the FindString result, which matches by prefix and gives -1 when
                            // no item starts with the old name; that case falls back to the first
                            // port.
                            cbxSerialPorts.SelectedIndex = 0;
                        }
                    }
                }

            }
            else if ( strPorts.Length == 0  )
            {
                // With no ports present, both the selection and the items are cleared.
                // SelectedIndex is then -1, so Program Flash asks the user to pick a port.
                cbxSerialPorts.SelectedIndex = -1;

                cbxSerialPorts.Items.Clear();
                cbxSerialPorts.Refresh();
            }

        }
#endregion
        #region _Click events
        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            Int32 iIndex;

            // show select file dialog

            OpenFileDialog OpenFileDlg = new OpenFileDialog();
            // Three filters by extension; FilterIndex 1 makes the h20 filter the default.
            OpenFileDlg.Filter           = "HexFile (*.h20)|*.h20|SFile (*.s24)|*.s24|SFile (*.s32)|*.s32";
            OpenFileDlg.FilterIndex      = 1;
            OpenFileDlg.RestoreDirectory = true;
            // Default start folder; it is replaced below by the folder of the file already shown,
            // if there is one.
            OpenFileDlg.InitialDirectory = Directory.GetCurrentDirectory();

            if ( txtFileName.Text != "" )
            {
                if ( (iIndex = txtFileName.Text.LastIndexOf("\\")) > 0 )
                {
                    OpenFileDlg.InitialDirectory = txtFileName.Text.Substring(0, iIndex);
                }
            }

            // On Cancel the text box keeps its previous value.
            if ( OpenFileDlg.ShowDialog() == DialogResult.OK  )
            {
                txtFileName.Text = OpenFileDlg.FileName;
            }
        }

        /// <summary>
        /// Runs the whole update in one call on the UI thread. It checks file and port, writes both
        /// into FlashProg.ini, opens the port and asks for a power-cycle, closes and reopens the
        /// port to send one probe byte, picks a template from the read result, updates that
        /// template, asks for a second power-cycle, then copies the template over FlashProg.ini and
        /// launches the external programmer. A No answer or a failed step ends the sequence.
        /// </summary>
        private void btnProgramFlash_Click(object sender, EventArgs e)
        {
            // One-byte buffer for the probe sent after the first power-cycle.
            Byte[] rgbyProbe = new Byte[1];

            // if Toshiba flash programmer is not running
            // program the ttr flash using the flash programmer

            if ( m_bPgmRunning == false )
            {
                string strIniFile;

                eMBResults  eReply;
                bool bClosed;
                String strMsg;
                String strTemp;

                // check if hex file selected

                if (txtFileName.Text != "" )
                {
                    // check if file exists

                    if (File.Exists(txtFileName.Text))
                    {
                        // check if any serial port selected

                        if (cbxSerialPorts.SelectedIndex >= 0)
                        {
                            Program.vLog("Update file name: " + txtFileName.Text);
                            // create serial port

                            m_clsSP = new clsCommPortNet(cbxSerialPorts.SelectedItem.ToString());
                            Program.vLog("Serial Port: " + m_clsSP.PortName);

                            // update the FlashProg.ini file with the selected serial port
                            // and the selected hex file

                            if ( bUpdate_ini_file(c_strFlashProgINI, m_clsSP.PortName, txtFileName.Text) )
                            {
                                // set the serial port parameters

                                m_clsSP.BaudRate  = c_iBaudRate;
                                // These settings must be in place before the bOpen below. If the
                                // INI update above fails, the port is never opened.
                                m_clsSP.DataBits  = c_iDataBits;
                                m_clsSP.SP_StopBits = c_sbStopbits;
                                m_clsSP.SP_Parity   = c_pParity;
                                m_clsSP.DTREnable   = c_bDTREnable;

                                // open the serial port

                                if ( m_clsSP.bOpen() )
                                {
                                    // show dialog that the system should be turned off and on

                                    strMsg = Program.s_clsLang.strGet_text(eLanguageID.TURN_OFF_ON) + "\n\n" +
                                             Program.s_clsLang.strGet_text(eLanguageID.AFTER_STARTED) + "\n\n" +
                                             Program.s_clsLang.strGet_text(eLanguageID.YES_CONTINUE) + "\n" +
                                             Program.s_clsLang.strGet_text(eLanguageID.NO_CANCEL);

                                    // Blocks until the user answers. The port stays open during
                                    // the dialog and is closed right after it, whatever the
                                    // answer.
                                    eReply = eShowMsgBox(strMsg, 
                                                        eMBMsgType.Warning, 
                                                        eMBButtons.YesNo, 
                                                        Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTIONS));

                                    // bClosed keeps the close result, so a failed close ends the
                                    // sequence even after a Yes, and the reopen below is never
                                    // tried.
                                    if (!(bClosed = m_clsSP.bClose()))
                                    {
                                        vReport_error(Program.s_clsLang.strGet_text(eLanguageID.ERR_CLOSE_SERIAL_PORT) + "\n" + m_clsSP.Error);
                                    }

                                    Program.vLog("From first turn OFF/ON message box, user chose: " + eReply.ToString());
                                    // if yes selected

                                    if (bClosed && eReply == eMBResults.Yes)
                                    {
                                        // check for type of Toshiba cpu used

                                        if ( m_clsSP.bOpen())
                                        {
                                            // and write data to find out what CPU we are talking to

                                            rgbyProbe[0] = 0x86;

                                            // The probe only selects a template. A failed write is
                                            // reported as an error, but a false read is not an
                                            // error and selects the _22 file.
                                            if (m_clsSP.bWrite(rgbyProbe))
                                            {
                                                // A true result from bRead(500) picks the _42
                                                // template and status text; false picks _22. The
                                                // chosen name stays in strIniFile for the copy over
                                                // FlashProg.ini further down.
                                                if (m_clsSP.bRead(500))
                                                {
                                                    Program.vLog("Toshiba CPU: 42");
                                                    txtStatus.Text = Program.s_clsLang.strGet_text(eLanguageID.TOSHIBA_CPU42);

                                                    strIniFile = c_strToshibaFlashProgINIFile42;
                                                }
                                                else
                                                {
                                                    Program.vLog("Toshiba CPU: 22");
                                                    txtStatus.Text = Program.s_clsLang.strGet_text(eLanguageID.TOSHIBA_CPU22);

                                                    strIniFile = c_strToshibaFlashProgINIFile22;
                                                }

                                                // This time the chosen template, not FlashProg.ini,
                                                // gets the port and file, because it is the file
                                                // copied over FlashProg.ini just before launch.
                                                if ( bUpdate_ini_file(strIniFile, m_clsSP.PortName, txtFileName.Text) )
                                                {
                                                    // show dialog that the system should be turned off and on again

                                                    strMsg = Program.s_clsLang.strGet_text(eLanguageID.SECOND_TIME_REQUIRED) + "\n\n" +
                                                             Program.s_clsLang.strGet_text(eLanguageID.TURN_OFF_ON) + "\n\n" +
                                                             Program.s_clsLang.strGet_text(eLanguageID.AFTER_STARTED) + "\n\n" +
                                                             Program.s_clsLang.strGet_text(eLanguageID.YES_CONTINUE) + "\n" +
                                                             Program.s_clsLang.strGet_text(eLanguageID.NO_CANCEL);

                                                    // The port is still open while this second prompt is
                                                    // shown. It is closed below before FlashProg.exe
                                                    // starts, so this process no longer holds it.
                                                    eReply = eShowMsgBox(strMsg, eMBMsgType.Warning, eMBButtons.YesNo, Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTIONS));

                                                    Program.vLog("From second turn OFF/ON message box, user chose: " + eReply.ToString());


                                                    // close serial port

                                                    if (!(bClosed = m_clsSP.bClose()))
                                                    {
                                                        vReport_error(Program.s_clsLang.strGet_text(eLanguageID.ERR_CLOSE_SERIAL_PORT) + "\n" + m_clsSP.Error);
                                                    }

                                                    // Launch happens only after a successful close and a
                                                    // Yes. After No, FlashProg.ini keeps the content
                                                    // written in the first step.
                                                    if (bClosed && eReply == eMBResults.Yes)
                                                    {
                                                        // do not update cbxSerialPorts when
                                                        // when flash programmer is running

                                                        tmrSerialPortLst.Enabled = false;
                                                        // Stopped here; it is restarted either by the check
                                                        // below or by the Exited handler.
                                                        tmrSerialPortLst.Stop();

                                                        // copy Toshiba flash programmer INI file to FlashProg.ini file

                                                        File.Copy(strIniFile, c_strFlashProgINI, true);

                                                        // start the Toshiba Flash Programmer

                                                        vStart_Toshiba_flash_programmer();

                                                        // restart the timer if the Toshiba flash programmer did not start

                                                        if (m_bPgmRunning == false)
                                                        {
                                                            // vStart_Toshiba_flash_programmer clears
                                                            // m_bPgmRunning again when Start throws, so the
                                                            // timer resumes here. On a successful start, the
                                                            // Exited handler resumes it instead.
                                                            tmrSerialPortLst.Enabled = true;
                                                            tmrSerialPortLst.Start();
                                                        }
                                                    }

                                                }  // end of: if ( bUpdate_ini_file(strIniFile, m_clsSP.PortName, txtFileName.Text) )

                                            }
                                            else
                                            {
                                                // A failed write leaves the port open; the Opened
                                                // check after the outer block closes it.
                                                vReport_error(Program.s_clsLang.strGet_text(eLanguageID.ERR_WRITE_SERIAL_PORT) + "\n" + m_clsSP.Error);
                                            }  // end of: if (m_clsSP.bWrite(rgbyProbe))
                                        }
                                        else
                                        {
                                            vReport_error(Program.s_clsLang.strGet_text(eLanguageID.ERR_OPEN_SERIAL_PORT) + "\n" + m_clsSP.Error);
                                        }  // end of: if ( m_clsSP.bOpen())

                                    }   // end of: if (bClosed && eReply == eMBResults.Yes)

                                }   // end of: if ( m_clsSP.bOpen() )
                                else
                                {
                                    // At this point FlashProg.ini has already been updated, so it
                                    // keeps the new port and path even though the port did not
                                    // open.
                                    vReport_error(Program.s_clsLang.strGet_text(eLanguageID.ERR_OPEN_SERIAL_PORT) + "\n" + m_clsSP.Error);
                                }

                            }  // end of: if ( bUpdate_ini_file(c_strFlashProgINI, m_clsSP.PortName, txtFileName.Text) )
 
                            // Common exit for every branch after the port object is created. It
                            // closes the port if it is still open, for example after a failed
                            // probe write or a failed template update.
                            if ( (m_clsSP.Opened) && (!m_clsSP.bClose()) )
                            {
                                vReport_error(Program.s_clsLang.strGet_text(eLanguageID.ERR_CLOSE_SERIAL_PORT) + "\n" + m_clsSP.Error);
                            }
                        }
                        else
                        {
                            // Not routed through vReport_error, so the status box keeps its
                            // previous text.
                            strTemp = Program.s_clsLang.strGet_text(eLanguageID.SERIAL_PORT_NOT_SELECTED) + "\n" + 
                                      Program.s_clsLang.strGet_text(eLanguageID.PLS_SELECT_SERIAL_PORT);
                            Program.vLog(strTemp);
                            eShowMsgBox(strTemp, 
                                        eMBMsgType.ErrorMessage, 
                                        eMBButtons.OK, 
                                        Program.s_clsLang.strGet_text(eLanguageID.ERROR));
                        }
                    }
                    else
                    {
                        // The path follows the message on its own line. Through vReport_error it
                        // also ends up in txtStatus.
                        vReport_error(Program.s_clsLang.strGet_text(eLanguageID.ERR_FILE_DOESNT_EXIST)
                            + "\n" + txtFileName.Text);
                    }
                }
                else
                {
                    // Same pattern as the missing-port case: logged and shown, but txtStatus is
                    // left unchanged.
                    strTemp = Program.s_clsLang.strGet_text(eLanguageID.FILE_NOT_SELECTED) + "\n" + Program.s_clsLang.strGet_text(eLanguageID.PLS_SELECT_FILE);
                    Program.vLog(strTemp);
                    eShowMsgBox(strTemp, eMBMsgType.ErrorMessage, eMBButtons.OK, Program.s_clsLang.strGet_text(eLanguageID.ERROR));
                }

            }
            else  // end of: if ( m_bPgmRunning == false )
            {
                // Reached only while the external programmer runs; no file or port checks are
                // made.
                eShowMsgBox(Program.s_clsLang.strGet_text(eLanguageID.WAIT_TILL_TTR_UPDATED), eMBMsgType.Message, eMBButtons.OK, "");
            }
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which stops the timer and closes the port if it is still
            // open.
            Close();
        }
#endregion
        #region Functions

        #region Language

        // Set the text on this Form
        //
        private void vSet_text()
        {
            // Character offsets into rtxtInstructions.Text, recorded as the text grows and used
            // afterwards to format ranges.
            Int32 iIndentStart;
            Int32 iIndentLength;
            Int32 iBlankAfter4_2;
            Int32 iBlankAfter8;

            Text = Program.s_clsLang.strGet_text(eLanguageID.FRM_MAIN_TITLE) + "    "
                            + Program.s_clsLang.strGet_text(eLanguageID.VERSION) + " " + Application.ProductVersion;

            lblFileName.Text           = Program.s_clsLang.strGet_text(eLanguageID.FILE_NAME);
            btnSelectFile.Text         = Program.s_clsLang.strGet_text(eLanguageID.SELECT_FILE);
            lblSelSerialPort.Text      = Program.s_clsLang.strGet_text(eLanguageID.SELECT_SERIAL_PORT);
            btnProgramFlash.Text       = Program.s_clsLang.strGet_text(eLanguageID.PROGRAM_FLASH);
            btnDone.Text               = Program.s_clsLang.strGet_text(eLanguageID.DONE);
            lblStatus.Text             = Program.s_clsLang.strGet_text(eLanguageID.STATUS);
            lblInstructions.Text       = Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTIONS);

            // Set instructions

            rtxtInstructions.SelectionBullet = true;
            rtxtInstructions.BulletIndent    = 10;

            // Each instruction ends with a newline so it forms its own paragraph; the last one has
            // none.
            rtxtInstructions.Text = Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTION_1) + "\n";
            rtxtInstructions.Text += Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTION_2) + "\n";
            rtxtInstructions.Text += Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTION_3) + "\n";
            rtxtInstructions.Text += Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTION_4) + "\n";

            // Offset where instruction 4.1 begins, the first of the indented sub-items.
            iIndentStart           = rtxtInstructions.Text.Length;

            rtxtInstructions.Text += Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTION_4_1) + "\n";
            rtxtInstructions.Text += Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTION_4_2) + "\n";
            // Offset of the blank line that follows 4.2; its single newline is selected later to
            // drop its bullet.
            iBlankAfter4_2         = rtxtInstructions.Text.Length;

            rtxtInstructions.Text += "\n";
            // The indent runs from 4.1 through the blank line. Example: if iIndentStart is 100 and
            // the text is 160 long after the extra newline, 60 characters are indented.
            iIndentLength          = rtxtInstructions.Text.Length - iIndentStart;

            rtxtInstructions.Text += Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTION_5) + "\n";
            rtxtInstructions.Text += Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTION_6) + "\n";
            rtxtInstructions.Text += Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTION_7) + "\n";
            rtxtInstructions.Text += Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTION_8) + "\n";
            // Offset of the blank line between instruction 8 and instruction 9.
            iBlankAfter8           = rtxtInstructions.Text.Length;

            rtxtInstructions.Text += "\n";
            rtxtInstructions.Text += Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTION_9) + "\n";
            rtxtInstructions.Text += Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTION_10) + "\n";
            rtxtInstructions.Text += Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTION_11) + "\n";
            rtxtInstructions.Text += Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTION_12) + "\n";
            rtxtInstructions.Text += Program.s_clsLang.strGet_text(eLanguageID.INSTRUCTION_13);

            // All formatting is done after the last Text assignment, because assigning Text
            // replaces the content. Selecting one character applies SelectionBullet to the
            // paragraph that holds it, which is the blank line.
            rtxtInstructions.Select(iBlankAfter4_2, 1);
            rtxtInstructions.SelectionBullet = false;

            rtxtInstructions.Select(iBlankAfter8, 1);
            rtxtInstructions.SelectionBullet = false;

            // Adds to the existing indent for the range from 4.1 through the blank line after 4.2.
            // This moves those sub-items 20 pixels to the right of the other bulleted items.
            rtxtInstructions.Select(iIndentStart, iIndentLength);
            rtxtInstructions.SelectionIndent += 20;

        }

        #endregion
#region INI file processing
        // Get the name of the last hex file opened from the FlashProg.ini file
        //
        private String strGet_last_hex_file_name()
        {
            StreamReader sr;
            String strLine;
            String strFile = "";
            Int32 iIndex;

            // Any failure, such as a missing FlashProg.ini, is logged and leaves the result empty,
            // so the file box starts empty.
            try
            {
                sr = new StreamReader(c_strFlashProgINI);

                if (sr != null)
                {
                    while ((strLine = sr.ReadLine()) != null)
                    {
                        if ((iIndex = strLine.IndexOf(c_strINIEntryFile)) >= 0)
                        {
                            // A line that ends right at the key, such as OpenFile alone, makes
                            // Substring throw. The catch below then logs the exception and an
                            // empty name is returned.
                            strFile = strLine.Substring(iIndex + c_strINIEntryFile.Length + 1);
                            break;
                        }
                    }

                    sr.Close();
                }
            }
            catch ( Exception ex)
            {
                Program.vLog("Error reading last hex file from INI file: FlashProg.ini\n" + ex.Message);
            }

            return strFile;
        }

        /// <summary>
        /// Rewrites one INI file in place. Every line is read into memory; a line with COMPort gets
        /// strComPort and a line with OpenFile gets strHexFile after the key and one separator
        /// character, and the list is written back over the file. Returns true only when both the
        /// read and the write succeed. Each failure is reported through vReport_error, and a failed
        /// read leaves the file untouched.
        /// </summary>
        private Boolean bUpdate_ini_file(String strIniFile, String strComPort, String strHexFile)
        {
            Boolean   bReply = false;
            ArrayList aryData = new ArrayList();
            Int32 iIndex;

            Program.vLog("Updating INI file: " + strIniFile + " with: ");
            Program.vLog("      Serial Port: " + strComPort);
            Program.vLog("      Update file: " + strHexFile);
            // read the INI file

            try
            {
                StreamReader sr;
                String       strLine;

                sr = new StreamReader(strIniFile);

                if (sr != null)
                {
                    while ((strLine = sr.ReadLine()) != null)
                    {
                        // COMPort is tested first, so a line containing both keys only gets the
                        // port. For example, COMPort=COM1 with port COM4 becomes COMPort=COM4. A
                        // line ending right at the key makes Substring throw, which is reported as
                        // a read error.
                        if ((iIndex = strLine.IndexOf(c_strINIEntrySerialPort)) >= 0)
                        {
                            strLine = strLine.Substring(0, iIndex + c_strINIEntrySerialPort.Length + 1);
                            strLine += strComPort;

                        }
                        else if ((iIndex = strLine.IndexOf(c_strINIEntryFile)) >= 0)
                        {
                            strLine = strLine.Substring(0, iIndex + c_strINIEntryFile.Length + 1);
                            strLine += strHexFile;
                        }

                        // Every line, changed or not, is kept in its original order, so sections
                        // and other keys survive the rewrite. A key missing from the file is not
                        // added.
                        aryData.Add(strLine);
                    }

                    sr.Close();

                    bReply = true;
                }

            }
            catch (Exception ex)
            {
                vReport_error(Program.s_clsLang.strGet_text(eLanguageID.ERR_READ_INI_FILE) + " " + strIniFile 
                                                                    + "\n" + ex.Message);
            }


            // write the INI file

            if (bReply)
            {
                // Reset so that the result is true only if the write below also completes.
                bReply = false;

                try
                {
                    StreamWriter sw;
                    Int32 iLine;


                    // A StreamWriter opened with only a path overwrites the file instead of
                    // appending to it.
                    sw = new StreamWriter(strIniFile);

                    if (sw != null)
                    {
                        for (iLine = 0; iLine < aryData.Count; iLine++)
                        {
                            sw.WriteLine(aryData[iLine]);
                        }

                        sw.Close();

                        bReply = true;
                    }

                }
                catch (Exception ex)
                {
                    vReport_error(Program.s_clsLang.strGet_text(eLanguageID.ERR_WRITE_INI_FILE) + " " + strIniFile 
                                                                    + "\n" + ex.Message);
                }
            }


            return bReply;

        }

#endregion

        // Start the Toshiba Flash Programmer
        //
        private void vStart_Toshiba_flash_programmer()
        {
            // The flag is set before Start, so a second call while the process is starting or
            // running does nothing.
            if (m_bPgmRunning == false)
            {
                m_bPgmRunning = true;

                // control ttr 1 program utility

                Process MyProcess = new Process();

                // define the Working Directory and file name for the process

                MyProcess.StartInfo.UseShellExecute    = true;
                // With shell execute, this directory is where FlashProg.exe is looked for. That is
                // the same current directory that holds the INI files used by the click handler.
                MyProcess.StartInfo.WorkingDirectory   = Environment.CurrentDirectory;
                MyProcess.StartInfo.FileName           = c_strToshibaFlashProgName;
                MyProcess.StartInfo.Arguments          = "";
                // Without EnableRaisingEvents the Exited event is not raised, and the flag and the
                // timer would never be restored.
                MyProcess.EnableRaisingEvents          = true;
                // Exited is raised on this form's thread, where the port list timer can run again.
                MyProcess.SynchronizingObject          = this;

                // EventHandler for the events the process will throw.

                MyProcess.Exited += new EventHandler(vToshiba_flash_programmer_exited);
 
                // Only Win32Exception is caught, which Start throws when the file cannot be found
                // or run. Clearing the flag in that case lets the click handler restart the port
                // list timer.
                try
                {
                    Program.vLog("Starting the Toshiba Flash Programmer");

                    // start the Application

                    MyProcess.Start();    // Start the process 

                }
                catch ( Win32Exception e )
                {
                    m_bPgmRunning = false;

                    vReport_error(Program.s_clsLang.strGet_text(eLanguageID.ERR_START_FLASH_PGM) + "\n" + e.Message);
                }
            
            }

        }

        // flash programmer process exited event handler
        //
        private void vToshiba_flash_programmer_exited(object sender, EventArgs e)
        {
            // Clearing the flag lets the next Program Flash click start a new run instead of
            // showing the wait message.
            m_bPgmRunning = false;

            Program.vLog("Toshiba flash programmer exited");

            tmrSerialPortLst.Enabled = true;
            tmrSerialPortLst.Start();
            
         }

        // show the message box
        // 
        public eMBResults eShowMsgBox(String strMsg, eMBMsgType eType, eMBButtons eBtn, String strCaption)
        {
            MMsgBox clsMB;

            clsMB = new MMsgBox(strMsg, eType, eBtn, strCaption, Bounds);

            // set the text
            //
            clsMB.ErrorText = Program.s_clsLang.strGet_text(eLanguageID.ERROR);
            clsMB.WarningText = Program.s_clsLang.strGet_text(eLanguageID.WARNING);

            // ConfirmationText is set only for warnings: the caption when one is given, otherwise
            // the CONFIRMATION text. Other message types only get the error and warning labels set
            // above.
            if (eType == eMBMsgType.Warning)
            {
                if (strCaption == "")
                {
                    clsMB.ConfirmationText = Program.s_clsLang.strGet_text(eLanguageID.CONFIRMATION);
                }
                else
                {
                    clsMB.ConfirmationText = strCaption;
                }
            }

            clsMB.YesText = Program.s_clsLang.strGet_text(eLanguageID.YES);
            clsMB.NoText = Program.s_clsLang.strGet_text(eLanguageID.NO);
            clsMB.OkText = Program.s_clsLang.strGet_text(eLanguageID.OK);

            // ShowDialog blocks until the box is closed, so Result is read only after the user has
            // answered.
            clsMB.ShowDialog();

            return clsMB.Result;
        }

        /// <summary>
        /// Each error goes to three places in this order: the log file, a modal error box, and then
        /// the status box, which keeps the message after the dialog is closed.
        /// </summary>
        private void vReport_error(String strErr)
        {
            Program.vLog(strErr);
            eShowMsgBox(strErr, eMBMsgType.ErrorMessage, eMBButtons.OK, Program.s_clsLang.strGet_text(eLanguageID.ERROR));
            txtStatus.Text = strErr;
        }


#endregion
    }
}
