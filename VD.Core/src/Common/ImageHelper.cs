using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace VD.Core.Common
{
    /// <summary>
    /// Images that the panels show beside items: a site's icon, a log event's icon.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// The image at path (e.g. "/img/sites/24x24/youtube.png") among the resources of the
        /// calling assembly, decoded at width x height; null when there is none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetLocalImage(string path, int width, int height)
        {
            string assembly = Assembly.GetCallingAssembly().GetName().Name;
            try
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.UriSource = new Uri("pack://application:,,,/" + assembly + ";component" + path);
                image.DecodePixelWidth = width;
                image.DecodePixelHeight = height;
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                image.Freeze();
                return image;
            }
            catch (System.IO.IOException)
            {
                return null;
            }
        }

        /// <summary>
        /// The name of the site icon of a link: the host's name before its top-level domain,
        /// e.g. "youtube" for http://www.youtube.com/watch?v=x.
        /// </summary>
        public static string MapProtocolToIcon(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || string.IsNullOrEmpty(uri.Host))
                return "youtube";
            string[] labels = uri.Host.Split('.');
            return labels.Length > 1 ? labels[labels.Length - 2] : labels[0];
        }
    }
}
