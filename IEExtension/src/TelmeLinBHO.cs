/*
 * Runs in the browser as a helper object that finds large Flash or video players on supported
 * pages and hands the page URL to an external TelmeLin program. OnDocumentComplete remembers the
 * browser's current document and rechecks every remembered one. CheckDocument, under syncRoot,
 * tests the URL with SupportedSitesManager, scans tags through ProcessVideoTags and starts one 500
 * ms timer; each tick repositions the pairs in playerButtons or, while there are none, rescans the
 * current document. InitDownload either messages a running TelmeLin or starts it from the path
 * kept in the registry under this class's Browser Helper Objects key. webBrowser_BeforeNavigate2
 * resets per-page state through ClearState.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using Microsoft.Win32;
using mshtml;
using SHDocVw;
using Timer = System.Timers.Timer;

namespace IEExtension
{
    // The App Guid
    [GuidAttribute("7b523e7c-f096-4e36-a0cb-7efeb5c675c1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public partial class TelmeLinBHO : IObjectWithSite
    {
        #region Constants
        private const string VD_BUTTON_ID = "vdBtn";
        private const string BHOKEYNAME = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects";
        private const string KEYNAME_VD_LOCATION = "VDLocation";
        private const string LOG_PATH = @"c:\temp\ie_plugin.log";
        /// <summary>
        /// Button size in pixels; UpdateButton uses both to place the button against the player's
        /// top-right corner.
        /// </summary>
        private const int BUTTON_HEIGHT = 38;
        private const int BUTTON_WIDTH = 196;
        /// <summary>
        /// Page position and size in pixels, as GetPlayerRect computes them.
        /// </summary>
        private class Rectangle
        {
            public Rectangle(int left, int top, int width, int height)
            {
                Left = left;
                Top = top;
                Width = width;
                Height = height;
            }
            public int Left { get; set; }
            public int Top { get; set; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
        #endregion

        /// <summary>
        /// The hosting browser; each path that uses it checks for null first, and GetSite returns
        /// it.
        /// </summary>
        private SHDocVw.WebBrowser webBrowser = null;
        /// <summary>
        /// Emptied at the end of every ProcessVideoTags call.
        /// </summary>
        private IList<string> usedPath = null;
        /// <summary>
        /// Created once, by the first CheckDocument that reaches it on a supported URL, and left
        /// running.
        /// </summary>
        private Timer updateTimer = null;
        /// <summary>
        /// Each pair holds a player element (Key) and its button element (Value); the timer reads
        /// the list under syncRoot.
        /// </summary>
        private IList<KeyValuePair<IHTMLElement, IHTMLElement>> playerButtons = null;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so this lock keeps the
        /// timer's work on playerButtons and its CheckDocument calls from overlapping the browser
        /// thread's CheckDocument and ClearState.
        /// </summary>
        private readonly object syncRoot = new object();

        IList<Timer> documentTimers = new List<Timer>();
        /// <summary>
        /// Documents seen by OnDocumentComplete, with no duplicates; each is rechecked on every
        /// later DocumentComplete until ClearState empties the list.
        /// </summary>
        IList<HTMLDocument> handledDocuments = new List<HTMLDocument>();

        /// <summary>
        /// The user is asked for the executable only when the registry holds no location. The
        /// VDLocation setter writes only if this class's GUID subkey already exists, as RegisterBHO
        /// creates it; otherwise the chosen path is not kept.
        /// </summary>
        public TelmeLinBHO()
        {
            if (string.IsNullOrEmpty(this.VDLocation))
            {
                if (MessageBox.Show("TelmeLin not found. Press 'Yes' if you have TelmeLin installed and you want to specify its location.", "TelmeLin add-on",
                    MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    // The filter lists only files named TelmeLin.exe.
                    FileDialog fileDialog = new OpenFileDialog
                    {
                        Filter = "(Telmelin)|TelmeLin.exe"
                    };

                    if (fileDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(fileDialog.FileName))
                        this.VDLocation = fileDialog.FileName;
                }
            }

            usedPath = new List<string>();
            playerButtons = new List<KeyValuePair<IHTMLElement, IHTMLElement>>();
        }

        #region Browser
        /// <summary>
        /// pDisp and URL are not read; the document added is always webBrowser.Document.
        /// </summary>
        public void OnDocumentComplete(object pDisp, ref object URL)
        {
            if (webBrowser != null)
            {
                HTMLDocument document = webBrowser.Document as HTMLDocument;
                if (document != null)
                {
                    if (!handledDocuments.Contains(document))
                        handledDocuments.Add(document);

                    // Every remembered document is rechecked, not only the one just added.
                    foreach (HTMLDocument handledDocument in handledDocuments)
                    {
                        CheckDocument(handledDocument);
                    }
                }
            }
        }

        private void CheckDocument(HTMLDocument document)
        {
            // The lock covers the whole if statement, including ProcessVideoTags and the lazy
            // timer creation, so only one timer is ever created.
            lock (syncRoot)
            if (this.IsSupportedURL(document.location.href))
            {
                try
                {
                    ProcessVideoTags(document);

                    if (updateTimer == null)
                    {
                        updateTimer = new Timer(500);
                        updateTimer.Elapsed += updateTimer_Elapsed;
                        updateTimer.Start();
                    }
                }
                catch (Exception ex)
                {
                    // The exception is swallowed, so one failing document does not stop
                    // OnDocumentComplete's loop or the timer thread.
                    DebugMessage(ex.Source + "\n" + ex.Message + "\n" + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// While any pair exists, each tick only repositions buttons so they follow layout changes;
        /// while none exists, each tick rescans the current document, so players added after load
        /// are still found.
        /// </summary>
        void updateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (syncRoot)
            if (playerButtons != null && playerButtons.Count > 0)
            {
                foreach (var data in playerButtons)
                {
                    // Pairs with a null element are skipped, not removed.
                    if (data.Key != null && data.Value != null)
                    {
                        UpdateButton(data.Key, data.Value);
                    }
                }
            }
            else if (webBrowser != null && webBrowser.Document != null && webBrowser.Document is HTMLDocument)
            {
                CheckDocument((HTMLDocument)webBrowser.Document);
            }
        }

        private bool IsSupportedURL(string url)
        {
            return SupportedSitesManager.IsSupported(url);
        }

        /// <summary>
        /// VDLocation reads the registry on every access, so it is copied once and the same path is
        /// both checked and started. Returns true only when the file exists and Process.Start
        /// returned; exceptions from Process.Start are not caught here.
        /// </summary>
        private bool RunTelmeLin(string args)
        {
            bool result = false;

            if (!string.IsNullOrEmpty(VDLocation))
            {
                string localLocation = VDLocation;
                DebugMessage(string.Format(@"RunTelmeLin: {0} {1}", localLocation, args));
                if (File.Exists(localLocation))
                {
                    Process.Start(localLocation, args);
                    result = true;
                }
                else
                {
                    DebugMessage(localLocation + @" doesn't exist.");
                }
            }

            return result;
        }

        /// <summary>
        /// Walks every top-level window titled "TelmeLin" and stops at the first whose class
        /// starts with "hwndwrapper[telmelin", so a browser tab or other window with the same
        /// title is skipped.
        /// </summary>
        private IntPtr FindTelmeLin()
        {
            IntPtr chrildWnd = new IntPtr();
            try
            {
                bool internalWnd = false;
                do
                {
                    // With a zero parent, FindWindowEx walks the top-level windows; passing the
                    // previous handle as childAfter continues after it, and a zero result ends the
                    // walk.
                    chrildWnd = Win32.FindWindowEx(IntPtr.Zero, chrildWnd, null, "TelmeLin");
                    if (chrildWnd != IntPtr.Zero)
                    {
                        string cn = Win32.GetWindowClassName(chrildWnd);
                        if (!string.IsNullOrEmpty(cn))
                            internalWnd = cn.ToLower().StartsWith("hwndwrapper[telmelin");
                    }
                } while (chrildWnd != IntPtr.Zero && !internalWnd);
            }
            catch (Exception ex)
            {
                DebugMessage(string.Format("FindTelmeLin exception: {0}", ex.Message));
            }
            return chrildWnd;
        }

        /// <summary>
        /// Three passes run in order: Flash embed tags, then video tags with a src attribute, then
        /// Flash object tags. A later pass runs only if no earlier one set embedTagFound. Within a
        /// pass every qualifying element goes to CreateButton, and embedTagFound keeps the result
        /// of the last call.
        /// </summary>
        private void ProcessVideoTags(HTMLDocument document)
        {
            IHTMLElementCollection objectTags = document.getElementsByTagName("object");
            bool embedTagFound = false;

            if (!embedTagFound)
            {
                IHTMLElementCollection embedTags = document.getElementsByTagName("embed");
                if (embedTags != null)
                {
                    foreach (HTMLEmbedClass embedTag in embedTags)
                    {
                        // Each element has its own try, so one failing element does not end the
                        // pass.
                        try
                        {
                            IHTMLAttributeCollection attrColl = (IHTMLAttributeCollection)embedTag.attributes;
                            string type = null;
                            if (attrColl != null)
                            {
                                foreach (IHTMLDOMAttribute2 attribute in attrColl)
                                {
                                    if (attribute != null && attribute.name == "type")
                                    {
                                        type = attribute.value;
                                    }
                                }
                            }

                            if (string.IsNullOrEmpty(type))
                            {
                                type = embedTag.getAttribute("type", 2) != null ? embedTag.getAttribute("type", 2).ToString() : "not specified";
                            }

                            if (type == "application/x-shockwave-flash" && this.HasVideoSize(embedTag))
                            {
                                embedTagFound = CreateButton(embedTag, document);
                            }
                        }
                        catch (Exception ex)
                        {
                            DebugMessage(string.Format("embedTag exception\n {0}", ex.Message));
                        }
                    }
                }
            }

            if (!embedTagFound)
            {
                IHTMLElementCollection videoTags = document.getElementsByTagName("video");
                if (videoTags != null)
                {
                    foreach (IHTMLElement videoTag in videoTags)
                    {
                        try
                        {
                            // A video tag without a src attribute is skipped, however large it is.
                            if (videoTag.getAttribute("src", 0) != null && this.HasVideoSize(videoTag))
                            {
                                embedTagFound = CreateButton(videoTag, document);
                            }
                        }
                        catch (Exception ex)
                        {
                            DebugMessage(string.Format("video exception\n {0}", ex.Message));
                        }
                    }
                }
            }

            if (!embedTagFound)
            {
                foreach (HTMLObjectElementClass objectTag in objectTags)
                {
                    try
                    {
                        object classId = objectTag.getAttribute("classid", 0);
                        object type = objectTag.getAttribute("type", 0);

                        // An object counts as Flash when its classid equals the fixed value or its
                        // type is the Flash MIME type.
                        if ((classId != null && classId.ToString() == @"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000")
                        || (type != null && type.ToString() == @"application/x-shockwave-flash"))
                        {
                            if (this.HasVideoSize(objectTag))
                            {
                                embedTagFound = this.CreateButton(objectTag, document);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        DebugMessage(string.Format("x-shockwave-flash exception\n {0}", ex.Message));
                    }
                }
            }

            usedPath.Clear();
        }

        /// <summary>
        /// Both sides must reach the minimum: 640×480 passes, 640×200 fails on height, and exactly
        /// 320×240 passes.
        /// </summary>
        private bool HasVideoSize(IHTMLElement htmlElement)
        {
            return (htmlElement.offsetWidth < 320 || htmlElement.offsetHeight < 240) ? false : true;
        }

        /// <summary>
        /// Any exception is swallowed, so one stale element does not break the timer's loop over
        /// the pairs.
        /// </summary>
        private void UpdateButton(IHTMLElement player, IHTMLElement downloadButton)
        {
            try
            {
                if (player != null && downloadButton != null)
                {
                    Rectangle playerRect = GetPlayerRect(player);

                    // Example: a player at left 100, top 300 and width 640 gives left
                    // 100+640−196−18 = 526 and top 300−38+1 = 263, so the button's right edge sits
                    // 18 px inside the player's and its bottom overlaps the player's top by 1 px.
                    int left = playerRect.Left + playerRect.Width - TelmeLinBHO.BUTTON_WIDTH - 18;
                    int top = playerRect.Top - TelmeLinBHO.BUTTON_HEIGHT + 1;

                    downloadButton.style.left = left.ToString() + "px";
                    downloadButton.style.top = top.ToString() + "px";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends the URL of the whole page, not of a player element, to InitDownload.
        /// </summary>
        public bool buttonClass_HTMLImgEvents_Event_onclick()
        {
            DebugMessage("Click!");
            if (webBrowser != null)
            {
                HTMLDocument document = webBrowser.Document as HTMLDocument;
                if (document != null)
                {
                    DebugMessage("InitDownload");
                    InitDownload(document.location.toString());
                }
            }
            return true;
        }

        private Rectangle GetPlayerRect(IHTMLElement htmlElement)
        {
            int left = 0;
            int top = 0;

            // Summing offsets up the offsetParent chain gives the position on the page: an element
            // 20 px below its parent, which is 100 px below the page top, gets top 120.
            for (IHTMLElement element = htmlElement; element != null; element = element.offsetParent)
            {
                left += element.offsetLeft;
                top += element.offsetTop;
            }

            return new Rectangle(left, top, htmlElement.offsetWidth, htmlElement.offsetHeight);
        }

        /// <summary>
        /// With no TelmeLin window found, the program is started with the quoted URL as its only
        /// argument; otherwise the URL goes in a WM_COPYDATA message, and SendMessage blocks until
        /// that window has handled it.
        /// </summary>
        private void InitDownload(string url)
        {
            IntPtr hwnd = FindTelmeLin();
            if (hwnd == default(IntPtr))
            {
                RunTelmeLin(QuoteArgument(url));
            }
            else
            {
                Win32.COPYDATASTRUCT_STR cp = default(Win32.COPYDATASTRUCT_STR);
                cp.lpData = url;
                cp.cbData = url.Length;
                Win32.SendMessage(hwnd, Win32.WM_COPYDATA, 0, ref cp);

                DebugMessage(string.Format("Message {0} has been sent", url));
            }
        }

        /// <summary>
        /// Quotes one argument under the Windows command-line rules, where backslashes are special
        /// only before a quote or the end. Before a quote they are doubled and one more escapes the
        /// quote; trailing ones are doubled before the closing quote; others stay as they are.
        /// Example: say "hi" becomes "say \"hi\"", and c:\dir\ becomes "c:\dir\\".
        /// </summary>
        private static string QuoteArgument(string arg)
        {
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in arg)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                    sb.Append('\\', backslashes * 2 + 1);
                else
                    sb.Append('\\', backslashes);
                sb.Append(c);
                backslashes = 0;
            }
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        #endregion

        #region Registry

        /// <summary>
        /// Runs at COM registration. It creates the HKLM Browser Helper Objects key and this type's
        /// {GUID} subkey if missing, then writes the default path under Program Files and
        /// NoExplorer = 1. Each registration overwrites any stored path; SetValue failures are
        /// ignored and both keys are still closed.
        /// </summary>
        [ComRegisterFunction]
        public static void RegisterBHO(Type type)
        {
            string vdPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\TelmeLin\\telmelin.exe";

            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(BHOKEYNAME, true);
            if (registryKey == null)
                registryKey = Registry.LocalMachine.CreateSubKey(BHOKEYNAME);

            string guid = type.GUID.ToString("B");
            RegistryKey ourKey = registryKey.OpenSubKey(guid, true);
            if (ourKey == null)
                ourKey = registryKey.CreateSubKey(guid);

            try
            {
                ourKey.SetValue(KEYNAME_VD_LOCATION, vdPath);
                ourKey.SetValue("NoExplorer", 1);
            }
            catch
            {
            }

            registryKey.Close();
            ourKey.Close();
        }

        /// <summary>
        /// Removes only this type's subkey; the false argument means a missing subkey raises no
        /// error, and nothing happens when the parent key is absent.
        /// </summary>
        [ComUnregisterFunction]
        public static void UnregisterBHO(Type type)
        {
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(BHOKEYNAME, true);
            string guid = type.GUID.ToString("B");
            if (registryKey != null)
                registryKey.DeleteSubKey(guid, false);
        }

        #endregion

        #region Events handler

        /// <summary>
        /// Stops document timers and forgets handled documents, event proxies and playerButtons;
        /// the update timer is left running.
        /// </summary>
        private void ClearState()
        {
            // Only playerButtons is cleared under syncRoot, since it is the collection the timer
            // thread reads.
            lock (syncRoot)
                playerButtons.Clear();
            foreach (Timer timer in documentTimers)
            {
                timer.Stop();
            }
            documentTimers.Clear();
            handledDocuments.Clear();
            eventProxies.Clear();
        }

        private void webBrowser_BeforeNavigate2(object pDisp, ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel)
        {
            // Occurs before browser navigates to a different document. When we get this event
            // we want to clear our internal state regarding the current document.
            ClearState();
        }

        /// <summary>
        /// riid is ignored; the browser is returned for any requested interface, or null before it
        /// is set.
        /// </summary>
        public void GetSite(ref Guid riid, out object ppvSite)
        {
            ppvSite = webBrowser;
        }
        #endregion

        #region Registry data
        /// <summary>
        /// Both accessors use the subkey named by this type's GUID in "B" form; GetType().GUID
        /// comes from the GuidAttribute, so this is the key RegisterBHO writes.
        /// </summary>
        private string VDLocation
        {
            get
            {
                string result = null;
                try
                {
                    RegistryKey registryKey = Registry.LocalMachine
                        .OpenSubKey(TelmeLinBHO.BHOKEYNAME);

                    if (registryKey != null)
                    {
                        string guid = this.GetType().GUID.ToString("B");
                        RegistryKey ourKey = registryKey.OpenSubKey(guid);
                        if (ourKey != null)
                        {
                            // A missing or non-string value gives null, and so does any exception,
                            // so callers treat null or empty as not configured.
                            result = ourKey.GetValue(KEYNAME_VD_LOCATION) as string;
                        }
                        else
                        {
                            DebugMessage(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects\" + guid + " not found");
                        }
                    }
                    else
                    {
                        DebugMessage(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects not found");
                    }
                }
                catch (Exception ex)
                {
                    DebugMessage("Get VDLocation\n" + ex.Source + "\n" + ex.Message + "\n" + ex.StackTrace);
                    result = null;
                }

                return result;
            }
            set
            {
                try
                {
                    RegistryKey registryKey = Registry.LocalMachine
                        .OpenSubKey(TelmeLinBHO.BHOKEYNAME, true);
                    if (registryKey == null)
                        registryKey = Registry.LocalMachine.CreateSubKey(TelmeLinBHO.BHOKEYNAME);
                    
                    string guid = this.GetType().GUID.ToString("B");
                    RegistryKey ourKey = registryKey.OpenSubKey(guid, true);
                    // The value is written only if the GUID subkey already exists; it is never
                    // created here.
                    if (ourKey != null)
                        ourKey.SetValue(KEYNAME_VD_LOCATION, value);
                }
                catch (Exception ex)
                {
                    DebugMessage("Get VDLocation\n" + ex.Source + "\n" + ex.Message + "\n" + ex.StackTrace);
                }
            }
        }
       
        #endregion

        /// <summary>
        /// Emptied by ClearState.
        /// </summary>
        public List<HtmlEventProxy> eventProxies = new List<HtmlEventProxy>();

        void DebugMessage(string message)
        {
            if (string.IsNullOrEmpty(message)) return;
        }

        /// <summary>
        /// Matches HtmlEventProxy.HtmlEventHandler, so it can be passed to HtmlEventProxy.Create;
        /// it builds one message from the event's source tag, property name and from/to elements,
        /// skipping those that are null.
        /// </summary>
        public void HtmlEventHandler(object sender, IHTMLEventObj2 evt)
        {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(evt.ToString());


                if (evt.srcElement != null)
                    sb.AppendLine(string.Format("srcElement: {0}", evt.srcElement.tagName));


                if (evt.propertyName != null)
                    sb.AppendLine(string.Format("propertyName: {0}", evt.propertyName));

                if (evt.fromElement != null)
                    sb.AppendLine(string.Format("fromElement: {0}", evt.fromElement.ToString()));

                if (evt.toElement != null)
                    sb.AppendLine(string.Format("toElement: {0}", evt.toElement.ToString()));


                DebugMessage(sb.ToString());
            
        }
    }
}
