using System;
using VD.Core;

namespace RalveVo
{
    /// <summary>
    /// A message of the broadcast file, and who it is for. Empty filters (Countries, Version,
    /// NotLatest, Major, default dates) let it through.
    /// </summary>
    public class Broadcast
    {
        public string Id { get; set; }
        public string Title { get; set; }
        /// <summary>HTML text, or the link of a page to show.</summary>
        public string Content { get; set; }
        /// <summary>Country codes or nation ids, e.g. "ru,us"; empty, "all" or "*" for everyone.</summary>
        public string Countries { get; set; }
        public bool ScrollbarsEnabled { get; set; }
        public DateTime Start { get; set; }
        public DateTime Stop { get; set; }
        public bool Urgent { get; set; }
        /// <summary>Width x height of the viewer, e.g. "240x180".</summary>
        public string Size { get; set; }
        public Legacy Legal { get; set; }
        public SerializableList<Button> Buttons { get; set; }
        /// <summary>Editions, e.g. "Free,Plus".</summary>
        public string Version { get; set; }
        /// <summary>"true": only while a newer version is out.</summary>
        public string NotLatest { get; set; }
        /// <summary>Application version, "3.2" exactly, "3.2+" above, "3.2-" below, or "all".</summary>
        public string Major { get; set; }
    }
}
