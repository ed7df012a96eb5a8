/*
 * Shows and closes notification popups for broadcasts on the main window. Show and Hide each run
 * their work synchronously on the window's dispatcher, so a caller on another thread waits until
 * the UI has been updated. Unlike MainBackMessageHandler, showing ignores the window state and
 * always goes to ShowNotificationMessage. Only showing stamps and saves the last display time;
 * hiding just closes the popup.
 */
using System;
using System.Threading;
using VD.Core.Instrumentation;
using RalveVo;

namespace TelmeLin
{
    /// <summary>
    /// Handle back-messages.
    /// </summary>
    internal class NotificationMessageHandler : IBackMessageBrowser
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="mainForm"></param>
        public NotificationMessageHandler(Main mainForm)
        {
            MainForm = mainForm;
        }

        /// <summary>
        /// Gets the reference to main form.
        /// </summary>
        private Main MainForm { get; set; }

        #region IBackMessageBrowser Members

        /// <summary>
        /// Handler to show back-message
        /// </summary>
        /// <param name="message"></param>
        public void Show(Broadcast message)
        {
            MainForm.Dispatcher.Invoke(new ParameterizedThreadStart(DisplayNotification), new Object[] { message });
        }

        #endregion

        #region Private Members

        private static Logger logger = Logger.Instance;

        private void DisplayNotification(object objParameter)
        {
            logger.Trace("DisplayMessage");

            // Show only passes a Broadcast, so in practice this check filters out a null message.
            if (objParameter != null && objParameter is Broadcast)
            {
                Broadcast message = (Broadcast)objParameter;

                MainForm.ShowNotificationMessage(message);

                try
                {
                    // The save runs after the notification is already visible, so a failure here
                    // is logged and swallowed without undoing the display.
                    VD.Core.MessageManager.Instance.LastMessageDisplayTime = DateTime.Now;
                    VD.Core.MessageManager.Instance.Save();
                }
                catch (Exception exc)
                {
                    logger.DebugException("MessageManager save error", exc);
                }
            }
        }

        #endregion


        #region IBackMessageBrowser Members

        public void Hide(Broadcast message)
        {
            // Hiding updates no display time; it only asks the main window to close the popup for
            // this broadcast.
            MainForm.Dispatcher.Invoke(new ParameterizedThreadStart(CloseNotification), new Object[] { message });
        }

        private void CloseNotification(object objParameter)
        {
            logger.Trace("CloseNotification");
            if (objParameter != null && objParameter is Broadcast)
            {
                Broadcast message = (Broadcast)objParameter;

                MainForm.CloseNotificationMessage(message);

            }

        }

        #endregion
    }
}
