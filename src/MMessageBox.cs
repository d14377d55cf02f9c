using System;
using System.Drawing;
using System.Windows.Forms;

namespace MMessageBox
{
    public enum eMBMsgType { Message, Warning, ErrorMessage };
    public enum eMBButtons { OK, YesNo };
    /// <summary>
    /// None stays the result of a box closed without a button, so it never reads as Yes.
    /// </summary>
    public enum eMBResults { None, Yes, No, OK };

    /// <summary>
    /// Modal message box whose title and button texts are set by the caller, so they can be
    /// localized; the button pressed becomes Result and closes the box.
    /// </summary>
    public class MMsgBox : Form
    {
        eMBMsgType  m_eType;
        eMBButtons  m_eButtons;
        string      m_strCaption;
        Rectangle   m_rctOwner;
        Label       m_lblMsg;

        public string ErrorText { get; set; }
        public string WarningText { get; set; }
        public string ConfirmationText { get; set; }
        public string YesText { get; set; }
        public string NoText { get; set; }
        public string OkText { get; set; }
        public eMBResults Result { get; private set; }

        public MMsgBox(string strMsg, eMBMsgType eType, eMBButtons eButtons, string strCaption, Rectangle rctOwner)
        {
            m_eType         = eType;
            m_eButtons      = eButtons;
            m_strCaption    = strCaption;
            m_rctOwner      = rctOwner;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition   = FormStartPosition.Manual;
            MaximizeBox     = false;
            MinimizeBox     = false;
            ShowInTaskbar   = false;

            m_lblMsg = new Label();
            m_lblMsg.AutoSize    = true;
            m_lblMsg.MaximumSize = new Size(460, 0);
            m_lblMsg.Location    = new Point(12, 12);
            m_lblMsg.Text        = strMsg;
            Controls.Add(m_lblMsg);
        }

        // The texts are set after the constructor, so the title and the buttons are made here
        //
        protected override void OnLoad(EventArgs e)
        {
            Size szMsg = m_lblMsg.PreferredSize;

            if (m_eType == eMBMsgType.ErrorMessage)
                Text = ErrorText;
            else if (m_eType == eMBMsgType.Warning)
                Text = (m_eButtons == eMBButtons.YesNo) ? ConfirmationText : WarningText;
            else
                Text = m_strCaption;

            ClientSize = new Size(Math.Max(szMsg.Width, 180) + 24, szMsg.Height + 64);

            if (m_eButtons == eMBButtons.YesNo)
            {
                vAdd_button(YesText, eMBResults.Yes, ClientSize.Width - 184);
                vAdd_button(NoText, eMBResults.No, ClientSize.Width - 92);
            }
            else
            {
                vAdd_button(OkText, eMBResults.OK, ClientSize.Width - 92);
            }

            // centre the box over the owner's bounds
            Location = new Point(m_rctOwner.X + (m_rctOwner.Width - Width) / 2,
                                 m_rctOwner.Y + (m_rctOwner.Height - Height) / 2);
            base.OnLoad(e);
        }

        void vAdd_button(string strText, eMBResults eResult, int iX)
        {
            Button btnReply = new Button();

            btnReply.Text   = strText;
            btnReply.Bounds = new Rectangle(iX, ClientSize.Height - 40, 80, 28);
            btnReply.Click += delegate { Result = eResult; Close(); };
            Controls.Add(btnReply);
        }
    }
}
