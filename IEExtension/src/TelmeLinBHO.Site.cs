using System.Collections.Generic;
using System.Linq;
using mshtml;
using Timer = System.Timers.Timer;

namespace IEExtension
{
    public partial class TelmeLinBHO
    {
        /// <summary>
        /// IE hands in its browser when it loads this object and null when it unloads it; the
        /// page events of the previous browser are unhooked first.
        /// </summary>
        public void SetSite(object pUnkSite)
        {
            if (webBrowser != null)
            {
                webBrowser.DocumentComplete -= OnDocumentComplete;
                webBrowser.BeforeNavigate2 -= webBrowser_BeforeNavigate2;
            }

            webBrowser = pUnkSite as SHDocVw.WebBrowser;
            if (webBrowser != null)
            {
                webBrowser.DocumentComplete += OnDocumentComplete;
                webBrowser.BeforeNavigate2 += webBrowser_BeforeNavigate2;
            }
        }

        /// <summary>
        /// Adds a BUTTON_WIDTH x BUTTON_HEIGHT image to the page body, placed over the player by
        /// UpdateButton, whose clicks go to buttonClass_HTMLImgEvents_Event_onclick. A player that
        /// has a button already counts as done; a second player with a source already used in this
        /// scan gets none. A one-shot document timer places the button again once the page has
        /// settled; navigation cancels it.
        /// </summary>
        private bool CreateButton(IHTMLElement player, HTMLDocument document)
        {
            if (playerButtons.Any(pair => pair.Key == player))
                return true;

            string path = (player.getAttribute("src", 0) ?? player.getAttribute("data", 0))?.ToString();
            if (path != null && usedPath.Contains(path))
                return false;

            IHTMLElement button = document.createElement("img");
            button.id = VD_BUTTON_ID;
            button.setAttribute("alt", "Download with TelmeLin", 0);
            button.setAttribute("width", BUTTON_WIDTH, 0);
            button.setAttribute("height", BUTTON_HEIGHT, 0);
            button.style.position = "absolute";
            ((IHTMLDOMNode)document.body).appendChild((IHTMLDOMNode)button);
            UpdateButton(player, button);

            eventProxies.Add(HtmlEventProxy.Create("onclick", button, (sender, evt) => buttonClass_HTMLImgEvents_Event_onclick()));
            playerButtons.Add(new KeyValuePair<IHTMLElement, IHTMLElement>(player, button));
            if (path != null)
                usedPath.Add(path);

            Timer timer = new Timer(1000) { AutoReset = false };
            timer.Elapsed += (sender, e) => UpdateButton(player, button);
            documentTimers.Add(timer);
            timer.Start();
            return true;
        }
    }
}
