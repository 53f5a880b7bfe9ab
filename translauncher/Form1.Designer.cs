namespace translauncher
{
    partial class Form1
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.txtTransFiles = new System.Windows.Forms.TextBox();
            this.btnTransBrowse = new System.Windows.Forms.Button();
            this.txtInstall = new System.Windows.Forms.TextBox();
            this.btnInstallBrowse = new System.Windows.Forms.Button();
            this.btnLaunchJp = new System.Windows.Forms.Button();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.btnLaunchUk = new System.Windows.Forms.Button();
            this.chkBackground = new System.Windows.Forms.CheckBox();
            this.txtVersion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtTransFiles
            // 
            this.txtTransFiles.Enabled = false;
            this.txtTransFiles.Font = new System.Drawing.Font("Lucida Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTransFiles.Location = new System.Drawing.Point(35, 233);
            this.txtTransFiles.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.txtTransFiles.Name = "txtTransFiles";
            this.txtTransFiles.ReadOnly = true;
            this.txtTransFiles.Size = new System.Drawing.Size(504, 20);
            this.txtTransFiles.TabIndex = 0;
            // 
            // btnTransBrowse
            // 
            this.btnTransBrowse.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnTransBrowse.Enabled = false;
            this.btnTransBrowse.Location = new System.Drawing.Point(541, 232);
            this.btnTransBrowse.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnTransBrowse.Name = "btnTransBrowse";
            this.btnTransBrowse.Size = new System.Drawing.Size(32, 22);
            this.btnTransBrowse.TabIndex = 1;
            this.btnTransBrowse.Text = "...";
            this.btnTransBrowse.UseVisualStyleBackColor = true;
            this.btnTransBrowse.Click += new System.EventHandler(this.btnTransBrowse_Click);
            // 
            // txtInstall
            // 
            this.txtInstall.Font = new System.Drawing.Font("Lucida Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtInstall.Location = new System.Drawing.Point(35, 157);
            this.txtInstall.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.txtInstall.Name = "txtInstall";
            this.txtInstall.ReadOnly = true;
            this.txtInstall.Size = new System.Drawing.Size(504, 20);
            this.txtInstall.TabIndex = 0;
            // 
            // btnInstallBrowse
            // 
            this.btnInstallBrowse.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnInstallBrowse.Location = new System.Drawing.Point(541, 156);
            this.btnInstallBrowse.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnInstallBrowse.Name = "btnInstallBrowse";
            this.btnInstallBrowse.Size = new System.Drawing.Size(32, 22);
            this.btnInstallBrowse.TabIndex = 1;
            this.btnInstallBrowse.Text = "...";
            this.btnInstallBrowse.UseVisualStyleBackColor = true;
            this.btnInstallBrowse.Click += new System.EventHandler(this.btnInstallBrowse_Click);
            // 
            // btnLaunchJp
            // 
            this.btnLaunchJp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLaunchJp.Enabled = false;
            this.btnLaunchJp.Image = global::translauncher.Properties.Resources.japan_flag;
            this.btnLaunchJp.Location = new System.Drawing.Point(131, 276);
            this.btnLaunchJp.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnLaunchJp.Name = "btnLaunchJp";
            this.btnLaunchJp.Size = new System.Drawing.Size(143, 65);
            this.btnLaunchJp.TabIndex = 5;
            this.btnLaunchJp.UseVisualStyleBackColor = true;
            this.btnLaunchJp.Click += new System.EventHandler(this.btnLaunchJp_Click);
            // 
            // txtLog
            // 
            this.txtLog.Font = new System.Drawing.Font("Lucida Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLog.ForeColor = System.Drawing.SystemColors.InfoText;
            this.txtLog.Location = new System.Drawing.Point(35, 371);
            this.txtLog.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtLog.Size = new System.Drawing.Size(538, 66);
            this.txtLog.TabIndex = 7;
            // 
            // btnLaunchUk
            // 
            this.btnLaunchUk.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLaunchUk.Enabled = false;
            this.btnLaunchUk.Image = global::translauncher.Properties.Resources.usauk;
            this.btnLaunchUk.Location = new System.Drawing.Point(329, 276);
            this.btnLaunchUk.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnLaunchUk.Name = "btnLaunchUk";
            this.btnLaunchUk.Size = new System.Drawing.Size(143, 65);
            this.btnLaunchUk.TabIndex = 8;
            this.btnLaunchUk.UseVisualStyleBackColor = true;
            this.btnLaunchUk.Click += new System.EventHandler(this.btnLaunchUK_Click);
            // 
            // chkBackground
            // 
            this.chkBackground.AutoSize = true;
            this.chkBackground.BackColor = System.Drawing.Color.Transparent;
            this.chkBackground.Checked = true;
            this.chkBackground.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBackground.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkBackground.Font = new System.Drawing.Font("Lucida Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBackground.Location = new System.Drawing.Point(24, 454);
            this.chkBackground.Name = "chkBackground";
            this.chkBackground.Size = new System.Drawing.Size(219, 18);
            this.chkBackground.TabIndex = 9;
            this.chkBackground.Text = "Run in background while game runs";
            this.chkBackground.UseVisualStyleBackColor = false;
            this.chkBackground.CheckedChanged += new System.EventHandler(this.chkBackground_CheckedChanged);
            // 
            // txtVersion
            // 
            this.txtVersion.AutoSize = true;
            this.txtVersion.BackColor = System.Drawing.Color.Transparent;
            this.txtVersion.ForeColor = System.Drawing.Color.SteelBlue;
            this.txtVersion.Location = new System.Drawing.Point(546, 93);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.Size = new System.Drawing.Size(30, 12);
            this.txtVersion.TabIndex = 10;
            this.txtVersion.Text = "V1.0";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(596, 477);
            this.Controls.Add(this.txtVersion);
            this.Controls.Add(this.chkBackground);
            this.Controls.Add(this.btnTransBrowse);
            this.Controls.Add(this.txtTransFiles);
            this.Controls.Add(this.txtInstall);
            this.Controls.Add(this.btnInstallBrowse);
            this.Controls.Add(this.btnLaunchUk);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.btnLaunchJp);
            this.Font = new System.Drawing.Font("Lucida Sans", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(612, 515);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(612, 515);
            this.Name = "Form1";
            this.Text = "Phantasy Star Online 2: Translation Launcher";
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtTransFiles;
        private System.Windows.Forms.Button btnTransBrowse;
        private System.Windows.Forms.TextBox txtInstall;
        private System.Windows.Forms.Button btnInstallBrowse;
        private System.Windows.Forms.Button btnLaunchJp;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.Button btnLaunchUk;
        private System.Windows.Forms.CheckBox chkBackground;
        private System.Windows.Forms.Label txtVersion;
    }
}
