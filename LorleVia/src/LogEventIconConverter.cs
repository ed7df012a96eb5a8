/*
 * Shows a 16x16 icon for a log entry's severity. The LogItemType is mapped to a file name, which
 * is placed into the icon folder path and loaded through ImageHelper.
 */
using System;
using VD.Core.Common;
using VD.Core.ErrorManagement;
using System.Windows;

namespace LorleVia
{
    public class LogEventIconConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // The value must be a boxed LogItemType. For example, Success loads
            // "/img/gui/icons/16x16/check.png".
            return VD.Core.Common.ImageHelper.GetLocalImage(String.Format("/img/gui/icons/16x16/{0}.png", MapTypeToFileName((LogItemType)value)),16,16);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Info and any unlisted type both map to "information". The starting value is replaced in
        /// every branch.
        /// </summary>
        private string MapTypeToFileName(LogItemType type)
        {
            string result = "information";
            switch (type)
            {
                case LogItemType.Error:
                    result = "error";
                    break;
                case LogItemType.Info:
                    result = "information";
                    break;
                case LogItemType.Success:
                    result = "check";
                    break;
                case LogItemType.Warning:
                    result = "warning";
                    break;
                default:
                    result = "information";
                    break;
            }
            return result;
        }

        #endregion

    }
}
