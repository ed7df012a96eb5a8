using System.Windows;
using System.Xml.Serialization;

namespace RalveVo
{
    /// <summary>
    /// A button of a message: opens Link, or runs OnClickHandler when the application sets one.
    /// </summary>
    public class Button
    {
        public string Text { get; set; }
        public string Link { get; set; }

        [XmlIgnore]
        public RoutedEventHandler OnClickHandler { get; set; }
    }
}
