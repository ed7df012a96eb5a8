/*
 * Maps a feed item to a 24x24 icon for WPF bindings. Only group entries get an icon, chosen by
 * subscription type. Any other value yields null, so the bound image stays empty. The class is
 * also a markup extension, so XAML can create it inline.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using VD.Core;
using VD.Core.Common;
using System.Windows.Markup;

namespace LorleVia
{
    [ValueConversion(typeof(FeedItemInfo), typeof(RenderTargetBitmap))]
    class FeedTypeIconConverter : MarkupExtension, IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || !(value is FeedItemInfo)) return null;

            FeedItemInfo mi = (FeedItemInfo)value;

            // Assumes every FeedItemInfo passed in is also a MovieInfo, because IsGroup is read
            // through that cast. Non-group entries get no icon.
            if (!((MovieInfo)mi).IsGroup) return null;

            string iconPath;

            switch (mi.FeedType)
            {
                case SubscriptionType.Search:
                    iconPath = "/img/gui/icons/24x24/search-icon.png";
                    break;
                case SubscriptionType.Playlist:
                    iconPath = "/img/gui/icons/24x24/playlist-icon.png";
                    break;
                case SubscriptionType.Channel:
                    iconPath = "/img/gui/icons/24x24/channel-icon.png";
                    break;
                // Subscription types other than Search, Playlist and Channel get no icon.
                default:
                    return null;
            }

            return ImageHelper.GetLocalImage(iconPath, 24 ,24);
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region MarkupExtension Members

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Each XAML use gets a fresh converter instance rather than this one.
            return new FeedTypeIconConverter();
        }

        #endregion
    }
}
