/*
 * Lets the user edit and post a downloaded-video message to Twitter or Facebook through a modal
 * dialog. When posting fails, the user is asked whether to retry. A Yes answer calls the same
 * method again, which reopens the dialog with fresh default text.
 */
namespace LorleVia
{
    using VD.Core.Integration;
    using System;
    using System.Windows;
    using VD.Core;
    using WPFLocalization;

    public static class IntegrationHelper
    {
        public static void ShareVideoOnTwitter(Window parentWindow, string videoURL, bool isPlaylist = false)
        {
            var window = new PostMessageWindowTwitter();
            window.Owner = parentWindow;
            // The default message is a localized string chosen by isPlaylist, followed by a space
            // and the URL, so the user sees and can edit the link itself.
            window.MessageText = isPlaylist ? LocExtension.GetString("FacebookEventMessage_DownloadedPL") : LocExtension.GetString("FacebookEventMessage_Downloaded");
            window.MessageText += " " + videoURL;
            window.ShowDialog();
            // Posting is skipped when the dialog closes with empty text.
            if (!string.IsNullOrEmpty(window.MessageText))
            {
                var twitterIntegration = new TwitterIntegrationOption();
                // A false return is treated as a failed post and leads to the retry question.
                if (!twitterIntegration.PostMessage(window.MessageText, false))
                {
                    if (WPFMessageBox.MessageBox.Show(LocExtension.GetString("ApplicationName"),
                                                LocExtension.GetString("TwitterPostErrorMessage"),
                                                WPFMessageBox.WPFMessageBoxButtons.YesNo,
                                                WPFMessageBox.WPFMessageBoxImage.Question,
                                                "")
                                == WPFMessageBox.WPFMessageBoxResult.Yes)
                    {
                        // A retry passes isPlaylist as false, so the reopened dialog shows the
                        // single-video text even for a playlist. Each retry nests one more call.
                        ShareVideoOnTwitter(parentWindow, videoURL, false);
                    }
                }
            }
        }

        public static void ShareVideoOnFaceBook(Window parentWindow, string msgCaption, string videoURL, bool isPlaylist = false)
        {
            var window = new PostMessageWindow();
            window.Owner = parentWindow;
            window.MessageCaption = msgCaption;
            // Unlike the Twitter text, the URL is not appended here. It goes to PublishMessage as
            // a separate argument.
            window.MessageText = isPlaylist ? LocExtension.GetString("FacebookEventMessage_DownloadedPL") : LocExtension.GetString("FacebookEventMessage_Downloaded");
            window.ShowDialog();
            // Both caption and text must be non-empty, or nothing is published.
            if (!string.IsNullOrEmpty(window.MessageCaption) && !string.IsNullOrEmpty(window.MessageText))
            {
                try
                {
                    FacebookIntegrationOption.PublishMessage(videoURL, window.MessageCaption, window.MessageText);
                }
                catch (Exception ex)
                {
                    if (WPFMessageBox.MessageBox.Show(LocExtension.GetString("ApplicationName"),
                                        LocExtension.GetString("FaceBookPostErrorMessage"),
                                        WPFMessageBox.WPFMessageBoxButtons.YesNo,
                                        WPFMessageBox.WPFMessageBoxImage.Question,
                                        "")
                                        == WPFMessageBox.WPFMessageBoxResult.Yes)
                    {
                        ShareVideoOnFaceBook(parentWindow, msgCaption, videoURL, false);
                    }
                    else
                    {
                        // The exception is logged only when the user declines the retry. A retried
                        // failure leaves no log entry for the earlier attempt.
                        VD.Core.ErrorManagement.LogManager.Instance.Add(new VD.Core.ErrorManagement.LogItem() { Type = VD.Core.ErrorManagement.LogItemType.Error, Description = ex.Message, Occured = DateTime.Now, Exception = ex });
                    }
                }
            }

        }

    }
}
