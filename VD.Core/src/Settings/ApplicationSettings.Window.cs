using System;

namespace VD.Core.Settings
{
    /// <summary>
    /// The main window's state, which the main window saves and restores with its position.
    /// Its type is WPF's, which Mono lacks: the state is stored as its number
    /// (LastWindowStateValue), and LastWindowState itself is not stored, so this class loads and
    /// saves without WPF.
    /// </summary>
    public partial class ApplicationSettings
    {
        /// <summary>The number of LastWindowState (0 Normal, 1 Minimized, 2 Maximized).</summary>
        public int LastWindowStateValue { get; set; }

        [NotStored]
        public System.Windows.WindowState LastWindowState
        {
            get { return (System.Windows.WindowState)LastWindowStateValue; }
            set { LastWindowStateValue = (int)value; }
        }
    }

    /// <summary>
    /// Keeps a property of ApplicationSettings out of the stored settings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NotStoredAttribute : Attribute
    {
    }
}
