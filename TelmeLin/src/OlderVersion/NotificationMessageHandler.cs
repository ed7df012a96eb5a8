/*
 * Displays each BackMessage as a notification on the main window's dispatcher thread. It then
 * stamps MessageManager's last display time and saves it, logging any save error at debug level.
 */
using System;
using NLog;
using VD.Core;
using RalveVo;
using System.Windows;
using System.Threading;

namespace TelmeLin
{
    class NotificationMessageHandler : IBackMessageBrowser
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        public NotificationMessageHandler(Main mainForm)
        {
            MainForm = mainForm;
        }

        private Main MainForm { get; set; }

        public void Show(BackMessage message)
        {
            // Invoke blocks the caller until DisplayNotification has run on the thread that owns
            // the window.
            MainForm.Dispatcher.Invoke(new ParameterizedThreadStart(DisplayNotification), new object[] { message });
        }

        private void DisplayNotification(object objParameter)
        {
            logger.Trace("DisplayMessage");

            if (objParameter != null && objParameter is BackMessage)
            {
                #region Try Show Notification Message

                BackMessage msg = (BackMessage)objParameter;
                // Exceptions from showing the notification are not caught here, so they skip the
                // save below.
                MainForm.ShowNotificationMessage(msg);

                #endregion

                #region MessageManager Save

                try
                {
                    MessageManager.Instance.LastMessageDisplayTime = DateTime.Now;
                    MessageManager.Instance.Save();
                }
                catch (Exception ex)
                {
                    logger.DebugException("MessageManager save error", ex);
                }

                #endregion
            }
        }
    }
}
