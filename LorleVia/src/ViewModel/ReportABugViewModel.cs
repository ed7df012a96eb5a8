using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Windows.Input;
using LorleVia.utils;
using VD.Core.ErrorManagement;
using VD.Core.Instrumentation;
using VD.Core.Settings;

namespace LorleVia.ViewModel
{
    /// <summary>
    /// The bug report: sent as a form to the BugReportUrl setting, with the attached picture and,
    /// when ticked, the application's trace. The window closes once it is sent.
    /// </summary>
    public class ReportABugViewModel : Notifier
    {
        private static readonly Logger logger = Logger.Instance;

        public ReportABugViewModel(string shortDescription, string howToReproduce, string typeOfProblem)
        {
            ShortDescription = shortDescription;
            HowToReproduce = howToReproduce;
            TypeOfProblem = typeOfProblem;
            SendCommand = new RelayCommand(ExecuteSendCommand, param => !string.IsNullOrWhiteSpace(ShortDescription));
            CancelCommand = new RelayCommand(param => RaiseCloseWindow());
        }

        public event EventHandler CloseWindow;

        public string ShortDescription { get; set; }
        public string Email { get; set; }
        public string HowToReproduce { get; set; }
        public string TypeOfProblem { get; set; }
        public string Attachment { get; set; }
        public bool IncludeActivityLog { get; set; }

        public ICommand SendCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        public void ExecuteSendCommand(object parameter)
        {
            var form = new NameValueCollection
            {
                { "description", ShortDescription },
                { "email", Email },
                { "steps", HowToReproduce },
                { "type", TypeOfProblem }
            };
            try
            {
                if (!string.IsNullOrEmpty(Attachment))
                {
                    form.Add("attachmentName", Path.GetFileName(Attachment));
                    form.Add("attachment", Convert.ToBase64String(File.ReadAllBytes(Attachment)));
                }
                string trace = Path.Combine(ApplicationSettings.SettingsFolder, "trace.log");
                if (IncludeActivityLog && File.Exists(trace))
                {
                    using (var reader = new StreamReader(new FileStream(trace, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                        form.Add("log", reader.ReadToEnd());
                }
                using (var client = new WebClient())
                    client.UploadValues(ApplicationSettings.Instance.BugReportUrl, form);
            }
            catch (Exception ex)
            {
                logger.TraceException("ReportABug", ex);
                LogManager.Instance.Add(new LogItem { Type = LogItemType.Error, Description = ex.Message, Exception = ex, Occured = DateTime.Now });
                return;
            }
            LogManager.Instance.Add(new LogItem { Type = LogItemType.Info, Description = WPFLocalization.LocExtension.GetString("BugReportSent"), Occured = DateTime.Now });
            RaiseCloseWindow();
        }

        private void RaiseCloseWindow()
        {
            EventHandler handler = CloseWindow;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
