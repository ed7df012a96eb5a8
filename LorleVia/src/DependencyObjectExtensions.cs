using System.Windows;
using System.Windows.Media;

namespace LorleVia
{
	public static class DependencyObjectExtensions
    {
		/// <summary>
		/// Get children of specific type from an parent object
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="depObj"></param>
		/// <returns></returns>
		public static T GetChildOfType<T>(this DependencyObject depObj)
			where T : DependencyObject
		{
			if (depObj == null)
			{
				return null;
			}

			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
				T result = child as T ?? child.GetChildOfType<T>();
				if (result != null)
				{
					return result;
				}
			}
			return null;
		}
	}
}
