using System.Collections.Generic;
using System.Linq;

namespace TelmeLin.Proxy.Utils
{
    /// <summary>
    /// Compares URLs (or objects whose ToString gives one) once the characters that a URL can't
    /// hold are removed, so that a URL cut out of a page or a script meets the one requested.
    /// </summary>
    public class UrlComparer<T> : IEqualityComparer<T>
    {
        private const string URL_CHARACTERS = "-._~:/?#[]@!$&'()*+,;=%";

        /// <summary>
        /// The URL without the characters that RFC 3986 does not allow in it (white space, quotes,
        /// backslashes, braces...): "http://a/b c\"" gives "http://a/bc".
        /// </summary>
        public static string RemoveInvalidCharacters(string url)
        {
            if (url == null)
                return null;
            return new string(url.Where(c => c < 128 && (char.IsLetterOrDigit(c) || URL_CHARACTERS.IndexOf(c) >= 0)).ToArray());
        }

        public bool Equals(T x, T y)
        {
            if (x == null || y == null)
                return x == null && y == null;
            return RemoveInvalidCharacters(x.ToString()) == RemoveInvalidCharacters(y.ToString());
        }

        public int GetHashCode(T obj)
        {
            return obj == null ? 0 : RemoveInvalidCharacters(obj.ToString()).GetHashCode();
        }
    }
}
