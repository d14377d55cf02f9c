namespace TTR1PhsWriter
{
    partial class frmTTR1PhsWriter
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTTR1PhsWriter));
            this.lblFileName = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.btnSelectFile = new System.Windows.Forms.Button();
            this.lblSelSerialPort = new System.Windows.Forms.Label();
            this.cbxSerialPorts = new System.Windows.Forms.ComboBox();
            this.btnProgramFlash = new System.Windows.Forms.Button();
            this.btnDone = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.rtxtInstructions = new System.Windows.Forms.RichTextBox();
            this.tmrSerialPortLst = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileName.Location = new System.Drawing.Point(13, 74);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(65, 16);
            this.lblFileName.TabIndex = 0;
            this.lblFileName.Text = "file Name";
            // 
            // txtFileName
            // 
            this.txtFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFileName.Location = new System.Drawing.Point(13, 94);
            this.txtFileName.Multiline = true;
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(333, 57);
            this.txtFileName.TabIndex = 1;
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectFile.Location = new System.Drawing.Point(355, 101);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new System.Drawing.Size(103, 42);
            this.btnSelectFile.TabIndex = 2;
            this.btnSelectFile.Text = "select File";
            this.btnSelectFile.UseVisualStyleBackColor = true;
            this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
            // 
            // lblSelSerialPort
            // 
            this.lblSelSerialPort.AutoSize = true;
            this.lblSelSerialPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelSerialPort.Location = new System.Drawing.Point(134, 179);
            this.lblSelSerialPort.Name = "lblSelSerialPort";
            this.lblSelSerialPort.Size = new System.Drawing.Size(109, 16);
            this.lblSelSerialPort.TabIndex = 3;
            this.lblSelSerialPort.Text = "select Serial Port";
            // 
            // cbxSerialPorts
            // 
            this.cbxSerialPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSerialPorts.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxSerialPorts.FormattingEnabled = true;
            this.cbxSerialPorts.Location = new System.Drawing.Point(134, 200);
            this.cbxSerialPorts.Name = "cbxSerialPorts";
            this.cbxSerialPorts.Size = new System.Drawing.Size(121, 24);
            this.cbxSerialPorts.TabIndex = 4;
            // 
            // btnProgramFlash
            // 
            this.btnProgramFlash.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnProgramFlash.Location = new System.Drawing.Point(97, 260);
            this.btnProgramFlash.Name = "btnProgramFlash";
            this.btnProgramFlash.Size = new System.Drawing.Size(133, 42);
            this.btnProgramFlash.TabIndex = 5;
            this.btnProgramFlash.Text = "program Flash";
            this.btnProgramFlash.UseVisualStyleBackColor = true;
            this.btnProgramFlash.Click += new System.EventHandler(this.btnProgramFlash_Click);
            // 
            // btnDone
            // 
            this.btnDone.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDone.Location = new System.Drawing.Point(253, 260);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(103, 42);
            this.btnDone.TabIndex = 6;
            this.btnDone.Text = "done";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(14, 392);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(43, 16);
            this.lblStatus.TabIndex = 7;
            this.lblStatus.Text = "status";
            // 
            // txtStatus
            // 
            this.txtStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStatus.Location = new System.Drawing.Point(13, 411);
            this.txtStatus.Multiline = true;
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.ReadOnly = true;
            this.txtStatus.Size = new System.Drawing.Size(444, 37);
            this.txtStatus.TabIndex = 8;
            // 
            // lblInstructions
            // 
            this.lblInstructions.AutoSize = true;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(470, 9);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(74, 16);
            this.lblInstructions.TabIndex = 9;
            this.lblInstructions.Text = "instructions";
            // 
            // rtxtInstructions
            // 
            this.rtxtInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtxtInstructions.Location = new System.Drawing.Point(473, 35);
            this.rtxtInstructions.Name = "rtxtInstructions";
            this.rtxtInstructions.ReadOnly = true;
            this.rtxtInstructions.Size = new System.Drawing.Size(382, 413);
            this.rtxtInstructions.TabIndex = 12;
            this.rtxtInstructions.Text = "";
            // 
            // tmrSerialPortLst
            // 
            this.tmrSerialPortLst.Interval = 500;
            this.tmrSerialPortLst.Tick += new System.EventHandler(this.tmrSerialPortLst_Tick);
            // 
            // frmTTR1PhsWriter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(867, 460);
            this.Controls.Add(this.rtxtInstructions);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.txtStatus);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.btnProgramFlash);
            this.Controls.Add(this.cbxSerialPorts);
            this.Controls.Add(this.lblSelSerialPort);
            this.Controls.Add(this.btnSelectFile);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.lblFileName);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmTTR1PhsWriter";
            this.Text = "single Phase TTR Flash ROM Writer";
            this.Load += new System.EventHandler(this.frmTTR1PhsWriter_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTTR1PhsWriter_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Button btnSelectFile;
        private System.Windows.Forms.Label lblSelSerialPort;
        private System.Windows.Forms.ComboBox cbxSerialPorts;
        private System.Windows.Forms.Button btnProgramFlash;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Label lblInstructions;
        private System.Windows.Forms.RichTextBox rtxtInstructions;
        private System.Windows.Forms.Timer tmrSerialPortLst;
    }
}
