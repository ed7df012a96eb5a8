/*
 * Turns a file-extension string into a bitmap icon loaded from this assembly's Icons folder. A
 * lookup table picks the icon name, and any null value or unknown key falls back to the "default"
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace LorleVia.Controls
{
    public class FileExtensionConverter : IValueConverter
    {
        /// <summary>
        /// The keys use the dictionary's default case-sensitive comparer, so ".MP3" does not match
        /// ".mp3" and ends up with the default icon. Some keys are words rather than extensions, so
        /// callers can pass "video" or "audio" directly.
        /// </summary>
        private static readonly Dictionary<string, string> Ext2IconMap = new Dictionary<string, string>
        {
            {".3pg", "3pg"},
            {".aac", "aac"},
            {".ac3", "ac3"},
            {".avi", "avi"},
            {".vob", "dvd"},
            {".flac", "flac"},
            {".flv", "flash"},
            {".webm", "HTML5"},
            {".mkv", "mkv"},
            {".mov", "mov"},
            {".mp2", "mp2"},
            {".mp3", "mp3"},
            {".mp4", "mp4"},
            {".mpeg", "mpeg"},
            {".mpg", "mpeg"},
            {".ogg", "ogg"},
            {".swf", "Shockwave"},
            {".wav", "wav"},
            {".wma", "wma"},
            {".wmv", "wmv"},
            {"", "Internet"},
            {"video", "general video"},
            {"audio", "general audio"},
            {"default", "custom"},
        };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null becomes the "default" key. Any other value must be a string, or the cast
            // throws.
            var key = value==null?"default":(string) value;

            string iconName;
            // An unknown key such as ".txt" gets the icon name stored under "default", which is
            // "custom".
            if (!Ext2IconMap.TryGetValue(key, out iconName))
                iconName = Ext2IconMap["default"];

            // This relative pack URI points into the LorleVia.Controls assembly, so ".mpg" loads
            // Icons/mpeg.png from there.
            var bmi = new BitmapImage(new Uri("/LorleVia.Controls;component/Icons/" + iconName + ".png",
                UriKind.Relative));

            return bmi;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
