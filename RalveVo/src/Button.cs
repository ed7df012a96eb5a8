using System;
using System.Windows;
using System.Xml.Serialization;

namespace RalveVo
{
    /// <summary>
    /// A button of a message: opens Link, or runs OnClickHandler when the application sets one.
    /// </summary>
    public class Button
    {
        // Held as a Delegate, so that the class (and the messages) load where WPF is missing.
        private Delegate onClickHandler;

        public string Text { get; set; }
        public string Link { get; set; }

        [XmlIgnore]
        public RoutedEventHandler OnClickHandler
        {
            get { return (RoutedEventHandler)onClickHandler; }
            set { onClickHandler = value; }
        }
    }
}
