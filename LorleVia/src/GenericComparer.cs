using System;
using System.Collections;
using System.ComponentModel;

namespace LorleVia
{
	/// <summary>
	/// Implement generic sorting for both Primitive type, IComparable and string.
	/// </summary>
	internal class GenericComparer : IComparer
	{
		private ListSortDescriptionCollection _sortDescriptions;
		public GenericComparer(ListSortDescriptionCollection sortDescriptions)
		{
			_sortDescriptions = sortDescriptions;
		}

		/// <summary>
		/// Sort descriptions apply in order and the first non-zero result decides. Null and DBNull
		/// are equal to each other and come before any value when ascending. Other values must
		/// implement IComparable.
		/// </summary>
		public int Compare(object x, object y)
		{
			for (int i = 0; i < _sortDescriptions.Count; i++)
			{
				PropertyDescriptor prop = _sortDescriptions[i].PropertyDescriptor;
				object vx = prop.GetValue(x);
				object vy = prop.GetValue(y);
				bool ax = (vx == System.DBNull.Value || vx == null);
				bool ay = (vy == System.DBNull.Value || vy == null);
				int n;
				if (ax)
				{
					if (ay)
						n = 0;
					else
						n = -1;
				}
				else if (ay)
					n = 1;
				else
				{
					var mx = vx as IComparable;
					var my = vy as IComparable;
					n = mx.CompareTo(my);
				}
				if (n != 0)
				{
					if (_sortDescriptions[i].SortDirection == ListSortDirection.Ascending)
						return n;
					else
						return -n;
				}
			}
			return 0;
		}
	}
}
