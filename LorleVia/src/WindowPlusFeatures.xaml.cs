/*
 * Tells the user that a feature is limited and how many uses remain, and offers a button that
 * opens a purchase page. The constructor takes the headline from FormatText1 and the detail line
 * from FormatText2, both chosen by the PlusFeatureWarnings value. FormatText1 also shrinks the
 * layout in the cases that have no detail line. Both buttons set DialogResult to true, which
 * closes a window opened with ShowDialog.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using VD.Core.Feeds;
using VD.Core.Settings;
using System.Diagnostics;

namespace LorleVia
{
    /// <summary>
    /// Interaction logic for WindowPlusFeatures.xaml
    /// </summary>
    public partial class WindowPlusFeatures : Window
    {
        public WindowPlusFeatures(PlusFeatureWarnings feature, Int32? numberOfItems = null)
        {
            InitializeComponent();
            this.txt1.Text = FormatText1(feature);
            this.txt2.Text = FormatText2(feature, numberOfItems);
        }

        private String FormatText1(PlusFeatureWarnings feature)
        {
            switch (feature)
            {
                case PlusFeatureWarnings.None:
                    // Collapsing grid row 1 and fixing the height at 220 hides the detail area,
                    // because FormatText2 yields an empty string for this case and for History.
                    grdMain.RowDefinitions[1].Height = new GridLength(0);
                    this.Height = 220;
                    return WPFLocalization.LocExtension.GetString("LimitedBatchDownloads");
                case PlusFeatureWarnings.DVDBurning:
                    return WPFLocalization.LocExtension.GetString("LimitedDVD");
                case PlusFeatureWarnings.AutoDownloadFeeds:
                    return WPFLocalization.LocExtension.GetString("LimitedFeeds");
                case PlusFeatureWarnings.Conversion:
                    return WPFLocalization.LocExtension.GetString("LimitedConversions");
                case PlusFeatureWarnings.History:
                    grdMain.RowDefinitions[1].Height = new GridLength(0);
                    this.Height = 220;
                    return WPFLocalization.LocExtension.GetString("LimitedHistory");
            }
            // Any other value gives an empty headline and leaves the layout unchanged.
            return String.Empty;
        }

        private String FormatText2(PlusFeatureWarnings feature, Int32? numberOfItems = null)
        {
            switch (feature)
            {
                case PlusFeatureWarnings.None:
                    return String.Empty;
                case PlusFeatureWarnings.DVDBurning:
                    // Clamping LND at 3 keeps the remaining count from going below zero: LND 5
                    // gives 0 left, LND 1 gives 2 left.
                    Int32 nBurnings = ApplicationSettings.Instance.LND > 3 ? 3 : ApplicationSettings.Instance.LND;
                    return String.Format(WPFLocalization.LocExtension.GetString("LimitedNumberDVD"), (3-nBurnings).ToString());
                case PlusFeatureWarnings.AutoDownloadFeeds:
                    var feeds = FeedsManager.Instance.FeedDescriptions.Where(f => f.AutoDownload).ToList();
                    // Counts the feeds flagged AutoDownload against a limit of three; one such
                    // feed leaves 2.
                    var left = feeds == null ? 0 : 3 - feeds.Count;
                    return String.Format(WPFLocalization.LocExtension.GetString("LimitedNumberFeeds"), left);
                case PlusFeatureWarnings.Conversion:
                    Int32 nConversions = ApplicationSettings.Instance.LNC > 3 ? 3 : ApplicationSettings.Instance.LNC;
                    // The second placeholder takes numberOfItems, or 0 when the caller omits it;
                    // an LNC of 2 gives "1" for the first.
                    return String.Format(WPFLocalization.LocExtension.GetString("LimitedNumberConversions"), (3-nConversions).ToString(), numberOfItems.HasValue ? numberOfItems.Value : 0);
            }
            // Reached by History and by any unlisted value.
            return String.Empty;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the dialog; true is returned to the caller whichever
            // button is pressed.
            this.DialogResult = true;
        }

        private void btnUpgrade_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://vendor.example/purchase");
            // The upgrade button also reports true, so the caller cannot tell it apart from Close.
            this.DialogResult = true;
        }
    }
}
