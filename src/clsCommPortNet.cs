/*
 * Wraps a System.IO.Ports.SerialPort whose settings are kept in fields and only pushed to the port
 * when bOpen is called, so they must be set before opening. bOpen, bClose and bWrite catch every
 * exception, keep its message for the Error property and report failure as false instead of
 * throwing. bRead polls the open port for a reply, collects it into DataIn and pumps the Windows
 * Forms message loop while it waits.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

namespace TTR1PhsWriter
{

    public class clsCommPortNet
    {
        /// <summary>
        /// Created once in the constructor and reused for every open and close; Opened reads its
        /// IsOpen state directly.
        /// </summary>
        SerialPort  m_clsSP;
        string      m_strPortName;
        public int  m_iBaudRate;
        public int  m_iDatabits;
        Parity      m_Parity;
        StopBits    m_StopBits;
        Handshake   m_HandShake;
        bool        m_bDTREnable;
        /// <summary>
        /// Holds the message of the last caught exception and is not cleared on success, so it only
        /// means something right after a call returned false.
        /// </summary>
        string      m_strError;

        public string PortName
        {
            
            set { m_strPortName = value; }
            get { return m_strPortName; }
        }

        public int BaudRate
        {
            set { m_iBaudRate = value; }
            get { return m_iBaudRate; }
        }

        public Parity SP_Parity
        {
            set { m_Parity = value; }
            get { return m_Parity; }
        }

        public int DataBits
        {
            set { m_iDatabits = value; }
            get { return m_iDatabits; }
        }

        public StopBits SP_StopBits
        {
            set { m_StopBits = value; }
            get { return m_StopBits; }
        }

        public Handshake SP_Handshake
        {
            set { m_HandShake = value; }
            get { return m_HandShake; }
        }

        public bool DTREnable
        {
            set { m_bDTREnable = value; }
            get { return m_bDTREnable; }
        }

        public bool Opened
        {
            get { return m_clsSP.IsOpen; }
        }

        public string Error
        {
            get { return m_strError; }
        }

        string  m_strDataIn = "";

        public string DataIn
        {
            get { return m_strDataIn; }
        }

        /// <summary>
        /// Defaults are 9600 baud, 8 data bits, no parity, one stop bit, no handshake and DTR
        /// raised; each can be changed through the properties before bOpen.
        /// </summary>
        public clsCommPortNet(string strPortName)
        {
            m_strPortName   = strPortName;
            m_clsSP         = new SerialPort(m_strPortName);
            m_iBaudRate     = 9600;
            m_iDatabits    = 8;
            m_Parity        = Parity.None;
            m_StopBits      = StopBits.One;
            m_HandShake     = Handshake.None;
            m_bDTREnable    = true;
        }

        public bool bOpen()
        {
            bool bReturn = true;
            try
            {
                // Setting the name again here lets a PortName change made after construction take
                // effect at this open.
                m_clsSP.PortName = m_strPortName;
                m_clsSP.BaudRate = m_iBaudRate;
                m_clsSP.DataBits = m_iDatabits;
                m_clsSP.Parity = m_Parity;
                m_clsSP.StopBits = m_StopBits;
                m_clsSP.Handshake = m_HandShake;
                m_clsSP.DtrEnable = m_bDTREnable;
                // RTS is raised by hand only without handshaking, because with RTS handshaking
                // the driver owns the line and setting RtsEnable would throw.
                if (m_HandShake == Handshake.None)
                    m_clsSP.RtsEnable = true;
                else
                    m_clsSP.RtsEnable = false;
                m_clsSP.ReadTimeout = 2000;
                m_clsSP.WriteTimeout = 1000;
                // ReadChar in bRead uses this encoding to turn incoming bytes into characters.
                m_clsSP.Encoding = Encoding.ASCII;
                m_clsSP.Open();
            }
            catch (Exception ex)
            {
                m_strError = ex.Message;
                bReturn = false;
            }
            return bReturn;
        }

        public bool bClose()
        {
            bool bReturn = true;
            try
            {
                m_clsSP.Close();
            }
            catch (Exception ex)
            {
                m_strError = ex.Message;
                bReturn = false;
            }
            return bReturn;
        }

        public bool bWrite(byte[] bytaData)
        {
            bool bReturn = true;
            try
            {
                // A null array fails on its Length inside the try, so it is reported as false with
                // the message in Error.
                m_clsSP.Write(bytaData, 0, bytaData.Length);
            }
            catch (Exception ex)
            {
                m_strError = ex.Message;
                bReturn = false;
            }
            return bReturn;
        }

        /// <summary>
        /// Returns true once at least one character has arrived and the receive buffer then runs
        /// empty, taking that pause as the end of the reply; if the time limit passes first it
        /// returns false, possibly with a partial reply in DataIn. With uiTimeToWait 500 and no
        /// data, it spins about half a second and returns false with DataIn empty. A closed port
        /// returns false at once and leaves DataIn unchanged.
        /// </summary>
        public bool bRead(uint uiTimeToWait)
        {
            int iChar;
            bool bReturn = false;

            if (m_clsSP.IsOpen == true)
            {
                m_strDataIn = "";
                DateTime start = DateTime.Now;
                uint duration;
                do
                {
                    if (m_clsSP.BytesToRead > 0)
                    {
                        iChar = m_clsSP.ReadChar();
                        m_strDataIn = m_strDataIn + (char) iChar;
                    }
                    else if (m_strDataIn != "")
                    {
                        bReturn = true;
                        break;
                    }
                    // Pumps pending window messages so the form stays responsive during this busy
                    // wait.
                    Application.DoEvents();
                    // Elapsed milliseconds since start; the check runs after each pass, so the
                    // loop ends on the first pass whose elapsed time exceeds uiTimeToWait.
                    duration = (uint)((DateTime.Now.Ticks - start.Ticks) / TimeSpan.TicksPerMillisecond);
                } while (duration <= uiTimeToWait);
            }
            return bReturn;
        }
    }
}
