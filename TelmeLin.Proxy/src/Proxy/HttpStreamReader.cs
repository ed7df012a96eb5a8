using System;
using System.Globalization;
using System.Text;

namespace Proxy
{
    /// <summary>
    /// Reads the HTTP messages of one direction of a TCP connection from its bytes, given in order
    /// as they arrive: requests on the client's side, responses on the server's. The body length
    /// follows the header (chunked, Content-Length, else up to the connection's end for a response
    /// and none for a request). Bytes that don't start an HTTP message end the reading.
    /// </summary>
    internal class HttpStreamReader
    {
        private enum State { Header, Body, ChunkSize, ChunkData, ChunkEnd, Trailer, UntilClose, NotHttp }

        private readonly bool isResponse;
        private readonly Action<HttpMessage> headerRead;
        private readonly Action<HttpMessage> completed;
        private byte[] buffer = new byte[0];
        private int count;
        private State state = State.Header;
        private long remaining;
        private HttpMessage message;

        /// <param name="headerRead">Called with each message whose header is read; it sets HasBody and KeepBody.</param>
        /// <param name="completed">Called with each message when its body is over.</param>
        public HttpStreamReader(bool isResponse, Action<HttpMessage> headerRead, Action<HttpMessage> completed)
        {
            this.isResponse = isResponse;
            this.headerRead = headerRead;
            this.completed = completed;
        }

        public void Write(byte[] data)
        {
            if (state == State.NotHttp)
                return;
            if (buffer.Length < count + data.Length)
                Array.Resize(ref buffer, Math.Max(buffer.Length * 2, count + data.Length));
            Buffer.BlockCopy(data, 0, buffer, count, data.Length);
            count += data.Length;

            int pos = 0;
            while (Step(ref pos))
            {
            }
            Buffer.BlockCopy(buffer, pos, buffer, 0, count - pos);
            count -= pos;
        }

        /// <summary>The connection ended: a response read up to the end is complete.</summary>
        public void Close()
        {
            if (state == State.UntilClose)
                Complete();
        }

        /// <summary>Reads what it can from pos on; false when more bytes are needed.</summary>
        private bool Step(ref int pos)
        {
            int available = count - pos;
            switch (state)
            {
                case State.Header:
                    if (available < 5)
                        return false;
                    if (!StartsMessage(pos))
                    {
                        state = State.NotHttp;
                        pos = count;
                        return false;
                    }
                    int end = IndexOf("\r\n\r\n", pos);
                    if (end < 0)
                        return false;
                    ReadHeader(pos, end + 4 - pos);
                    pos = end + 4;
                    return true;
                case State.Body:
                case State.ChunkData:
                    int length = (int)Math.Min(remaining, available);
                    if (length == 0 && remaining > 0)
                        return false;
                    Keep(pos, length);
                    pos += length;
                    remaining -= length;
                    if (remaining > 0)
                        return false;
                    if (state == State.Body)
                        Complete();
                    else
                        state = State.ChunkEnd;
                    return true;
                case State.ChunkSize:
                case State.ChunkEnd:
                case State.Trailer:
                    int lineEnd = IndexOf("\r\n", pos);
                    if (lineEnd < 0)
                        return false;
                    string line = Encoding.ASCII.GetString(buffer, pos, lineEnd - pos);
                    pos = lineEnd + 2;
                    if (state == State.ChunkEnd)
                        state = State.ChunkSize;
                    else if (state == State.Trailer)
                    {
                        if (line.Length == 0)
                            Complete();
                    }
                    else
                    {
                        remaining = long.Parse(line.Split(';')[0].Trim(), NumberStyles.HexNumber);
                        state = remaining == 0 ? State.Trailer : State.ChunkData;
                    }
                    return true;
                case State.UntilClose:
                    Keep(pos, available);
                    pos = count;
                    return false;
                default:
                    pos = count;
                    return false;
            }
        }

        private void ReadHeader(int pos, int length)
        {
            var header = new byte[length];
            Buffer.BlockCopy(buffer, pos, header, 0, length);
            string text = Encoding.ASCII.GetString(header);
            message = new HttpMessage
            {
                StartLine = text.Substring(0, text.IndexOf("\r\n")),
                Header = header,
                Headers = HttpMessage.ParseHeaders(text),
                HasBody = true
            };
            headerRead(message);
            if (message.KeepBody)
                message.Body = new System.IO.MemoryStream();

            long contentLength;
            string transferEncoding = message.Headers["transfer-encoding"];
            if (!message.HasBody)
                Complete();
            else if (transferEncoding != null && transferEncoding.ToLowerInvariant().Contains("chunked"))
                state = State.ChunkSize;
            else if (long.TryParse(message.Headers["content-length"], out contentLength))
            {
                remaining = contentLength;
                state = State.Body;
                if (remaining == 0)
                    Complete();
            }
            else if (isResponse)
                state = State.UntilClose;
            else
                Complete();
        }

        private void Keep(int pos, int length)
        {
            if (message.Body != null)
                message.Body.Write(buffer, pos, length);
        }

        private void Complete()
        {
            var done = message;
            message = null;
            state = State.Header;
            completed(done);
        }

        /// <summary>A request starts with a method ("GET "), a response with "HTTP/".</summary>
        private bool StartsMessage(int pos)
        {
            if (isResponse)
                return Encoding.ASCII.GetString(buffer, pos, 5) == "HTTP/";
            return StartsRequest(buffer, pos, count);
        }

        /// <summary>Whether the bytes from pos on (up to count) begin with a method: capitals and a space.</summary>
        internal static bool StartsRequest(byte[] data, int pos, int count)
        {
            int i = pos;
            while (i < count && i - pos < 16 && data[i] >= 'A' && data[i] <= 'Z')
                i++;
            return i > pos && (i == count || data[i] == ' ');
        }

        private int IndexOf(string marker, int from)
        {
            for (int i = from; i <= count - marker.Length; i++)
            {
                int j = 0;
                while (j < marker.Length && buffer[i + j] == marker[j])
                    j++;
                if (j == marker.Length)
                    return i;
            }
            return -1;
        }
    }
}
