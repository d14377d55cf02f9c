/*
 * Shows MMsgBox through the form's eShowMsgBox and answers it with lstAnswer. The tests check the
 * title each message type and button set gets, texts taken from a language file, the result
 * returned for each button and for a box closed without one, and that the box opens over its
 * owner.
 */
using MMessageBox;
using Xunit;
using static TTR1PhsWriter.Tests.clsTestHelper;

namespace TTR1PhsWriter.Tests
{
    public class MsgBoxTests
    {
        [Fact]
        public void YesNo_box_shows_its_texts_and_gives_the_button_pressed()
        {
            strMake_work_dir();
            // The root element is T and the language is loaded with an empty directory, yet the
            // translated Yes, No and confirmation texts are expected. The file is therefore found
            // in the working directory, whatever its root element is named.
            System.IO.File.WriteAllText("TTR1PhsWriter en-US.xml", "<T><YES>Ja</YES><NO>Nein</NO><CONFIRMATION>Frage</CONFIRMATION></T>");
            Program.s_clsLang = new clsLanguage("", "English");
            using (frmTTR1PhsWriter frm = frmShow(""))
            {
                var lstBoxes = lstAnswer("Ja", "Nein", null);

                // For a Yes/No warning, an empty caption gives the confirmation text as the title,
                // while the caption "Instructions" replaces it in the next box.
                Assert.Equal(eMBResults.Yes, frm.eShowMsgBox("line 1\nline 2", eMBMsgType.Warning, eMBButtons.YesNo, ""));
                Assert.Equal(eMBResults.No, frm.eShowMsgBox("m", eMBMsgType.Warning, eMBButtons.YesNo, "Instructions"));
                // A null answer closes the box without a button, which must not read as Yes.
                Assert.NotEqual(eMBResults.Yes, frm.eShowMsgBox("m", eMBMsgType.Warning, eMBButtons.YesNo, ""));
                Assert.Equal("Frage|line 1\nline 2|Ja|Nein", lstBoxes[0]);
                Assert.Equal("Instructions|m|Ja|Nein", lstBoxes[1]);
            }
        }

        [Fact]
        public void Ok_boxes_take_their_title_from_their_type_and_open_over_the_owner()
        {
            strMake_work_dir();
            using (frmTTR1PhsWriter frm = frmShow(""))
            {
                var lstBoxes = lstAnswer("Ok", "Ok", "Ok");

                Assert.Equal(eMBResults.OK, frm.eShowMsgBox("e", eMBMsgType.ErrorMessage, eMBButtons.OK, "ERROR"));
                // The centre of the answered box must lie inside the form's bounds.
                Assert.True(frm.Bounds.Contains(s_rctLastBox.X + s_rctLastBox.Width / 2, s_rctLastBox.Y + s_rctLastBox.Height / 2));
                // An OK warning with an empty caption gets the title "Warning", and a plain
                // message takes its caption as the title.
                frm.eShowMsgBox("w", eMBMsgType.Warning, eMBButtons.OK, "");
                frm.eShowMsgBox("m", eMBMsgType.Message, eMBButtons.OK, "Caption");
                Assert.Equal(new[] { "ERROR|e|Ok", "Warning|w|Ok", "Caption|m|Ok" }, lstBoxes);
            }
        }
    }
}
