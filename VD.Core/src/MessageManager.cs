using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using VD.Core.Instrumentation;
using VD.Core.Settings;

namespace VD.Core
{
    /// <summary>
    /// Remembers the broadcast messages shown to the user (their ids) and when the last one was
    /// shown, in messages.xml of the user's settings folder.
    /// </summary>
    public class MessageManager
    {
        private static MessageManager instance;
        private static readonly object locker = new object();

        public static MessageManager Instance
        {
            get
            {
                lock (locker)
                {
                    return instance ?? (instance = Load());
                }
            }
        }

        public static string MessageSettingsLocation
        {
            get { return Path.Combine(ApplicationSettings.SettingsFolder, "messages.xml"); }
        }

        public ICollection<string> Messages { get; private set; } = new List<string>();

        public DateTime LastMessageDisplayTime { get; set; }

        private static MessageManager Load()
        {
            var manager = new MessageManager();
            try
            {
                if (File.Exists(MessageSettingsLocation))
                {
                    var root = XDocument.Load(MessageSettingsLocation).Root;
                    foreach (var id in root.Elements("Message"))
                        manager.Messages.Add(id.Value);
                    var time = root.Element("LastMessageDisplayTime");
                    if (time != null)
                        manager.LastMessageDisplayTime = XmlConvert.ToDateTime(time.Value, XmlDateTimeSerializationMode.RoundtripKind);
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.DebugException("Unable to read the messages", ex);
            }
            return manager;
        }

        public void Save()
        {
            lock (locker)
            {
                Directory.CreateDirectory(ApplicationSettings.SettingsFolder);
                new XDocument(new XElement("Messages",
                    new XElement("LastMessageDisplayTime", XmlConvert.ToString(LastMessageDisplayTime, XmlDateTimeSerializationMode.RoundtripKind)),
                    Messages.ToList().Select(m => new XElement("Message", m)))).Save(MessageSettingsLocation);
            }
        }
    }
}
