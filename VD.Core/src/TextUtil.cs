using System;
using System.Globalization;
using VD.Core.Settings;

namespace VD.Core
{
    /// <summary>
    /// Text helpers. The markers are found by their first occurrence (ordinal); a marker that is
    /// not there gives null.
    /// </summary>
    public static class TextUtil
    {
        private const string LANG_PLACEHOLDER = "{lang}";

        /// <summary>
        /// The text after the first marker, e.g. JustAfter("app.exe /x y", " /") gives "x y".
        /// </summary>
        public static string JustAfter(string text, string marker)
        {
            if (text == null)
                return null;
            int start = text.IndexOf(marker, StringComparison.Ordinal);
            return start < 0 ? null : text.Substring(start + marker.Length);
        }

        /// <summary>
        /// The text between the first start marker and the first end marker after it.
        /// </summary>
        public static string JustAfter(string text, string startMarker, string endMarker)
        {
            var rest = JustAfter(text, startMarker);
            return rest == null ? null : JustBefore(rest, endMarker);
        }

        /// <summary>
        /// The text before the first marker, e.g. JustBefore("example.com", ".") gives "example".
        /// </summary>
        public static string JustBefore(string text, string marker)
        {
            if (text == null)
                return null;
            int end = text.IndexOf(marker, StringComparison.Ordinal);
            return end < 0 ? null : text.Substring(0, end);
        }

        /// <summary>
        /// Puts the two-letter code of the user's language (the Language setting, else the
        /// system's) in place of {lang}.
        /// </summary>
        public static string EmbedLang(string text)
        {
            var language = ApplicationSettings.Instance.Language;
            var culture = string.IsNullOrEmpty(language) ? CultureInfo.InstalledUICulture : new CultureInfo(language);
            return EmbedLang(text, culture.TwoLetterISOLanguageName);
        }

        public static string EmbedLang(string text, string language)
        {
            return text == null ? null : text.Replace(LANG_PLACEHOLDER, language);
        }

        /// <summary>
        /// A number of seconds as clock time: "125" gives "00:02:05". Text that is not a number
        /// gives an empty string.
        /// </summary>
        public static string FormatDurationInSeconds(string seconds)
        {
            int value;
            if (!int.TryParse(seconds, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) || value < 0)
                return string.Empty;
            var time = TimeSpan.FromSeconds(value);
            return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
        }
    }
}
