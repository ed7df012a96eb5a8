using System.Reflection;
using System.Windows;
using VD.Core;

namespace TelmeLin.UI
{
    /// <summary>
    /// The About box, and the versions of the application that the other windows show.
    /// </summary>
    public partial class WindowAbout : Window
    {
        public WindowAbout()
        {
            InitializeComponent();
            txtName.Text = WPFLocalization.LocExtension.GetString("ApplicationName");
            txtVersion.Text = DetailedVersion;
        }

        /// <summary>The full version of the application, e.g. "4.1.2.0".</summary>
        public static string CurrentVersion
        {
            get { return typeof(WindowAbout).Assembly.GetName().Version.ToString(); }
        }

        /// <summary>Major, minor and build, e.g. "4.1.2".</summary>
        public static string ShortVersion
        {
            get { return typeof(WindowAbout).Assembly.GetName().Version.ToString(3); }
        }

        /// <summary>The full version with the licence kind, e.g. "4.1.2.0 (FreeVersion)".</summary>
        public static string DetailedVersion
        {
            get { return string.Format("{0} ({1})", CurrentVersion, FunctionalityManagementCore.Instance.Version); }
        }
    }
}
