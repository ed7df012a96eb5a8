/*
 * Turns a file path, a bare file name or an extension into a 128-pixel icon image from the
 * assembly's resources. Convert reduces the input to an extension and looks it up in a fixed
 * extension-to-icon-name table. It then builds a relative pack URI from the icon name, and falls
 * back to the table's "default" entry when the lookup misses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace LorleVia.Controls
{
    public class FileExtensionConverter : IValueConverter
    {
        /// <summary>
        /// Keys are matched case-sensitively with the default comparer, so ".MKV" misses and falls
        /// back to "custom". The empty key catches names that have no extension.
        /// </summary>
        private static readonly Dictionary<string, string> Ext2IconMap = new Dictionary<string, string>
        {
            {".3gp"      , "3gp"},
            {".aac"      , "aac"},
            {".ac3"      , "ac3"},
            {".aiff"     , "aiff"},
            {".asf"      , "asf"},
            {".avi"      , "avi"},
            {".vob"      , "dvd"},
            {".flac"     , "flac"},
            {".flv"      , "flash"},
            {".webm"     , "HTML5"},
            {".divx"     , "divx"},
            {".mkv"      , "mkv"},
            {".mov"      , "mov"},
            {".mp2"      , "mp2"},
            {".mp3"      , "mp3"},
            {".mp4"      , "mp4"},
            {".mpeg"     , "mpeg"},
            {".mpg"      , "mpeg"},
            {".ogg"      , "ogg"},
            {".swf"      , "Shockwave"},
            {".wav"      , "wav"},
            {".wma"      , "wma"},
            {".wmv"      , "wmv"},
            {""          , "Internet"},
            {"video"     , "general video"},
            {"audio"     , "general audio"},
            {"default"   , "custom"}
        };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value becomes "default". That string has no dot, so GetExtension turns it
            // into an empty string and it resolves to the "Internet" icon. A non-string value
            // makes the cast throw.
            string fileIdentityOrExtension = value != null ? (string)value : "default";

            // A value starting with a dot is used as an extension as it is. Anything else is
            // treated as a path or name: "C:\clips\a.mkv" becomes "a.mkv", then ".mkv", then the
            // icon "mkv".
            if (!fileIdentityOrExtension.StartsWith("."))
            {
                if (fileIdentityOrExtension.Contains("\\"))
                {
                    fileIdentityOrExtension = Path.GetFileName(fileIdentityOrExtension);
                }

                fileIdentityOrExtension = Path.GetExtension(fileIdentityOrExtension);
            }

            string icon;
            if (!Ext2IconMap.TryGetValue(fileIdentityOrExtension, out icon))
            {
                icon = Ext2IconMap["default"];
            }

            // The relative pack URI points at a PNG embedded in the LorleVia.Controls assembly.
            // Icon names can contain spaces, such as "general video".
            BitmapImage image = new BitmapImage(new Uri(string.Format("/LorleVia.Controls;component/Icons/128x128/{0}.png", icon), UriKind.Relative));

            return image;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
