using GAMeasurement.Payloads;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Reflection;
using System.Web;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;

namespace GAMeasurement
{
    /// <summary>
    /// Queues payloads and sends them one at a time through a single WebClient, so at most one
    /// upload is in flight.
    /// </summary>
    public class Tracker
    {
        /// <summary>
        /// Google Analytics HTTP endpoint for sending measurements.
        /// </summary>
        protected const string HTTP_ENDPOINT = "http://www.google-analytics.com/collect";
        /// <summary>
        /// Google Analytics HTTPS endpoint for sending measurements.
        /// </summary>
        protected const string HTTPS_ENDPOINT = "https://ssl.google-analytics.com/collect";

        private WebClient webClient;

        /// <summary>
        /// Both IDs are required because every formatted hit starts with "tid=...&amp;cid=...".
        /// </summary>
        public Tracker(string trackingID, string clientID)
        {
            if (String.IsNullOrEmpty(trackingID))
                throw new ArgumentNullException("trackingID");
            if (String.IsNullOrEmpty(clientID))
                throw new ArgumentNullException("clientID");

            this.TrackingID = trackingID;
            this.ClientID = clientID;
            // Payloads waiting to be sent, in the order PostData received them.
            this.Payloads = new Queue<BasicPayload>();

            this.webClient = new WebClient();
            // The completion handler sends the next queued payload.
            this.webClient.UploadDataCompleted += webClient_UploadDataCompleted;
        }

        public string UserAgentString
        {
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                var fileVersion = FileVersionInfo.GetVersionInfo(assembly.Location);
                var os = Environment.OSVersion;
                return string.Format("{0}/{1} ({2}; {3}; {4}; {5}; rv:1.0)",
                    assembly.GetName(), fileVersion.FileVersion, os.Platform.ToString(),
                    this.UseHttps ? "U" : "N", os.Version.ToString(), CultureInfo.CurrentCulture.Name);
            }
        }

        /// <summary>
        /// An identifier of tracking, which has format: UA-XXXXXX-Y.
        /// </summary>
        public string TrackingID { get; protected set; }
        /// <summary>
        /// User identifier.
        /// </summary>
        public string ClientID { get; protected set; }
        /// <summary>
        /// Gets or sets a value indicating whether use HTTPS to send requests.
        /// </summary>
        public bool UseHttps { get; set; }

        private Queue<BasicPayload> Payloads { get; set; }

        /// <summary>
        /// The payload is always queued first. It goes out now only if no other upload is running.
        /// </summary>
        public void PostData(BasicPayload payload)
        {
            Payloads.Enqueue(payload);
            SendPayload();
        }

        private void SendPayload()
        {
            // If an upload is running, the payload stays queued until the client is free.
            if (Payloads.Count <= 0 || webClient.IsBusy)
                return;

            // A null or empty payload is dequeued and dropped, and nothing is sent in its place.
            var payload = Payloads.Dequeue();
            if (payload == null)
                return;
            string formattedPayload = FormatPayload(payload);
            if (String.IsNullOrEmpty(formattedPayload))
                return;
            UploadData(formattedPayload);
        }

        /// <summary>
        /// Uploads data to the Google Analytics server.
        /// </summary>
        /// <param name="data">Data to send.</param>
        protected virtual void UploadData(string data)
        {
            // Any error raised while starting the upload is swallowed, so the hit is lost and no
            // exception reaches the caller.
            try
            {
                webClient.Headers.Add("user-agent", UserAgentString);
                webClient.UploadDataAsync(new Uri(UseHttps ? HTTPS_ENDPOINT : HTTP_ENDPOINT),
                                          "POST", Encoding.UTF8.GetBytes(data));
            }
            catch
            {
            }
        }
        /// <summary>
        /// Formats specified payload for sending to Google Analytics server.
        /// </summary>
        /// <param name="payload"></param>
        /// <returns></returns>
        protected virtual string FormatPayload(BasicPayload payload)
        {
            if (payload == null)
                return null;

            StringBuilder sb = new StringBuilder();
            PropertyInfo[] properties = payload.GetType().GetProperties();

            // Add common parameters
            sb.AppendFormat("tid={0}&cid={1}",
                HttpUtility.UrlEncode(TrackingID), HttpUtility.UrlEncode(ClientID));

            foreach (PropertyInfo propInfo in properties)
            {
                // Properties that have no PayloadPropertyAttribute are not sent.
                var attributes = propInfo.GetCustomAttributes(true);
                if (attributes == null || attributes.Length <= 0)
                    continue;

                var propAttrib = attributes.FirstOrDefault(att => att is PayloadPropertyAttribute) 
                    as PayloadPropertyAttribute;
                if (propAttrib == null)
                    continue;

                Type propType = propInfo.PropertyType;
                object propValue = propInfo.GetValue(payload, null);
                bool isNullable = Utils.IsNullable(propValue);

                // If property is required, but value is not specified -- throw an exception
                if (isNullable && propAttrib.IsRequired && propValue == null)
                    throw new Exception(String.Format("Property '{0}' is required but not specified", propInfo.Name));

                string value;
                // A bool is sent as "1" or "0". Because "0" is not empty, false values are still
                // sent.
                if (propValue is bool)
                    value = (bool)propValue ? "1" : "0";
                else if (propType.IsEnum)
                    value = HttpUtility.UrlEncode(Enum.GetName(propType, propValue));
                else
                    value = isNullable ?
                        (propValue != null ? HttpUtility.UrlEncode(propValue.ToString()) : null) :
                        HttpUtility.UrlEncode(propValue.ToString());

                // A null or empty value leaves the parameter out entirely. Value types such as
                // CacheBuster or TimingTime are always sent, including 0.
                if (!String.IsNullOrEmpty(value))
                    sb.AppendFormat("&{0}={1}", propAttrib.MappedName, value);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Sends the next queued payload once an upload has completed. A failed upload loses its
        /// hit only: the error is not rethrown, as that would end the host application.
        /// </summary>
        private void webClient_UploadDataCompleted(object sender, UploadDataCompletedEventArgs e)
        {
            SendPayload();
        }
    }

    /// <summary>
    /// Adds the application name ("an") to every hit that does not already carry one.
    /// </summary>
    public class ApplicationTracker : Tracker
    {
        public ApplicationTracker(string trackingID, string clientID, string applicationName)
            : base(trackingID, clientID)
        {
            if (String.IsNullOrEmpty(applicationName))
                throw new ArgumentNullException("applicationName");
            this.ApplicationName = applicationName;
        }

        /// <summary>
        /// Gets or sets name of your application.
        /// </summary>
        public string ApplicationName { get; protected set; }

        /// <summary>
        /// Formats specified payload for sending to Google Analytics server.
        /// </summary>
        /// <param name="payload"></param>
        /// <returns></returns>
        protected override string FormatPayload(BasicPayload payload)
        {
            var ret = base.FormatPayload(payload);
            // A payload that sets "an" itself, such as AppScreenTrackingPayload, keeps its own
            // value. Otherwise, for example, "tid=X&cid=Y&v=1" becomes
            // "tid=X&cid=Y&v=1&an=TelmeLin".
            if (!String.IsNullOrEmpty(ret) && !ret.Contains("&an="))
                ret = String.Format("{0}&an={1}", ret, HttpUtility.UrlEncode(ApplicationName));
            return ret;
        }
    }
}
