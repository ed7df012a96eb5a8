// Stand-in for WPFLocalization's LocExtension (see LocalizationManager.cs): the text lookup only.
using System.Resources;

namespace WPFLocalization
{
    public class LocExtension
    {
        /// <summary>
        /// The text of key in LocalizationManager.UICulture, or "[Resource: key]" when the
        /// application's resources hold none (ProfileGroup.Caption then shows the key).
        /// </summary>
        public static string GetString(string key)
        {
            string text = null;
            try
            {
                text = LocalizationManager.ResourceManager.GetString(key, LocalizationManager.UICulture);
            }
            catch (MissingManifestResourceException)
            {
            }
            return text ?? "[Resource: " + key + "]";
        }
    }

    public static class StringExtensions
    {
        public static string GetString(this string key)
        {
            return LocExtension.GetString(key);
        }
    }
}
