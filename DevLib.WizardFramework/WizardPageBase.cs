using System.Drawing;
using System.Windows.Forms;
using DevLib.Bundle;
using DevLib.Utilities;

namespace DevLib.WizardFramework
{
    /// <summary>
    /// A page of the setup wizard: a header (icon and title), the page's content and the wizard's buttons.
    /// Pages fill pnlContent and override the hooks; Finish calls OnFinishButtonClicked and, when it
    /// returns true, closes the wizard's window.
    /// </summary>
    public class WizardPageBase : UserControl
    {
        protected Panel pnlHeader = new Panel { Dock = DockStyle.Top, Height = 60 };
        protected Panel pnlContent = new Panel { Dock = DockStyle.Fill };
        protected Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 45 };
        protected PictureBox Icon = new PictureBox { Location = new Point(10, 6), Size = new Size(48, 48) };
        protected Label Header1 = new Label { Location = new Point(70, 18), AutoSize = true };
        protected Button btnPrevious = new Button { Text = "< Back", Location = new Point(370, 10) };
        protected Button btnNext = new Button { Text = "Next >", Location = new Point(450, 10) };
        protected Button btnFinish = new Button { Text = "Finish", Location = new Point(450, 10), Visible = false };
        protected Button btnCancel = new Button { Text = "Cancel", Location = new Point(540, 10) };

        public WizardPageBase()
        {
            Size = new Size(700, 360);
            pnlHeader.Controls.AddRange(new Control[] { Icon, Header1 });
            pnlButtons.Controls.AddRange(new Control[] { btnPrevious, btnNext, btnFinish, btnCancel });
            Controls.AddRange(new Control[] { pnlContent, pnlButtons, pnlHeader });
            btnFinish.Click += (sender, e) =>
            {
                if (OnFinishButtonClicked())
                {
                    FindForm()?.Close();
                }
            };
        }

        public WizardPageBase(string pageName, IWizard wizard)
            : this()
        {
            Name = pageName;
        }

        public BundleConfig BundleConfig { get; set; }

        protected ILogWriter LogWriter { get; } = new LogWriter();

        /// <summary>Whether the wizard shows this page.</summary>
        public virtual bool AllowToShow => true;

        /// <summary>Called by the wizard before it moves to the next page; false keeps this page.</summary>
        public virtual bool BeforeGoingNextPage()
        {
            return true;
        }

        protected virtual bool OnFinishButtonClicked()
        {
            return true;
        }
    }
}
