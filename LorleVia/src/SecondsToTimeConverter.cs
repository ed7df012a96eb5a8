using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using VD.Core.Instrumentation;

namespace LorleVia
{
	/// <summary>
	/// Formats a number of seconds as clock time and parses it back. Only a boxed double is
	/// formatted; any other type, or a failure, yields an empty string.
	/// </summary>
	public class SecondsToTimeConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo language)
		{
			try
			{
				if (value is double)
				{
					double v = (double)value;
					TimeSpan time = TimeSpan.FromSeconds(v);
					// Hours appear only from one hour up, e.g. 3725 gives "01:02:05" and 125 gives
					// "02:05".
					return v >= 3600 ? time.ToString("hh\\:mm\\:ss") : time.ToString("mm\\:ss");
				}
				else
					return string.Empty;
			}
			catch
			{
				return string.Empty;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo language)
		{
			try
			{
				// Reads "h:m:s", "m:s" or plain seconds, e.g. "01:02:05" gives 3725; any
				// unparsable part gives 0.
				string[] parts = value.ToString().Split(System.Convert.ToChar(":"));
				if (parts.Length == 3)
				{
					return System.Convert.ToInt32(parts[0]) * 3600 +
						System.Convert.ToInt32(parts[1]) * 60 +
						System.Convert.ToInt32(parts[2]);
				}
				else if (parts.Length == 2)
				{
					return System.Convert.ToInt32(parts[0]) * 60 +
						System.Convert.ToInt32(parts[1]);
				}
				else if (parts.Length == 1)
				{
					return System.Convert.ToInt32(parts[0]);
				}
				else
					return 0;

			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Same formatting as Convert, for callers outside a binding.
		/// </summary>
		public string ConvertRunTime(object value)
		{
			try
			{
				if (value is double)
				{
					double v = (double)value;
					TimeSpan time = TimeSpan.FromSeconds(v);
					return v >= 3600 ? time.ToString("hh\\:mm\\:ss") : time.ToString("mm\\:ss");
				}
				else
					return string.Empty;
			}
			catch
			{
				return string.Empty;
			}
		}
	}
}
