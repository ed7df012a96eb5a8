using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using RalveVo;
using VD.Core;
using VD.Core.Settings;

/// <summary>
/// Test helper: BroadcastProbe URL FILE sets up a BackMessenger as the main window does, with the
/// broadcast file and the IP, country and update services at the server URL, starts it, then
/// checks again. FILE gets the ids of the messages shown, one a line. Exit code 1: a check timed out.
/// </summary>
static class Program
{
    class Browser : IBackMessageBrowser
    {
        public readonly List<string> Ids = new List<string>();
        public readonly AutoResetEvent Shown = new AutoResetEvent(false);

        public void Show(Broadcast message)
        {
            lock (Ids) Ids.Add(message.Id);
            Shown.Set();
        }
    }

    static int Main(string[] args)
    {
        var url = args[0];
        ApplicationSettings.Instance.PublicIpAddressUrl = url + "/ip";
        ApplicationSettings.Instance.Ip2CountryUrl = url + "/country?ip={0}";
        ApplicationSettings.Instance.UpdateCheckUrl = url + "/latest";
        FunctionalityManagementCore.Instance.HostAssembly = Assembly.GetExecutingAssembly();

        var messenger = new BackMessenger();
        var browser = new Browser();
        messenger.MessageBrowser = browser;
        messenger.BroadcastLocation = new Uri(url + "/broadcasts.xml");
        messenger.DisplayedMessages = MessageManager.Instance.Messages;
        if (messenger.Country == null)
            messenger.Country = Utils.Country;
        messenger.Start();
        var first = browser.Shown.WaitOne(10000);

        var checkedAgain = new ManualResetEvent(false);
        messenger.Manager.NewMessagesReceived += (s, e) => checkedAgain.Set();
        messenger.Manager.CheckMessages();
        var second = checkedAgain.WaitOne(10000);
        messenger.Stop();
        lock (browser.Ids) File.WriteAllLines(args[1], browser.Ids);
        return first && second ? 0 : 1;
    }
}
