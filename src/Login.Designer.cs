namespace ZallaNix
{
    partial class Login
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Login));
            this.panelmain = new System.Windows.Forms.Panel();
            this.pnlCenter = new System.Windows.Forms.Panel();
            this.pnlCompany = new System.Windows.Forms.Panel();
            this.Mainpnl = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.Centerpnl = new System.Windows.Forms.Panel();
            this.lstCompanies = new System.Windows.Forms.ListBox();
            this.Separatorline = new System.Windows.Forms.Label();
            this.Logopicture = new System.Windows.Forms.PictureBox();
            this.Bottompnl = new System.Windows.Forms.Panel();
            this.lblbottom = new System.Windows.Forms.Label();
            this.btnSignOut = new System.Windows.Forms.Button();
            this.lblEmail = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.Toppnl = new System.Windows.Forms.Panel();
            this.lblTop = new System.Windows.Forms.Label();
            this.Logopanel = new System.Windows.Forms.Panel();
            this.logopictureBox = new System.Windows.Forms.PictureBox();
            this.loginpanel = new System.Windows.Forms.Panel();
            this.Remindme = new System.Windows.Forms.CheckBox();
            this.btnShowPassword = new System.Windows.Forms.Button();
            this.btnClearEmail = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnlogin = new System.Windows.Forms.Button();
            this.txtpassword = new MetroFramework.Controls.MetroTextBox();
            this.txtEmail = new MetroFramework.Controls.MetroTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnminimize = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblAppName = new System.Windows.Forms.Label();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.panelmain.SuspendLayout();
            this.pnlCenter.SuspendLayout();
            this.pnlCompany.SuspendLayout();
            this.Mainpnl.SuspendLayout();
            this.Centerpnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Logopicture)).BeginInit();
            this.Bottompnl.SuspendLayout();
            this.Toppnl.SuspendLayout();
            this.Logopanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logopictureBox)).BeginInit();
            this.loginpanel.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelmain
            // 
            this.panelmain.Controls.Add(this.pnlCenter);
            this.panelmain.Controls.Add(this.pnlTop);
            this.panelmain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelmain.Location = new System.Drawing.Point(0, 0);
            this.panelmain.Name = "panelmain";
            this.panelmain.Size = new System.Drawing.Size(821, 480);
            this.panelmain.TabIndex = 0;
            // 
            // pnlCenter
            // 
            this.pnlCenter.BackColor = System.Drawing.Color.White;
            this.pnlCenter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlCenter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCenter.Controls.Add(this.pnlCompany);
            this.pnlCenter.Controls.Add(this.Logopanel);
            this.pnlCenter.Location = new System.Drawing.Point(0, 42);
            this.pnlCenter.Name = "pnlCenter";
            this.pnlCenter.Size = new System.Drawing.Size(821, 438);
            this.pnlCenter.TabIndex = 30;
            // 
            // pnlCompany
            // 
            this.pnlCompany.BackColor = System.Drawing.Color.White;
            this.pnlCompany.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCompany.Controls.Add(this.Mainpnl);
            this.pnlCompany.Location = new System.Drawing.Point(0, 0);
            this.pnlCompany.Name = "pnlCompany";
            this.pnlCompany.Size = new System.Drawing.Size(821, 436);
            this.pnlCompany.TabIndex = 14;
            this.pnlCompany.Visible = false;
            // 
            // Mainpnl
            // 
            this.Mainpnl.BackColor = System.Drawing.SystemColors.Control;
            this.Mainpnl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Mainpnl.Controls.Add(this.label5);
            this.Mainpnl.Controls.Add(this.Centerpnl);
            this.Mainpnl.Controls.Add(this.Bottompnl);
            this.Mainpnl.Controls.Add(this.label6);
            this.Mainpnl.Controls.Add(this.Toppnl);
            this.Mainpnl.Location = new System.Drawing.Point(43, 28);
            this.Mainpnl.Name = "Mainpnl";
            this.Mainpnl.Size = new System.Drawing.Size(735, 358);
            this.Mainpnl.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label5.Location = new System.Drawing.Point(0, 306);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(733, 1);
            this.label5.TabIndex = 4;
            this.label5.Text = "label5";
            // 
            // Centerpnl
            // 
            this.Centerpnl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.Centerpnl.BackColor = System.Drawing.Color.White;
            this.Centerpnl.Controls.Add(this.lstCompanies);
            this.Centerpnl.Controls.Add(this.Separatorline);
            this.Centerpnl.Controls.Add(this.Logopicture);
            this.Centerpnl.Location = new System.Drawing.Point(1, 47);
            this.Centerpnl.Name = "Centerpnl";
            this.Centerpnl.Size = new System.Drawing.Size(733, 259);
            this.Centerpnl.TabIndex = 31;
            // 
            // lstCompanies
            // 
            this.lstCompanies.BackColor = System.Drawing.Color.White;
            this.lstCompanies.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstCompanies.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lstCompanies.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(183)))), ((int)(((byte)(88)))));
            this.lstCompanies.FormattingEnabled = true;
            this.lstCompanies.ItemHeight = 24;
            this.lstCompanies.Location = new System.Drawing.Point(344, 29);
            this.lstCompanies.Name = "lstCompanies";
            this.lstCompanies.Size = new System.Drawing.Size(350, 192);
            this.lstCompanies.TabIndex = 5;
            this.lstCompanies.SelectedIndexChanged += new System.EventHandler(this.lstCompanies_SelectedIndexChanged);
            // 
            // Separatorline
            // 
            this.Separatorline.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Separatorline.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Separatorline.Location = new System.Drawing.Point(320, 18);
            this.Separatorline.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.Separatorline.Name = "Separatorline";
            this.Separatorline.Size = new System.Drawing.Size(2, 233);
            this.Separatorline.TabIndex = 32;
            // 
            // Logopicture
            // 
            this.Logopicture.BackColor = System.Drawing.Color.White;
            this.Logopicture.Image = ((System.Drawing.Image)(resources.GetObject("Logopicture.Image")));
            this.Logopicture.Location = new System.Drawing.Point(14, 29);
            this.Logopicture.Name = "Logopicture";
            this.Logopicture.Size = new System.Drawing.Size(291, 202);
            this.Logopicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.Logopicture.TabIndex = 0;
            this.Logopicture.TabStop = false;
            // 
            // Bottompnl
            // 
            this.Bottompnl.BackColor = System.Drawing.SystemColors.MenuBar;
            this.Bottompnl.Controls.Add(this.lblbottom);
            this.Bottompnl.Controls.Add(this.btnSignOut);
            this.Bottompnl.Controls.Add(this.lblEmail);
            this.Bottompnl.Location = new System.Drawing.Point(0, 310);
            this.Bottompnl.Name = "Bottompnl";
            this.Bottompnl.Size = new System.Drawing.Size(734, 44);
            this.Bottompnl.TabIndex = 22;
            // 
            // lblbottom
            // 
            this.lblbottom.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblbottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblbottom.Location = new System.Drawing.Point(601, 5);
            this.lblbottom.Name = "lblbottom";
            this.lblbottom.Size = new System.Drawing.Size(2, 35);
            this.lblbottom.TabIndex = 24;
            // 
            // btnSignOut
            // 
            this.btnSignOut.AutoSize = true;
            this.btnSignOut.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(150)))), ((int)(((byte)(65)))));
            this.btnSignOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSignOut.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSignOut.ForeColor = System.Drawing.Color.White;
            this.btnSignOut.Location = new System.Drawing.Point(629, 8);
            this.btnSignOut.Name = "btnSignOut";
            this.btnSignOut.Size = new System.Drawing.Size(75, 29);
            this.btnSignOut.TabIndex = 34;
            this.btnSignOut.Text = "Sign out";
            this.btnSignOut.UseVisualStyleBackColor = false;
            this.btnSignOut.Click += new System.EventHandler(this.btnSignOut_Click);
            // 
            // lblEmail
            // 
            this.lblEmail.BackColor = System.Drawing.Color.Transparent;
            this.lblEmail.ForeColor = System.Drawing.Color.Black;
            this.lblEmail.Location = new System.Drawing.Point(390, 12);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(192, 19);
            this.lblEmail.TabIndex = 0;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label6.Dock = System.Windows.Forms.DockStyle.Top;
            this.label6.Location = new System.Drawing.Point(0, 47);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(733, 1);
            this.label6.TabIndex = 40;
            // 
            // Toppnl
            // 
            this.Toppnl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(233)))), ((int)(((byte)(198)))));
            this.Toppnl.Controls.Add(this.lblTop);
            this.Toppnl.Dock = System.Windows.Forms.DockStyle.Top;
            this.Toppnl.Location = new System.Drawing.Point(0, 0);
            this.Toppnl.Name = "Toppnl";
            this.Toppnl.Size = new System.Drawing.Size(733, 47);
            this.Toppnl.TabIndex = 0;
            // 
            // lblTop
            // 
            this.lblTop.AutoSize = true;
            this.lblTop.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTop.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(118)))), ((int)(((byte)(61)))));
            this.lblTop.Location = new System.Drawing.Point(123, 11);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new System.Drawing.Size(459, 24);
            this.lblTop.TabIndex = 0;
            this.lblTop.Text = "Please select the company you want to open";
            // 
            // Logopanel
            // 
            this.Logopanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Logopanel.Controls.Add(this.logopictureBox);
            this.Logopanel.Controls.Add(this.loginpanel);
            this.Logopanel.Location = new System.Drawing.Point(56, 46);
            this.Logopanel.Name = "Logopanel";
            this.Logopanel.Size = new System.Drawing.Size(711, 342);
            this.Logopanel.TabIndex = 18;
            // 
            // logopictureBox
            // 
            this.logopictureBox.BackColor = System.Drawing.Color.White;
            this.logopictureBox.Image = ((System.Drawing.Image)(resources.GetObject("logopictureBox.Image")));
            this.logopictureBox.Location = new System.Drawing.Point(27, 37);
            this.logopictureBox.Name = "logopictureBox";
            this.logopictureBox.Size = new System.Drawing.Size(267, 269);
            this.logopictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.logopictureBox.TabIndex = 17;
            this.logopictureBox.TabStop = false;
            // 
            // loginpanel
            // 
            this.loginpanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.loginpanel.Controls.Add(this.Remindme);
            this.loginpanel.Controls.Add(this.btnShowPassword);
            this.loginpanel.Controls.Add(this.btnClearEmail);
            this.loginpanel.Controls.Add(this.lblStatus);
            this.loginpanel.Controls.Add(this.btnlogin);
            this.loginpanel.Controls.Add(this.txtpassword);
            this.loginpanel.Controls.Add(this.txtEmail);
            this.loginpanel.Controls.Add(this.label3);
            this.loginpanel.Controls.Add(this.label2);
            this.loginpanel.Controls.Add(this.label1);
            this.loginpanel.Location = new System.Drawing.Point(325, 37);
            this.loginpanel.Name = "loginpanel";
            this.loginpanel.Size = new System.Drawing.Size(349, 269);
            this.loginpanel.TabIndex = 15;
            // 
            // Remindme
            // 
            this.Remindme.AutoSize = true;
            this.Remindme.Checked = true;
            this.Remindme.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Remindme.Location = new System.Drawing.Point(35, 177);
            this.Remindme.Name = "Remindme";
            this.Remindme.Size = new System.Drawing.Size(140, 25);
            this.Remindme.TabIndex = 17;
            this.Remindme.Text = "Remember Me";
            this.Remindme.UseVisualStyleBackColor = true;
            // 
            // btnShowPassword
            // 
            this.btnShowPassword.Font = new System.Drawing.Font("Times New Roman", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnShowPassword.Location = new System.Drawing.Point(292, 139);
            this.btnShowPassword.Name = "btnShowPassword";
            this.btnShowPassword.Size = new System.Drawing.Size(31, 25);
            this.btnShowPassword.TabIndex = 0;
            this.btnShowPassword.Text = "🔒";
            this.btnShowPassword.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnShowPassword.UseVisualStyleBackColor = true;
            this.btnShowPassword.Click += new System.EventHandler(this.btnShowPassword_Click);
            // 
            // btnClearEmail
            // 
            this.btnClearEmail.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnClearEmail.Font = new System.Drawing.Font("Times New Roman", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClearEmail.Location = new System.Drawing.Point(292, 77);
            this.btnClearEmail.Name = "btnClearEmail";
            this.btnClearEmail.Size = new System.Drawing.Size(31, 25);
            this.btnClearEmail.TabIndex = 1;
            this.btnClearEmail.Text = "X";
            this.btnClearEmail.UseVisualStyleBackColor = false;
            this.btnClearEmail.Click += new System.EventHandler(this.btnClearEmail_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.ForeColor = System.Drawing.Color.Black;
            this.lblStatus.Location = new System.Drawing.Point(35, 201);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 21);
            this.lblStatus.TabIndex = 16;
            // 
            // btnlogin
            // 
            this.btnlogin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(150)))), ((int)(((byte)(65)))));
            this.btnlogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnlogin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnlogin.ForeColor = System.Drawing.Color.White;
            this.btnlogin.Location = new System.Drawing.Point(253, 201);
            this.btnlogin.Name = "btnlogin";
            this.btnlogin.Size = new System.Drawing.Size(70, 34);
            this.btnlogin.TabIndex = 3;
            this.btnlogin.Text = "Sign in";
            this.btnlogin.UseVisualStyleBackColor = false;
            this.btnlogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // txtpassword
            // 
            this.txtpassword.BackColor = System.Drawing.Color.White;
            this.txtpassword.Lines = new string[0];
            this.txtpassword.Location = new System.Drawing.Point(35, 140);
            this.txtpassword.MaxLength = 32767;
            this.txtpassword.Name = "txtpassword";
            this.txtpassword.PasswordChar = '●';
            this.txtpassword.PromptText = "Enter your password";
            this.txtpassword.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtpassword.SelectedText = "";
            this.txtpassword.Size = new System.Drawing.Size(260, 23);
            this.txtpassword.TabIndex = 2;
            this.txtpassword.UseSelectable = true;
            this.txtpassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtpassword_KeyPress);
            // 
            // txtEmail
            // 
            this.txtEmail.Lines = new string[0];
            this.txtEmail.Location = new System.Drawing.Point(35, 78);
            this.txtEmail.MaxLength = 32767;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.PasswordChar = '\0';
            this.txtEmail.PromptText = "Enter your email";
            this.txtEmail.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtEmail.SelectedText = "";
            this.txtEmail.Size = new System.Drawing.Size(260, 23);
            this.txtEmail.TabIndex = 1;
            this.txtEmail.UseSelectable = true;
            this.txtEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEmail_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(32, 115);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 18);
            this.label3.TabIndex = 12;
            this.label3.Text = "Password";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(32, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 18);
            this.label2.TabIndex = 11;
            this.label2.Text = "Email";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(19, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 19);
            this.label1.TabIndex = 10;
            this.label1.Text = "Sign in";
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(101)))), ((int)(((byte)(175)))));
            this.pnlTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTop.Controls.Add(this.btnminimize);
            this.pnlTop.Controls.Add(this.btnClose);
            this.pnlTop.Controls.Add(this.lblAppName);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(821, 42);
            this.pnlTop.TabIndex = 10;
            // 
            // btnminimize
            // 
            this.btnminimize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnminimize.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnminimize.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(101)))), ((int)(((byte)(175)))));
            this.btnminimize.FlatAppearance.BorderSize = 0;
            this.btnminimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(101)))), ((int)(((byte)(175)))));
            this.btnminimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(101)))), ((int)(((byte)(175)))));
            this.btnminimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnminimize.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnminimize.ForeColor = System.Drawing.Color.White;
            this.btnminimize.Location = new System.Drawing.Point(754, 0);
            this.btnminimize.Name = "btnminimize";
            this.btnminimize.Padding = new System.Windows.Forms.Padding(1);
            this.btnminimize.Size = new System.Drawing.Size(35, 40);
            this.btnminimize.TabIndex = 16;
            this.btnminimize.Text = "-";
            this.btnminimize.UseVisualStyleBackColor = false;
            this.btnminimize.Click += new System.EventHandler(this.btnminimize_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(101)))), ((int)(((byte)(175)))));
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(101)))), ((int)(((byte)(175)))));
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(101)))), ((int)(((byte)(175)))));
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(101)))), ((int)(((byte)(175)))));
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Location = new System.Drawing.Point(789, 0);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(30, 40);
            this.btnClose.TabIndex = 15;
            this.btnClose.Text = "X";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblAppName
            // 
            this.lblAppName.AutoSize = true;
            this.lblAppName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAppName.ForeColor = System.Drawing.Color.White;
            this.lblAppName.Location = new System.Drawing.Point(11, 9);
            this.lblAppName.Name = "lblAppName";
            this.lblAppName.Size = new System.Drawing.Size(284, 24);
            this.lblAppName.TabIndex = 10;
            this.lblAppName.Text = "TorreTo Printer Connect";
            // 
            // notifyIcon
            // 
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "Torreto";
            this.notifyIcon.Visible = true;
            // 
            // Login
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(821, 480);
            this.Controls.Add(this.panelmain);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "Login";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TorreTo ConnectApp";
            this.Load += new System.EventHandler(this.Login_Load);
            this.Shown += new System.EventHandler(this.LoginPage_Shown);
            this.panelmain.ResumeLayout(false);
            this.pnlCenter.ResumeLayout(false);
            this.pnlCompany.ResumeLayout(false);
            this.Mainpnl.ResumeLayout(false);
            this.Centerpnl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Logopicture)).EndInit();
            this.Bottompnl.ResumeLayout(false);
            this.Bottompnl.PerformLayout();
            this.Toppnl.ResumeLayout(false);
            this.Toppnl.PerformLayout();
            this.Logopanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.logopictureBox)).EndInit();
            this.loginpanel.ResumeLayout(false);
            this.loginpanel.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelmain;
        private System.Windows.Forms.Panel pnlCenter;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label lblAppName;
        private System.Windows.Forms.Button btnminimize;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.PictureBox logopictureBox;
        private System.Windows.Forms.Panel loginpanel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnlogin;
        private System.Windows.Forms.Label lblStatus;
        private MetroFramework.Controls.MetroTextBox txtpassword;
        private MetroFramework.Controls.MetroTextBox txtEmail;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.Panel Logopanel;
        private System.Windows.Forms.Panel pnlCompany;
        private System.Windows.Forms.Panel Mainpnl;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel Bottompnl;
        private System.Windows.Forms.Label lblbottom;
        private System.Windows.Forms.Button btnSignOut;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Panel Centerpnl;
        private System.Windows.Forms.ListBox lstCompanies;
        private System.Windows.Forms.Label Separatorline;
        private System.Windows.Forms.PictureBox Logopicture;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel Toppnl;
        private System.Windows.Forms.Label lblTop;
        private System.Windows.Forms.Button btnShowPassword;
        private System.Windows.Forms.Button btnClearEmail;
        private System.Windows.Forms.CheckBox Remindme;
    }
}
