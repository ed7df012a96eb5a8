/*
 * Produces a square thumbnail of a file on disk through the Windows shell thumbnail API, for use
 * in bindings. Convert fetches the extra-large shell bitmap and copies it into a WPF image through
 * ToBitmapImage. When the thumbnail is not square it crops a centred square. Missing files and
 * failures inside the try give null.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Microsoft.WindowsAPICodePack.Shell;

namespace LorleVia.Controls
{
    public class FilenameToThumbConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var filePath = value as string;
            // Null, empty or nonexistent paths produce null, so the binding shows no image.
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return null;
            }

            var shellFile = ShellFile.FromFilePath(filePath);
            try
            {
                BitmapImage thumb;
                // The GDI bitmap is disposed right after conversion, which works because
                // ToBitmapImage has already loaded all of its pixels.
                using (var largeBitmap = shellFile.Thumbnail.ExtraLargeBitmap)
                {
                    thumb = ToBitmapImage(largeBitmap);
                }
                // Centre crop: a 256x144 thumbnail gives side 144, an x offset of 128 - 72 = 56
                // and a y offset of 0, keeping the middle 144x144 square.
                if (thumb.PixelWidth != thumb.PixelHeight)
                {
                    var side = Math.Min(thumb.PixelWidth, thumb.PixelHeight);
                    var xoffset = (thumb.PixelWidth / 2) - (side / 2);
                    var yoffset = (thumb.PixelHeight / 2) - (side / 2);
                    var width = side;
                    var height = side;
                    var rect = new Int32Rect(xoffset, yoffset, width, height);
                    return new CroppedBitmap(thumb, rect);
                }

                return thumb;
            }
            catch
            {
                // Any shell or imaging error inside the try is swallowed and shows as no image.
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Round-trips the bitmap through an in-memory PNG. Position is reset because Save leaves
        /// the stream at its end. OnLoad makes EndInit decode everything at once, so the stream can
        /// be disposed when the using block ends.
        /// </summary>
        private BitmapImage ToBitmapImage(Bitmap bitmap)
        {
            using (var memory = new MemoryStream())
            {
                bitmap.Save(memory, ImageFormat.Png);
                memory.Position = 0;

                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();

                return bitmapImage;
            }
        }
    }
}
