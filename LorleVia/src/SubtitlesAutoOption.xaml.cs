using System.Windows;
using VD.Core.Common;
using VD.Core.Instrumentation;

namespace LorleVia
{
	/// <summary>
	/// Interaction logic for SubtitlesAutoOption.xaml
	/// </summary>
	public partial class SubtitlesAutoOption : Window
	{

		/// <summary>
		/// Window with an empty grid; the constructor only loads its XAML.
		/// </summary>
		public SubtitlesAutoOption()
		{
			InitializeComponent();
		}
	}
}
