using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace LorleVia.Models
{
    /// <summary>
    /// Tells when the user reloads the page of an embedded browser (F5 or Ctrl+R), which raises
    /// no LoadCompleted of its own (only once a page is open).
    /// </summary>
    public class BrowserEventsHook
    {
        public BrowserEventsHook(WebBrowser browser)
        {
            browser.PreviewKeyUp += Browser_PreviewKeyUp;
        }

        public event EventHandler Refreshed;

        private void Browser_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (((WebBrowser)sender).Source != null && (e.Key == Key.F5 || (e.Key == Key.R && Keyboard.Modifiers == ModifierKeys.Control)))
            {
                EventHandler handler = Refreshed;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }
    }
}
