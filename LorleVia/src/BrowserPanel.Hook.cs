using System;
using System.Windows.Threading;
using mshtml;

namespace LorleVia
{
    public partial class BrowserPanel
    {
        /// <summary>The id of the update button on the application's browse-tabs page.</summary>
        private const string UpdateButtonId = "vdUpdateButton";

        /// <summary>
        /// Hands the click of the update button on the browse-tabs page to UpdateButton_Clicked.
        /// After a load the page may not hold the button yet: then one more try follows a second
        /// later (HookVDUpdateButton, which does not try again).
        /// </summary>
        private void HookToVDUpdateButton(bool canCheckForUrlInDownload)
        {
            if (this.updateButton != null)
                return;

            HTMLDocument document = this.browserHost.Document as HTMLDocument;
            if (document != null)
                this.updateButton = document.getElementById(UpdateButtonId);

            if (this.updateButton != null)
            {
                ((HTMLButtonElementEvents2_Event)this.updateButton).onclick += UpdateButton_Clicked;
            }
            else if (canCheckForUrlInDownload)
            {
                var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
                timer.Tick += (o, e) => timer.Stop();
                timer.Tick += HookVDUpdateButton;
                timer.Start();
            }
        }
    }
}
