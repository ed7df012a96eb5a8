/*
 * Shows a back-message broadcast on the main window and records when it was shown. Show runs
 * DisplayMessage synchronously on the window's dispatcher, so a caller on another thread blocks
 * until it finishes. A minimized window gets a shortened balloon; any other state gets the full
 * message. Afterwards the display time is saved through MessageManager, and errors are logged
 * rather than thrown.
 */
using System;
using System.Threading;
using System.Windows;
using VD.Core.Instrumentation;
using RalveVo;

namespace TelmeLin
{
    internal class MainBackMessageHandler : IBackMessageBrowser
    {
        private Main MainForm { get; set; }

        public MainBackMessageHandler(Main mainForm)
        {
            MainForm = mainForm;
        }

        public void Show(Broadcast message)
        {
            // ParameterizedThreadStart is used only as a delegate that takes one object argument;
            // the broadcast travels in the argument array.
            MainForm.Dispatcher.Invoke(new ParameterizedThreadStart(DisplayMessage), new Object[] { message });
        }

        #region Private Members

        private static Logger logger = Logger.Instance;

        private void DisplayMessage(object objParameter)
        {
            logger.Trace("DisplayMessage");

            if (objParameter != null && objParameter is Broadcast)
            {
                Broadcast message = (Broadcast)objParameter;

                if (MainForm.WindowState == WindowState.Minimized)
                {
                    int iShowChars = 25;
                    try
                    {
                        // Keeps 25 characters plus an ellipsis, so a 40-character message shows as
                        // its first 25 characters and "..." (28 in all). Null or short content
                        // passes through unchanged.
                        string sMessage = message.Content != null && message.Content.Length > iShowChars ? message.Content.Substring(0, iShowChars) + "..." : message.Content;
                        MainForm.DisplayBackMessageNotify(message, sMessage);
                    }
                    catch (Exception exc)
                    {
                        logger.DebugException("BackMessage display baloon error", exc);
                    }
                }
                else
                {
                    MainForm.ShowBackMessage(message);
                }

                try
                {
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
    }
}
