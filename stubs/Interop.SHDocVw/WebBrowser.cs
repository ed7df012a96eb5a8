// Stand-in for Internet Explorer's object model (SHDocVw, the browser object that IE hands a helper
// object as its site). IE itself is not rebuilt: Navigate plays IE loading a page, raising the two
// events that IEExtension handles. Only the members its callers use are here.
namespace SHDocVw
{
    public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object pDisp, ref object URL);

    public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object pDisp, ref object URL, ref object Flags,
        ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel);

    public class WebBrowser
    {
        /// <summary>The page shown (an mshtml.HTMLDocument), null before the first navigation.</summary>
        public object Document { get; private set; }

        public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;
        public event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;

        /// <summary>
        /// Loads document, the page IE would have parsed from url: BeforeNavigate2 first (a handler
        /// may cancel), then the page becomes Document and DocumentComplete follows.
        /// </summary>
        public void Navigate(string url, object document)
        {
            object target = url, flags = 0, frame = null, postData = null, headers = null;
            bool cancel = false;
            BeforeNavigate2?.Invoke(this, ref target, ref flags, ref frame, ref postData, ref headers, ref cancel);
            if (cancel)
                return;
            Document = document;
            DocumentComplete?.Invoke(this, ref target);
        }
    }
}
