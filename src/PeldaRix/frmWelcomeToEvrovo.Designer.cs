namespace PeldaRix
{
    partial class frmWelcomeToEvrovo
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWelcomeToEvrovo));
            this.lnkItStat = new System.Windows.Forms.LinkLabel();
            this.lblSupportHeading = new System.Windows.Forms.Label();
            this.lblSupport = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.lnkEmail = new System.Windows.Forms.LinkLabel();
            this.lblWelcome = new System.Windows.Forms.Label();
            this.lblIntro1 = new System.Windows.Forms.Label();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.lblIntro2 = new System.Windows.Forms.Label();
            this.lblEmailInfo = new System.Windows.Forms.Label();
            this.tbAdminId = new System.Windows.Forms.TextBox();
            this.tbAdminPass = new System.Windows.Forms.TextBox();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.lblAdminId = new System.Windows.Forms.Label();
            this.lblAdminPass = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.lblLastname = new System.Windows.Forms.Label();
            this.tbLastname = new System.Windows.Forms.TextBox();
            this.btnOnlineActivate = new System.Windows.Forms.Button();
            this.lblFirstname = new System.Windows.Forms.Label();
            this.tbFirstname = new System.Windows.Forms.TextBox();
            this.lblTerms = new System.Windows.Forms.Label();
            this.rtbTerms = new System.Windows.Forms.RichTextBox();
            this.lblRequired1 = new System.Windows.Forms.Label();
            this.lblRequired2 = new System.Windows.Forms.Label();
            this.lblRequired3 = new System.Windows.Forms.Label();
            this.gbLicenseType = new System.Windows.Forms.GroupBox();
            this.lnkBoxStudy = new System.Windows.Forms.LinkLabel();
            this.lblNetId = new System.Windows.Forms.Label();
            this.tbNetId = new System.Windows.Forms.TextBox();
            this.cbAcademicUnit = new System.Windows.Forms.RadioButton();
            this.rbWebUser = new System.Windows.Forms.RadioButton();
            this.btnOfflineActivate = new System.Windows.Forms.Button();
            this.lblRequiredNote = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.gbLicenseType.SuspendLayout();
            this.SuspendLayout();
            // 
            // lnkItStat
            // 
            this.lnkItStat.AutoSize = true;
            this.lnkItStat.Location = new System.Drawing.Point(344, 258);
            this.lnkItStat.Name = "lnkItStat";
            this.lnkItStat.Size = new System.Drawing.Size(304, 13);
            this.lnkItStat.TabIndex = 999;
            this.lnkItStat.TabStop = true;
            this.lnkItStat.Text = "Statistical consulting";
            this.lnkItStat.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkItStat_LinkClicked);
            // 
            // lblSupportHeading
            // 
            this.lblSupportHeading.AutoSize = true;
            this.lblSupportHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSupportHeading.Location = new System.Drawing.Point(345, 184);
            this.lblSupportHeading.Name = "lblSupportHeading";
            this.lblSupportHeading.Size = new System.Drawing.Size(194, 13);
            this.lblSupportHeading.TabIndex = 24;
            this.lblSupportHeading.Text = "Support";
            // 
            // lblSupport
            // 
            this.lblSupport.Location = new System.Drawing.Point(344, 205);
            this.lblSupport.Name = "lblSupport";
            this.lblSupport.Size = new System.Drawing.Size(319, 44);
            this.lblSupport.TabIndex = 23;
            this.lblSupport.Text = "For help, use the links below.";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(600, 548);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 17;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lnkEmail
            // 
            this.lnkEmail.AutoSize = true;
            this.lnkEmail.Location = new System.Drawing.Point(345, 304);
            this.lnkEmail.Name = "lnkEmail";
            this.lnkEmail.Size = new System.Drawing.Size(249, 13);
            this.lnkEmail.TabIndex = 18;
            this.lnkEmail.TabStop = true;
            this.lnkEmail.Text = "mailto:support@mapping.example";
            this.lnkEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkEmail_LinkClicked);
            // 
            // lblWelcome
            // 
            this.lblWelcome.AutoSize = true;
            this.lblWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWelcome.Location = new System.Drawing.Point(8, 12);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new System.Drawing.Size(306, 16);
            this.lblWelcome.TabIndex = 16;
            this.lblWelcome.Text = "Welcome";
            // 
            // lblIntro1
            // 
            this.lblIntro1.Location = new System.Drawing.Point(11, 41);
            this.lblIntro1.Name = "lblIntro1";
            this.lblIntro1.Size = new System.Drawing.Size(305, 48);
            this.lblIntro1.TabIndex = 27;
            this.lblIntro1.Text = "Please activate your license to continue.";
            // 
            // pbLogo
            // 
            this.pbLogo.BackgroundImage = global::PeldaRix.Properties.Resources.evrovoTab1;
            this.pbLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbLogo.Location = new System.Drawing.Point(399, 2);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(274, 166);
            this.pbLogo.TabIndex = 28;
            this.pbLogo.TabStop = false;
            // 
            // lblIntro2
            // 
            this.lblIntro2.Location = new System.Drawing.Point(11, 89);
            this.lblIntro2.Name = "lblIntro2";
            this.lblIntro2.Size = new System.Drawing.Size(305, 48);
            this.lblIntro2.TabIndex = 29;
            this.lblIntro2.Text = "Enter your details below and press Activate.";
            // 
            // lblEmailInfo
            // 
            this.lblEmailInfo.Location = new System.Drawing.Point(345, 286);
            this.lblEmailInfo.Name = "lblEmailInfo";
            this.lblEmailInfo.Size = new System.Drawing.Size(318, 18);
            this.lblEmailInfo.TabIndex = 30;
            this.lblEmailInfo.Text = "Contact us by email:";
            // 
            // tbAdminId
            // 
            this.tbAdminId.Location = new System.Drawing.Point(114, 146);
            this.tbAdminId.Name = "tbAdminId";
            this.tbAdminId.Size = new System.Drawing.Size(189, 20);
            this.tbAdminId.TabIndex = 1;
            // 
            // tbAdminPass
            // 
            this.tbAdminPass.Location = new System.Drawing.Point(114, 172);
            this.tbAdminPass.Name = "tbAdminPass";
            this.tbAdminPass.Size = new System.Drawing.Size(189, 20);
            this.tbAdminPass.TabIndex = 3;
            // 
            // tbEmail
            // 
            this.tbEmail.Location = new System.Drawing.Point(114, 199);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(189, 20);
            this.tbEmail.TabIndex = 5;
            // 
            // lblAdminId
            // 
            this.lblAdminId.AutoSize = true;
            this.lblAdminId.Location = new System.Drawing.Point(14, 151);
            this.lblAdminId.Name = "lblAdminId";
            this.lblAdminId.Size = new System.Drawing.Size(60, 13);
            this.lblAdminId.TabIndex = 0;
            this.lblAdminId.Text = "AdminID:";
            // 
            // lblAdminPass
            // 
            this.lblAdminPass.AutoSize = true;
            this.lblAdminPass.Location = new System.Drawing.Point(14, 179);
            this.lblAdminPass.Name = "lblAdminPass";
            this.lblAdminPass.Size = new System.Drawing.Size(78, 13);
            this.lblAdminPass.TabIndex = 2;
            this.lblAdminPass.Text = "Password:";
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(14, 206);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(35, 13);
            this.lblEmail.TabIndex = 4;
            this.lblEmail.Text = "Email:";
            // 
            // lblLastname
            // 
            this.lblLastname.AutoSize = true;
            this.lblLastname.Location = new System.Drawing.Point(14, 232);
            this.lblLastname.Name = "lblLastname";
            this.lblLastname.Size = new System.Drawing.Size(61, 13);
            this.lblLastname.TabIndex = 6;
            this.lblLastname.Text = "Last name:";
            // 
            // tbLastname
            // 
            this.tbLastname.Location = new System.Drawing.Point(114, 225);
            this.tbLastname.Name = "tbLastname";
            this.tbLastname.Size = new System.Drawing.Size(189, 20);
            this.tbLastname.TabIndex = 7;
            // 
            // btnOnlineActivate
            // 
            this.btnOnlineActivate.Location = new System.Drawing.Point(519, 548);
            this.btnOnlineActivate.Name = "btnOnlineActivate";
            this.btnOnlineActivate.Size = new System.Drawing.Size(75, 23);
            this.btnOnlineActivate.TabIndex = 16;
            this.btnOnlineActivate.Text = "Activate";
            this.btnOnlineActivate.UseVisualStyleBackColor = true;
            this.btnOnlineActivate.Click += new System.EventHandler(this.btnOnlineActivate_Click);
            // 
            // lblFirstname
            // 
            this.lblFirstname.AutoSize = true;
            this.lblFirstname.Location = new System.Drawing.Point(14, 258);
            this.lblFirstname.Name = "lblFirstname";
            this.lblFirstname.Size = new System.Drawing.Size(69, 13);
            this.lblFirstname.TabIndex = 8;
            this.lblFirstname.Text = "First name:";
            // 
            // tbFirstname
            // 
            this.tbFirstname.Location = new System.Drawing.Point(114, 251);
            this.tbFirstname.Name = "tbFirstname";
            this.tbFirstname.Size = new System.Drawing.Size(189, 20);
            this.tbFirstname.TabIndex = 9;
            // 
            // lblTerms
            // 
            this.lblTerms.AutoSize = true;
            this.lblTerms.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTerms.Location = new System.Drawing.Point(11, 375);
            this.lblTerms.Name = "lblTerms";
            this.lblTerms.Size = new System.Drawing.Size(171, 13);
            this.lblTerms.TabIndex = 43;
            this.lblTerms.Text = "Terms of use";
            // 
            // rtbTerms
            // 
            this.rtbTerms.AcceptsTab = true;
            this.rtbTerms.DetectUrls = false;
            this.rtbTerms.HideSelection = false;
            this.rtbTerms.Location = new System.Drawing.Point(8, 391);
            this.rtbTerms.Name = "rtbTerms";
            this.rtbTerms.ReadOnly = true;
            this.rtbTerms.Size = new System.Drawing.Size(665, 151);
            this.rtbTerms.TabIndex = 11;
            this.rtbTerms.TabStop = false;
            this.rtbTerms.Text = resources.GetString("rtbTerms.Text");
            // 
            // lblRequired1
            // 
            this.lblRequired1.AutoSize = true;
            this.lblRequired1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRequired1.Location = new System.Drawing.Point(306, 149);
            this.lblRequired1.Name = "lblRequired1";
            this.lblRequired1.Size = new System.Drawing.Size(13, 16);
            this.lblRequired1.TabIndex = 45;
            this.lblRequired1.Text = "*";
            // 
            // lblRequired2
            // 
            this.lblRequired2.AutoSize = true;
            this.lblRequired2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRequired2.Location = new System.Drawing.Point(306, 200);
            this.lblRequired2.Name = "lblRequired2";
            this.lblRequired2.Size = new System.Drawing.Size(13, 16);
            this.lblRequired2.TabIndex = 46;
            this.lblRequired2.Text = "*";
            // 
            // lblRequired3
            // 
            this.lblRequired3.AutoSize = true;
            this.lblRequired3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRequired3.Location = new System.Drawing.Point(306, 176);
            this.lblRequired3.Name = "lblRequired3";
            this.lblRequired3.Size = new System.Drawing.Size(13, 16);
            this.lblRequired3.TabIndex = 47;
            this.lblRequired3.Text = "*";
            // 
            // gbLicenseType
            // 
            this.gbLicenseType.Controls.Add(this.lnkBoxStudy);
            this.gbLicenseType.Controls.Add(this.lblNetId);
            this.gbLicenseType.Controls.Add(this.tbNetId);
            this.gbLicenseType.Controls.Add(this.cbAcademicUnit);
            this.gbLicenseType.Controls.Add(this.rbWebUser);
            this.gbLicenseType.Location = new System.Drawing.Point(8, 320);
            this.gbLicenseType.Name = "gbLicenseType";
            this.gbLicenseType.Size = new System.Drawing.Size(665, 52);
            this.gbLicenseType.TabIndex = 10;
            this.gbLicenseType.TabStop = false;
            this.gbLicenseType.Text = "License type";
            // 
            // lnkBoxStudy
            // 
            this.lnkBoxStudy.AutoSize = true;
            this.lnkBoxStudy.Location = new System.Drawing.Point(582, 22);
            this.lnkBoxStudy.Name = "lnkBoxStudy";
            this.lnkBoxStudy.Size = new System.Drawing.Size(73, 13);
            this.lnkBoxStudy.TabIndex = 14;
            this.lnkBoxStudy.TabStop = true;
            this.lnkBoxStudy.Text = "More info";
            this.lnkBoxStudy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkBoxStudy_LinkClicked);
            // 
            // lblNetId
            // 
            this.lblNetId.AutoSize = true;
            this.lblNetId.Location = new System.Drawing.Point(247, 22);
            this.lblNetId.Name = "lblNetId";
            this.lblNetId.Size = new System.Drawing.Size(28, 13);
            this.lblNetId.TabIndex = 12;
            this.lblNetId.Text = "netid";
            // 
            // tbNetId
            // 
            this.tbNetId.Enabled = false;
            this.tbNetId.Location = new System.Drawing.Point(278, 19);
            this.tbNetId.Name = "tbNetId";
            this.tbNetId.Size = new System.Drawing.Size(298, 20);
            this.tbNetId.TabIndex = 13;
            // 
            // cbAcademicUnit
            // 
            this.cbAcademicUnit.AutoSize = true;
            this.cbAcademicUnit.Location = new System.Drawing.Point(137, 20);
            this.cbAcademicUnit.Name = "cbAcademicUnit";
            this.cbAcademicUnit.Size = new System.Drawing.Size(84, 17);
            this.cbAcademicUnit.TabIndex = 12;
            this.cbAcademicUnit.Text = "Academic unit";
            this.cbAcademicUnit.UseVisualStyleBackColor = true;
            this.cbAcademicUnit.CheckedChanged += new System.EventHandler(this.tbNetId_TextChanged);
            // 
            // rbWebUser
            // 
            this.rbWebUser.AutoSize = true;
            this.rbWebUser.Checked = true;
            this.rbWebUser.Location = new System.Drawing.Point(18, 20);
            this.rbWebUser.Name = "rbWebUser";
            this.rbWebUser.Size = new System.Drawing.Size(69, 17);
            this.rbWebUser.TabIndex = 11;
            this.rbWebUser.TabStop = true;
            this.rbWebUser.Text = "Individual";
            this.rbWebUser.UseVisualStyleBackColor = true;
            // 
            // btnOfflineActivate
            // 
            this.btnOfflineActivate.Location = new System.Drawing.Point(8, 548);
            this.btnOfflineActivate.Name = "btnOfflineActivate";
            this.btnOfflineActivate.Size = new System.Drawing.Size(116, 23);
            this.btnOfflineActivate.TabIndex = 15;
            this.btnOfflineActivate.Text = "Offline activation";
            this.btnOfflineActivate.UseVisualStyleBackColor = true;
            this.btnOfflineActivate.Click += new System.EventHandler(this.btnOfflineActivate_Click);
            // 
            // lblRequiredNote
            // 
            this.lblRequiredNote.AutoSize = true;
            this.lblRequiredNote.Location = new System.Drawing.Point(17, 285);
            this.lblRequiredNote.Name = "lblRequiredNote";
            this.lblRequiredNote.Size = new System.Drawing.Size(266, 13);
            this.lblRequiredNote.TabIndex = 49;
            this.lblRequiredNote.Text = "* required";
            // 
            // frmWelcomeToEvrovo
            // 
            this.AcceptButton = this.btnOnlineActivate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(683, 578);
            this.Controls.Add(this.lblRequiredNote);
            this.Controls.Add(this.btnOfflineActivate);
            this.Controls.Add(this.gbLicenseType);
            this.Controls.Add(this.lblRequired3);
            this.Controls.Add(this.lblRequired2);
            this.Controls.Add(this.lblRequired1);
            this.Controls.Add(this.rtbTerms);
            this.Controls.Add(this.lblTerms);
            this.Controls.Add(this.lblFirstname);
            this.Controls.Add(this.tbFirstname);
            this.Controls.Add(this.btnOnlineActivate);
            this.Controls.Add(this.lblLastname);
            this.Controls.Add(this.tbLastname);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.lblAdminPass);
            this.Controls.Add(this.lblAdminId);
            this.Controls.Add(this.tbEmail);
            this.Controls.Add(this.tbAdminPass);
            this.Controls.Add(this.tbAdminId);
            this.Controls.Add(this.lblEmailInfo);
            this.Controls.Add(this.lblIntro2);
            this.Controls.Add(this.pbLogo);
            this.Controls.Add(this.lblIntro1);
            this.Controls.Add(this.lnkItStat);
            this.Controls.Add(this.lblSupportHeading);
            this.Controls.Add(this.lblSupport);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lnkEmail);
            this.Controls.Add(this.lblWelcome);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmWelcomeToEvrovo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Welcome to Evrovo";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWelcomeToEvrovo_FormClosing);
            this.Load += new System.EventHandler(this.frmWelcomeToEvrovo_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.gbLicenseType.ResumeLayout(false);
            this.gbLicenseType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.LinkLabel lnkItStat;
        private System.Windows.Forms.Label lblSupportHeading;
        private System.Windows.Forms.Label lblSupport;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.LinkLabel lnkEmail;
        private System.Windows.Forms.Label lblWelcome;
        private System.Windows.Forms.Label lblIntro1;
        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.Label lblIntro2;
        private System.Windows.Forms.Label lblEmailInfo;
        private System.Windows.Forms.TextBox tbAdminId;
        private System.Windows.Forms.TextBox tbAdminPass;
        private System.Windows.Forms.TextBox tbEmail;
        private System.Windows.Forms.Label lblAdminId;
        private System.Windows.Forms.Label lblAdminPass;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Label lblLastname;
        private System.Windows.Forms.TextBox tbLastname;
        private System.Windows.Forms.Button btnOnlineActivate;
        private System.Windows.Forms.Label lblFirstname;
        private System.Windows.Forms.TextBox tbFirstname;
        private System.Windows.Forms.Label lblTerms;
        private System.Windows.Forms.RichTextBox rtbTerms;
        private System.Windows.Forms.Label lblRequired1;
        private System.Windows.Forms.Label lblRequired2;
        private System.Windows.Forms.Label lblRequired3;
        private System.Windows.Forms.GroupBox gbLicenseType;
        private System.Windows.Forms.TextBox tbNetId;
        private System.Windows.Forms.RadioButton cbAcademicUnit;
        private System.Windows.Forms.RadioButton rbWebUser;
        private System.Windows.Forms.LinkLabel lnkBoxStudy;
        private System.Windows.Forms.Button btnOfflineActivate;
        private System.Windows.Forms.Label lblNetId;
        private System.Windows.Forms.Label lblRequiredNote;
    }
}
