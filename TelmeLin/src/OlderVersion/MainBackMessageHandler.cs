/*
 * Receives BackMessage objects and displays each one on the main window's dispatcher thread. When
 * the window is minimized, a shortened notification is shown. Otherwise the full message goes to
 * the window. Either way, the current time is then stored as MessageManager's last display time
 * and saved. Display and save errors are logged at debug level and swallowed.
 */
using System;
using NLog;
using VD.Core;
using RalveVo;
using System.Windows;
using System.Threading;

namespace TelmeLin
{
    class MainBackMessageHandler : IBackMessageBrowser
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        #region Constructor

        public MainBackMessageHandler(Main mainForm)
        {
            MainForm = mainForm;
        }

        #endregion

        #region Interface Implementations

        public void Show(BackMessage message)
        {
            // The message is wrapped in an object array so that it matches the single object
            // parameter of ParameterizedThreadStart. Invoke is synchronous, so the caller waits
            // until DisplayMessage has finished on the UI thread.
            MainForm.Dispatcher.Invoke(new ParameterizedThreadStart(DisplayMessage), new object[] { message });
        }

        #endregion

        private void DisplayMessage(object objParameter)
        {
            logger.Trace("DisplayMessage");

            if (objParameter != null && objParameter is BackMessage)
            {
                #region Try Show Notification Message
                BackMessage msg = (BackMessage)objParameter;

                if (MainForm.WindowState == WindowState.Minimized)
                {
                    #region Try Notify

                    try
                    {
                        // Content longer than 25 characters is cut. For example, 40 characters
                        // become the first 25 plus "...", for 28 in total. Null content passes
                        // through as null.
                        int trimChar = 25;

                        String content = (msg.Content != null ?
                            (msg.Content.Length <= trimChar ? msg.Content : msg.Content.Substring(0, trimChar) + "...") : null);

                        MainForm.DisplayBackMessageNotify(msg, content);
                    }
                    catch (Exception ex)
                    {
                        logger.DebugException("BackMessage display baloon error", ex);
                    }

                    #endregion
                }
                else
                {
                    // Unlike the notify path, exceptions here are not caught, so the save below is
                    // then skipped.
                    MainForm.ShowBackMessage(msg);
                }
                #endregion

                #region MessageManager Save

                try
                {
                    // This is reached after a failed notify too, because that exception was
                    // swallowed above.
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

        private Main MainForm { get; set; }
    }
}
