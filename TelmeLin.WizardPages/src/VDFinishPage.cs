/*
 * Final setup wizard page: when Finish is pressed, it can start the installed app with "-ias" and
 * launch the carrier, then shows the offer URL. InitializeComponent puts two labels and two check
 * boxes on the base page's content panel and hides Next and Previous. AllowToShow and
 * OnFinishButtonClicked both read BundleConfig.CarrierService: the first to decide whether the
 * page appears, the second for the install folder, file name and launch. The base Finish handling
 * runs after these steps.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevLib;
using DevLib.WizardFramework;
using DevLib.Bundle;
using DevLib.Services;
using DevLib.Utilities;
using OfferServiceSDK.WizardFramework;


namespace TelmeLin.WizardPages
{
    /// <summary>
    /// Last wizard page, shown only after the carrier service reports Installed; Next and Previous
    /// are hidden so Finish is the only way forward.
    /// </summary>
    public class VDFinishPage : WizardPageBase
    {
        private IContainer components;
        private Label Line1;
        private CheckBox CheckBox1;
        private Label Line2;
        private CheckBox CheckBox2;

        public VDFinishPage(String pageName, IWizard wizard)
            : base(pageName, wizard)
        {
            InitializeComponent();
        }

        public override bool AllowToShow
        {
            get
            {
                return (this.BundleConfig.CarrierService != null) && 
                    (this.BundleConfig.CarrierService.Status == InstallationStatus.Installed);
            }
        }

        /// <summary>
        /// Disposes the designer container only on explicit disposal, and only if it was created;
        /// the base class then releases the rest.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both check boxes start checked, so unless the user clears them, Finish runs both the
        /// "-ias" start and the carrier launch. Layout of the base panels is suspended first and
        /// resumed at the end, so the added controls are placed in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.Line1 = new System.Windows.Forms.Label();
            this.CheckBox1 = new System.Windows.Forms.CheckBox();
            this.Line2 = new System.Windows.Forms.Label();
            this.CheckBox2 = new System.Windows.Forms.CheckBox();
            this.pnlHeader.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Icon)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlContent
            // 
            this.pnlContent.Controls.Add(this.CheckBox2);
            this.pnlContent.Controls.Add(this.Line2);
            this.pnlContent.Controls.Add(this.Line1);
            this.pnlContent.Controls.Add(this.CheckBox1);
            // 
            // Header1
            // 
            this.Header1.Text = "Completing the {Resource ProductName} Setup Wizard";
            // 
            // btnNext
            // 
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatAppearance.BorderSize = 0;
            // 
            // btnFinish
            // 
            this.btnFinish.FlatAppearance.BorderSize = 0;
            this.btnFinish.Visible = true;
            // 
            // btnPrevious
            // 
            this.btnPrevious.FlatAppearance.BorderSize = 0;
            this.btnPrevious.Visible = false;
            // 
            // Line1
            // 
            this.Line1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.Line1.BackColor = Color.Transparent;
            this.Line1.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.Line1.ForeColor = Color.FromArgb(76, 103, 120);
            this.Line1.Location = new Point(195, 25);
            this.Line1.Margin = new Padding(0);
            this.Line1.Name = "Line1";
            this.Line1.Size = new Size(488, 39);
            this.Line1.TabIndex = 4;
            this.Line1.Text = "Setup has finished installing {Resource ProductName} on your computer.   The appli" +
                "cation may be launched by selecting the installed shortcuts.";
            // 
            // CheckBox1
            // 
            this.CheckBox1.AutoSize = true;
            this.CheckBox1.BackColor = Color.Transparent;
            this.CheckBox1.Checked = true;
            this.CheckBox1.CheckState = CheckState.Checked;
            this.CheckBox1.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.CheckBox1.ForeColor = Color.FromArgb(76, 103, 120);
            this.CheckBox1.Location = new Point(205, 105);
            this.CheckBox1.Margin = new Padding(0);
            this.CheckBox1.Name = "CheckBox1";
            this.CheckBox1.Size = new Size(227, 23);
            this.CheckBox1.TabIndex = 5;
            this.CheckBox1.Text = "Launch {Resource ProductName}";
            this.CheckBox1.UseVisualStyleBackColor = true;
            // 
            // Line2
            // 
            this.Line2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.Line2.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.Line2.ForeColor = Color.FromArgb(76, 103, 120);
            this.Line2.Location = new Point(195, 75);
            this.Line2.Margin = new Padding(0);
            this.Line2.Name = "Line2";
            this.Line2.Size = new Size(180, 19);
            this.Line2.TabIndex = 6;
            this.Line2.Text = "Click Finish to exit Setup.";
            // 
            // CheckBox2
            // 
            this.CheckBox2.AutoSize = true;
            this.CheckBox2.BackColor = Color.Transparent;
            this.CheckBox2.Checked = true;
            this.CheckBox2.CheckState = CheckState.Checked;
            this.CheckBox2.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.CheckBox2.ForeColor = Color.FromArgb(76, 103, 120);
            this.CheckBox2.Location = new Point(205, 128);
            this.CheckBox2.Margin = new Padding(0);
            this.CheckBox2.Name = "CheckBox2";
            this.CheckBox2.Size = new Size(142, 23);
            this.CheckBox2.TabIndex = 7;
            this.CheckBox2.Text = "Run with Windows";
            this.CheckBox2.UseVisualStyleBackColor = true;
            // 
            // VDFinishPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "VDFinishPage";
            this.pnlHeader.ResumeLayout(false);
            this.pnlContent.ResumeLayout(false);
            this.pnlContent.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Icon)).EndInit();
            this.ResumeLayout(false);

        }

        protected override bool OnFinishButtonClicked()
        {
            // Both options are honored only while their check box is visible and the carrier
            // service exists, so hiding a box turns its option off.
            if (this.CheckBox2.Checked&&this.CheckBox2.Visible && this.BundleConfig.CarrierService != null)
            {
                // Combine the install folder and the app file name with ".exe" appended, e.g.
                // folder "C:\App" and name "VD" give "C:\App\VD.exe".
                var vpath = Path.Combine(this.BundleConfig.CarrierService.InstallFolder, this.BundleConfig.CarrierService.AppFileName + ".exe");
                LogWriter.Info("Prepare to launch " + vpath + " -ias");
                if (File.Exists(vpath))
                {
                    // A missing executable is logged and skipped, so Finish still proceeds.
                    IOExtensions.Execute(vpath, "-ias", null, false, 5000);
                    LogWriter.Info(vpath + " executed.");
                }
                else
                {
                    LogWriter.Error("File " + vpath + " not found.");
                }
            }

            // The "-ias" start comes before the plain launch.
            if(this.CheckBox1.Checked&&this.CheckBox1.Visible && this.BundleConfig.CarrierService != null)
            {
                this.BundleConfig.CarrierService.LaunchCarrier("");
            }
            
            // The offer page is shown on every Finish, whatever is checked.
            OfferService.Instance.ShowOfferUrl();
            // The extra steps run before the base handler, whose result is returned unchanged.
            return base.OnFinishButtonClicked();
        }
    }
}
