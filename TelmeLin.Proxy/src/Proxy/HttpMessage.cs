using System;
using System.Collections.Specialized;
using System.IO;

namespace Proxy
{
    /// <summary>
    /// An HTTP request or response as it passed: its first line, its header (raw, up to and with
    /// the blank line, and parsed) and, when kept, its body (de-chunked, not decoded).
    /// </summary>
    public class HttpMessage
    {
        public string StartLine { get; set; }

        public StringDictionary Headers { get; set; }

        public byte[] Header { get; set; }

        public MemoryStream Body { get; set; }

        /// <summary>False for a message that has no body whatever its header says (HEAD, 1xx, 204, 304).</summary>
        public bool HasBody { get; set; }

        /// <summary>Whether the body is kept in Body or only skipped.</summary>
        public bool KeepBody { get; set; }

        /// <summary>
        /// The header fields of a message header ("GET / HTTP/1.1\r\nHost: a\r\n\r\n" gives host=a);
        /// the first line is the request or status line and is skipped. Names are case-insensitive.
        /// </summary>
        public static StringDictionary ParseHeaders(string header)
        {
            var headers = new StringDictionary();
            string[] lines = header.Split(new[] { "\r\n" }, StringSplitOptions.None);
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon > 0)
                    headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
            }
            return headers;
        }

        /// <summary>The whole message: the header followed by the kept body.</summary>
        public byte[] ToArray()
        {
            var result = new MemoryStream();
            result.Write(Header, 0, Header.Length);
            if (Body != null)
                Body.WriteTo(result);
            return result.ToArray();
        }
    }
}
