/*
 * Supplies the user-interface strings for each eLanguageID, taken from an XML language file when
 * one loads and from a built-in English table otherwise. The constructor taking a path and a
 * language name builds the file name and loads it, trying the current directory before the given
 * alternative path. strGet_text maps an ID by its position to an XML tag name and returns the text
 * of the first element with that tag. When the tag is absent or no file was loaded, it returns the
 * English string at the same position.
 */
using System.IO;
using System.Xml;


namespace TTR1PhsWriter
{
    public class clsLanguage
    {
        /// <summary>
        /// Null only after the parameterless constructor; the loading constructor always leaves a
        /// document here even when both loads fail, and strGet_text then falls back to English for
        /// any tag it cannot find.
        /// </summary>
        XmlDocument m_xmlLang;

        /// <summary>
        /// Indexed by (int)eLanguageID, so entry i must be the tag for enum member i; inserting an
        /// ID in the enum without inserting a tag at the same position shifts every later lookup.
        /// </summary>
        string[]    m_strXMLTags = {"FRM_MAIN_TITLE", "FILE_NAME", "SELECT_FILE", "SELECT_SERIAL_PORT", "PROGRAM_FLASH", 
                        "DONE", "STATUS", 
                        "TURN_OFF_ON", "AFTER_STARTED", "YES_CONTINUE", "NO_CANCEL", "SECOND_TIME_REQUIRED", 
                        "TOSHIBA_CPU42", "TOSHIBA_CPU22", "FILE_NOT_SELECTED", "PLS_SELECT_FILE", 
                        "ERROR", "VERSION", "ERR_READ_INI_FILE", "ERR_WRITE_INI_FILE", "ERR_START_FLASH_PGM",
                        "CONFIRMATION", "YES", "NO", "OK", "ERR_OPEN_SERIAL_PORT",
                        "ERR_CLOSE_SERIAL_PORT", "WARNING", "WAIT_TILL_TTR_UPDATED", "SERIAL_PORT_NOT_SELECTED", "PLS_SELECT_SERIAL_PORT",
                        "ERR_WRITE_SERIAL_PORT", "ERR_FILE_DOESNT_EXIST", "INSTRUCTIONS", "INSTRUCTION_1", "INSTRUCTION_2",
                        "INSTRUCTION_3", "INSTRUCTION_4", "INSTRUCTION_4_1", "INSTRUCTION_4_2", "INSTRUCTION_5",
                        "INSTRUCTION_6", "INSTRUCTION_7", "INSTRUCTION_8", "INSTRUCTION_9", "INSTRUCTION_10",
                        "INSTRUCTION_11", "INSTRUCTION_12", "INSTRUCTION_13" };
        
        /// <summary>
        /// Built-in fallback texts, indexed the same way as m_strXMLTags and eLanguageID.
        /// </summary>
        string[]    m_strEnglish = { "Single Phase TTR Flash ROM Writer",
                        "File Name", "Select File", "Select Serial Port", "Program Flash",
                        "Done", "Status",
                        "Turn microprocessor OFF and then ON, then wait for it to start.",
                        "After it has started select:", "Yes to continue download.", "No to cancel download.",
                        "THIS IS THE SECOND TIME: IT IS REQUIRED", "Toshiba CPU: 42", "Toshiba CPU: 22",
                        "A file has not been selected.", "Please select a file.",
                        "ERROR", "Version:", "Error reading INI file:", "Error writing INI file:",
                        "Error starting Toshiba flash programmer.", "Confirmation", "Yes", "No",
                        "Ok", "Error opening serial port:", "Error closing serial port:",
                        "Warning", "Please wait until the TTR has been updated.",
                        "A serial port has not been selected.", "Please select a serial port.",
                        "Error writing to serial port:", "The selected file doesn't exist.",
                        "Instructions", "Select the firmware file to download using the \"Select File\" button.",
                        "Select the Serial Port (COM port box).", 
                        "Select the \"Program Flash\" button.",
                        "A message window is displayed asking to turn the TTR OFF and then ON.",
                        "The TTR will not display its startup screen, but the power comes on.",
                        "This takes about 3 seconds.",
                        "Select the \"Yes\" button to get CPU type.",
                        "A message is displayed as in 4 above. Select the \"Yes\" button to start the Toshiba Flash Programmer.",
                        "Select the \"Yes\" button to \"Erase All data in this device\".",
                        "Select the \"Auto Programming\" button on the toolbar (picture of a chip).", 
                        "Make sure all checkboxes are checked in the Auto Programming window.", 
                        "Select the \"Start\" button to program the TTR.",
                        "When programming is done, select the \"No\" button in the Flash Programmer window.",
                        "Select the \"Cancel\" button in the Auto Programming window.",
                        "Close the Toshiba Flash Programmer."};

        /// <summary>
        /// Without a language file every lookup returns the English table.
        /// </summary>
        public clsLanguage()
        {
            m_xmlLang       = null;
        }

        public clsLanguage(string strPath, string strLanguage)
        {
            vRead_lang_file(strPath, strLanguage);
        }

        void vRead_lang_file(string strAltPath, string strLanguage)
        {
            string strLang;

            strLang = strMake_file_name(Directory.GetCurrentDirectory(), strLanguage);
            // iTry is advanced only in the catch: the first failure switches to the alternative
            // path and tries again, and the second failure gives up. For example, with the file
            // missing from the current directory but present in strAltPath, the second Load
            // succeeds and the loop breaks.
            for (int iTry = 0; iTry <= 1; )
            {
                try
                {
                    m_xmlLang = new XmlDocument();
                    m_xmlLang.Load(strLang);
                    break;
                }
                catch
                {
                    if (++iTry == 1)
                        strLang = strMake_file_name(strAltPath, strLanguage);
                    else
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a name such as dir\TTR1PhsWriter en-US.xml: "English" becomes the en-US suffix,
        /// and a name with a dash after its first character, such as de-DE, is used as the suffix
        /// as it stands. An empty path gives a bare file name relative to the current directory.
        /// </summary>
        string strMake_file_name(string strPath, string strLanguage)
        {
            string strName;

            if (strPath != "")
                strName = strPath + "\\";
            else
                strName = "";
            strName += "TTR1PhsWriter ";
            if (strLanguage == "English")
                strName += "en-US";
            else if (strLanguage.IndexOf('-') > 0)
                strName += strLanguage;
            strName += ".xml";
            return strName;
        }

        public string strGet_text(eLanguageID eID)
        {
            string strText;
            if (m_xmlLang != null)
            {
                // IDs from LAST upward have no entry in either table and yield an empty string.
                if (eID < eLanguageID.LAST)
                {
                    XmlNodeList xmlItemList = m_xmlLang.GetElementsByTagName(m_strXMLTags[(int)eID]);
                    if (xmlItemList.Count > 0)
                        strText = xmlItemList[0].InnerText;
                    else
                        strText = m_strEnglish[(int)eID];
                }
                else
                    strText = "";
            }
            else if (eID < eLanguageID.LAST)
                strText = m_strEnglish[(int)eID];
            else
                strText = "";

            return strText;
        }

    }

    /// <summary>
    /// Member order is the array index into m_strXMLTags and m_strEnglish; LAST is not a text but
    /// marks the count and bounds the lookup in strGet_text.
    /// </summary>
    public enum eLanguageID
    {
        FRM_MAIN_TITLE, FILE_NAME, SELECT_FILE, SELECT_SERIAL_PORT, PROGRAM_FLASH, DONE, STATUS,
        TURN_OFF_ON, AFTER_STARTED, YES_CONTINUE, NO_CANCEL, SECOND_TIME_REQUIRED, TOSHIBA_CPU42, TOSHIBA_CPU22,
        FILE_NOT_SELECTED, PLS_SELECT_FILE, ERROR, VERSION, ERR_READ_INI_FILE, ERR_WRITE_INI_FILE,
        ERR_START_FLASH_PGM, CONFIRMATION, YES, NO, OK, ERR_OPEN_SERIAL_PORT, ERR_CLOSE_SERIAL_PORT,
        WARNING, WAIT_TILL_TTR_UPDATED, SERIAL_PORT_NOT_SELECTED, PLS_SELECT_SERIAL_PORT,
        ERR_WRITE_SERIAL_PORT, ERR_FILE_DOESNT_EXIST, INSTRUCTIONS, INSTRUCTION_1, INSTRUCTION_2,
        INSTRUCTION_3, INSTRUCTION_4, INSTRUCTION_4_1, INSTRUCTION_4_2, INSTRUCTION_5,
        INSTRUCTION_6, INSTRUCTION_7, INSTRUCTION_8, INSTRUCTION_9, INSTRUCTION_10,
        INSTRUCTION_11, INSTRUCTION_12, INSTRUCTION_13, LAST
    };
}
