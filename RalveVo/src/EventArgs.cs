using System;
using System.Collections.Generic;

namespace RalveVo
{
    public class NewBackMessagesReceivedEventArgs : EventArgs
    {
        public NewBackMessagesReceivedEventArgs(IEnumerable<Broadcast> receivedMessages)
        {
            ReceivedMessages = receivedMessages;
        }

        public IEnumerable<Broadcast> ReceivedMessages { get; private set; }
    }

    /// <summary>
    /// A message viewer was closed; RunOnExit names a program to run when the application exits.
    /// </summary>
    public class MessageViewerCloseEventArgs : EventArgs
    {
        public string RunOnExit { get; set; }
    }
}
