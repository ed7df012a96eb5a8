using System.Windows;
using VD.Core;

namespace TelmeLin.UI
{
    /// <summary>
    /// The dialog of FunctionalityManagementCore.CheckAvailability: tells the user that a function
    /// needs a licence.
    /// </summary>
    public static class LicenseNotice
    {
        public static void Show(FunctionalityManagementCore.LimitedFunctions function, object owner)
        {
            string text = WPFLocalization.LocExtension.GetString("PremiumVersionOnly");
            string caption = WPFLocalization.LocExtension.GetString("ApplicationName");
            if (owner is Window)
                MessageBox.Show((Window)owner, text, caption, MessageBoxButton.OK, MessageBoxImage.Information);
            else
                MessageBox.Show(text, caption, MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
