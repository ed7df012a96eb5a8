namespace ExtensionInstaller
{
    partial class frmMain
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
            this.panelFirst = new System.Windows.Forms.Panel();
            this.browsersGroup = new System.Windows.Forms.GroupBox();
            this.btnInstall = new System.Windows.Forms.Button();
            this.chkBrowserChrome = new System.Windows.Forms.CheckBox();
            this.chkBrowserFireFox = new System.Windows.Forms.CheckBox();
            this.chkBrowserIE = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelProgress = new System.Windows.Forms.Panel();
            this.lblProgressDetails = new System.Windows.Forms.Label();
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.btnFinish = new System.Windows.Forms.Button();
            this.gbProgress = new System.Windows.Forms.GroupBox();
            this.panelOptions = new System.Windows.Forms.Panel();
            this.gbOperation = new System.Windows.Forms.GroupBox();
            this.btnInstallOption = new System.Windows.Forms.Button();
            this.btnUninstallOption = new System.Windows.Forms.Button();
            this.panelFirst.SuspendLayout();
            this.browsersGroup.SuspendLayout();
            this.panelProgress.SuspendLayout();
            this.gbProgress.SuspendLayout();
            this.panelOptions.SuspendLayout();
            this.gbOperation.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFirst
            // 
            this.panelFirst.Controls.Add(this.browsersGroup);
            this.panelFirst.Location = new System.Drawing.Point(12, 12);
            this.panelFirst.Name = "panelFirst";
            this.panelFirst.Size = new System.Drawing.Size(465, 135);
            this.panelFirst.TabIndex = 0;
            // 
            // browsersGroup
            // 
            this.browsersGroup.Controls.Add(this.btnInstall);
            this.browsersGroup.Controls.Add(this.chkBrowserChrome);
            this.browsersGroup.Controls.Add(this.chkBrowserFireFox);
            this.browsersGroup.Controls.Add(this.chkBrowserIE);
            this.browsersGroup.Controls.Add(this.label1);
            this.browsersGroup.Location = new System.Drawing.Point(3, 3);
            this.browsersGroup.Name = "browsersGroup";
            this.browsersGroup.Size = new System.Drawing.Size(459, 123);
            this.browsersGroup.TabIndex = 1;
            this.browsersGroup.TabStop = false;
            // 
            // btnInstall
            // 
            this.btnInstall.Location = new System.Drawing.Point(378, 94);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(75, 23);
            this.btnInstall.TabIndex = 5;
            this.btnInstall.Text = "Next";
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // chkBrowserChrome
            // 
            this.chkBrowserChrome.AutoSize = true;
            this.chkBrowserChrome.Location = new System.Drawing.Point(15, 90);
            this.chkBrowserChrome.Name = "chkBrowserChrome";
            this.chkBrowserChrome.Size = new System.Drawing.Size(99, 17);
            this.chkBrowserChrome.TabIndex = 4;
            this.chkBrowserChrome.Text = "Google Chrome";
            this.chkBrowserChrome.UseVisualStyleBackColor = true;
            // 
            // chkBrowserFireFox
            // 
            this.chkBrowserFireFox.AutoSize = true;
            this.chkBrowserFireFox.Location = new System.Drawing.Point(15, 66);
            this.chkBrowserFireFox.Name = "chkBrowserFireFox";
            this.chkBrowserFireFox.Size = new System.Drawing.Size(119, 17);
            this.chkBrowserFireFox.TabIndex = 3;
            this.chkBrowserFireFox.Text = "FireFox (3.0 or later)";
            this.chkBrowserFireFox.UseVisualStyleBackColor = true;
            // 
            // chkBrowserIE
            // 
            this.chkBrowserIE.AutoSize = true;
            this.chkBrowserIE.Location = new System.Drawing.Point(15, 42);
            this.chkBrowserIE.Name = "chkBrowserIE";
            this.chkBrowserIE.Size = new System.Drawing.Size(162, 17);
            this.chkBrowserIE.TabIndex = 2;
            this.chkBrowserIE.Text = "Internet Explorer (6.0 or later)";
            this.chkBrowserIE.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(435, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Please specify web browsers that you want to use with TelmeLin plugin";
            // 
            // panelProgress
            // 
            this.panelProgress.Controls.Add(this.gbProgress);
            this.panelProgress.Location = new System.Drawing.Point(12, 3);
            this.panelProgress.Name = "panelProgress";
            this.panelProgress.Size = new System.Drawing.Size(465, 135);
            this.panelProgress.TabIndex = 1;
            // 
            // lblProgressDetails
            // 
            this.lblProgressDetails.Location = new System.Drawing.Point(13, 16);
            this.lblProgressDetails.Name = "lblProgressDetails";
            this.lblProgressDetails.Size = new System.Drawing.Size(432, 44);
            this.lblProgressDetails.TabIndex = 1;
            this.lblProgressDetails.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbProgress
            // 
            this.pbProgress.Location = new System.Drawing.Point(13, 63);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(432, 23);
            this.pbProgress.TabIndex = 2;
            // 
            // btnFinish
            // 
            this.btnFinish.Location = new System.Drawing.Point(192, 94);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(75, 23);
            this.btnFinish.TabIndex = 3;
            this.btnFinish.Text = "Done";
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // gbProgress
            // 
            this.gbProgress.Controls.Add(this.btnFinish);
            this.gbProgress.Controls.Add(this.pbProgress);
            this.gbProgress.Controls.Add(this.lblProgressDetails);
            this.gbProgress.Location = new System.Drawing.Point(3, 5);
            this.gbProgress.Name = "gbProgress";
            this.gbProgress.Size = new System.Drawing.Size(459, 123);
            this.gbProgress.TabIndex = 0;
            this.gbProgress.TabStop = false;
            // 
            // panelOptions
            // 
            this.panelOptions.Controls.Add(this.gbOperation);
            this.panelOptions.Location = new System.Drawing.Point(12, 3);
            this.panelOptions.Name = "panelOptions";
            this.panelOptions.Size = new System.Drawing.Size(465, 135);
            this.panelOptions.TabIndex = 2;
            // 
            // gbOperation
            // 
            this.gbOperation.Controls.Add(this.btnUninstallOption);
            this.gbOperation.Controls.Add(this.btnInstallOption);
            this.gbOperation.Location = new System.Drawing.Point(3, 3);
            this.gbOperation.Name = "gbOperation";
            this.gbOperation.Size = new System.Drawing.Size(459, 123);
            this.gbOperation.TabIndex = 0;
            this.gbOperation.TabStop = false;
            // 
            // btnInstallOption
            // 
            this.btnInstallOption.Location = new System.Drawing.Point(28, 37);
            this.btnInstallOption.Name = "btnInstallOption";
            this.btnInstallOption.Size = new System.Drawing.Size(161, 49);
            this.btnInstallOption.TabIndex = 0;
            this.btnInstallOption.Text = "Install";
            this.btnInstallOption.UseVisualStyleBackColor = true;
            this.btnInstallOption.Click += new System.EventHandler(this.btnInstallOption_Click);
            // 
            // btnUninstallOption
            // 
            this.btnUninstallOption.Location = new System.Drawing.Point(269, 37);
            this.btnUninstallOption.Name = "btnUninstallOption";
            this.btnUninstallOption.Size = new System.Drawing.Size(161, 49);
            this.btnUninstallOption.TabIndex = 1;
            this.btnUninstallOption.Text = "Uninstall";
            this.btnUninstallOption.UseVisualStyleBackColor = true;
            this.btnUninstallOption.Click += new System.EventHandler(this.btnUninstallOption_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(489, 147);
            this.Controls.Add(this.panelOptions);
            this.Controls.Add(this.panelProgress);
            this.Controls.Add(this.panelFirst);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.Text = "Browser Extension Installer";
            this.panelFirst.ResumeLayout(false);
            this.browsersGroup.ResumeLayout(false);
            this.browsersGroup.PerformLayout();
            this.panelProgress.ResumeLayout(false);
            this.gbProgress.ResumeLayout(false);
            this.panelOptions.ResumeLayout(false);
            this.gbOperation.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelFirst;
        private System.Windows.Forms.GroupBox browsersGroup;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.CheckBox chkBrowserChrome;
        private System.Windows.Forms.CheckBox chkBrowserFireFox;
        private System.Windows.Forms.CheckBox chkBrowserIE;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelProgress;
        private System.Windows.Forms.GroupBox gbProgress;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.ProgressBar pbProgress;
        private System.Windows.Forms.Label lblProgressDetails;
        private System.Windows.Forms.Panel panelOptions;
        private System.Windows.Forms.GroupBox gbOperation;
        private System.Windows.Forms.Button btnUninstallOption;
        private System.Windows.Forms.Button btnInstallOption;
    }
}
