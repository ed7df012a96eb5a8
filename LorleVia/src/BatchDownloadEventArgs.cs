using System;
using System.Collections.Generic;
using VD.Core;

namespace LorleVia
{
	/// <summary>
	/// Data for downloading several URLs with one shared profile, notification and folder.
	/// </summary>
	public class BatchDownloadEventArgs : EventArgs
	{
		public IList<string> Urls { get; set; }
		public DownloadStartNotification DownloadStartNotification { get; set; }
		public VideoConversionProfile ConversionProfile { get; set; }
		public bool SilentDownload { get; set; }
		public string DefaultFolder { get; set; }
	}
	
}
