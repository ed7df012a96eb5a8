/*
 * A wizard page with one checkbox, checked by default, that decides on forward navigation whether
 * the bundle's runtime install command line carries a shortcut switch.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevLib;
using DevLib.WizardFramework;
using DevLib.Bundle;

namespace TelmeLin.WizardPages
{
    public class VDSettingPage : WizardPageBase
    {
        private IContainer components;
        private CheckBox CheckBox1;
        protected Label Line1;
        protected Label Line2;

        public VDSettingPage(string pageName, IWizard wizard)
            : base(pageName, wizard)
        {
            this.InitializeComponent();
        }

        public VDSettingPage()
        {
            this.InitializeComponent();
        }

        public override bool BeforeGoingNextPage()
        {
            // Assigns rather than appends, so any earlier value is replaced, and an unchecked box
            // leaves it empty. It runs before the base call, so it is set whatever the base
            // returns.
            this.BundleConfig.CarrierService.RuntimeInstallCommandLine = CheckBox1.Checked ? " /SHORTCUT " : "";
            return base.BeforeGoingNextPage();
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void
        InitializeComponent()
        {
            this.CheckBox1 = new System.Windows.Forms.CheckBox();
            this.Line1 = new System.Windows.Forms.Label();
            this.Line2 = new System.Windows.Forms.Label();
            this.pnlHeader.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Icon)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlContent
            // 
            this.pnlContent.Controls.Add(this.Line2);
            this.pnlContent.Controls.Add(this.CheckBox1);
            this.pnlContent.Controls.Add(this.Line1);
            // 
            // Header1
            // 
            this.Header1.Text = "Select the components you want to install";
            // 
            // btnNext
            // 
            this.btnNext.FlatAppearance.BorderSize = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatAppearance.BorderSize = 0;
            // 
            // btnFinish
            // 
            this.btnFinish.FlatAppearance.BorderSize = 0;
            // 
            // btnPrevious
            // 
            this.btnPrevious.FlatAppearance.BorderSize = 0;
            // 
            // CheckBox1
            // 
            
            this.CheckBox1.AutoSize = true;
            this.CheckBox1.BackColor = System.Drawing.Color.Transparent;
            this.CheckBox1.Checked = true;
            this.CheckBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBox1.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.CheckBox1.Location = new System.Drawing.Point(35, 90);
            this.CheckBox1.Margin = new System.Windows.Forms.Padding(0);
            this.CheckBox1.Name = "CheckBox1";
            this.CheckBox1.Size = new System.Drawing.Size(161, 23);
            this.CheckBox1.TabIndex = 20;
            this.CheckBox1.Text = "Create a desktop icon";
            this.CheckBox1.UseVisualStyleBackColor = false;
            // 
            // Line1
            // 
            this.Line1.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Line1.Location = new System.Drawing.Point(25, 25);
            this.Line1.Margin = new System.Windows.Forms.Padding(0);
            this.Line1.Name = "Line1";
            this.Line1.Size = new System.Drawing.Size(653, 25);
            this.Line1.TabIndex = 19;
            this.Line1.Text = "Select the additional tasks you would like Setup to perform while installing VDow" +
    "nloader, then click Next.";
            // 
            // Line2
            // 
            this.Line2.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Line2.Location = new System.Drawing.Point(25, 63);
            this.Line2.Margin = new System.Windows.Forms.Padding(0);
            this.Line2.Name = "Line2";
            this.Line2.Size = new System.Drawing.Size(653, 27);
            this.Line2.TabIndex = 21;
            this.Line2.Text = "Additional shortcuts:";
            // 
            // VDSettingPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "VDSettingPage";
            this.pnlHeader.ResumeLayout(false);
            this.pnlContent.ResumeLayout(false);
            this.pnlContent.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Icon)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
