using System;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using VD.Core;
using VD.Core.Instrumentation;

namespace RalveVo
{
    /// <summary>
    /// Downloads the broadcast file (an XML SerializableList of Broadcast, as
    /// BackMessenger.CreateTestMessageFile writes it) in the background and hands its messages on.
    /// </summary>
    public class BroadcastManager
    {
        public BroadcastManager(Uri broadcastLocation)
        {
            BroadcastLocation = broadcastLocation;
        }

        public Uri BroadcastLocation { get; set; }

        public event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressChanged;
        public event EventHandler<NewBackMessagesReceivedEventArgs> NewMessagesReceived;

        /// <summary>
        /// Starts a download of the broadcast file; NewMessagesReceived follows when it is read.
        /// </summary>
        public void CheckMessages()
        {
            var client = new WebClient();
            client.DownloadProgressChanged += client_DownloadProgressChanged;
            client.DownloadDataCompleted += client_DownloadDataCompleted;
            client.DownloadDataAsync(BroadcastLocation);
        }

        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            var handler = DownloadProgressChanged;
            if (handler != null)
                handler(this, e);
        }

        private void client_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            ((WebClient)sender).Dispose();
            if (e.Error != null)
            {
                Logger.Instance.DebugException("Unable to download the broadcast messages of " + BroadcastLocation, e.Error);
                return;
            }
            SerializableList<Broadcast> messages;
            try
            {
                using (var stream = new MemoryStream(e.Result))
                    messages = (SerializableList<Broadcast>)new XmlSerializer(typeof(SerializableList<Broadcast>)).Deserialize(stream);
            }
            catch (InvalidOperationException ex)
            {
                Logger.Instance.DebugException("Unable to read the broadcast messages of " + BroadcastLocation, ex);
                return;
            }
            var handler = NewMessagesReceived;
            if (handler != null)
                handler(this, new NewBackMessagesReceivedEventArgs(messages));
        }
    }
}
