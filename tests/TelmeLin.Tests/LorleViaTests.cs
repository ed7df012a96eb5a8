using System;
using System.Collections.Generic;
using System.Linq;
using LorleVia;
using LorleVia.Controls;
using LorleVia.ViewModel;
using VD.Core;
using VD.Core.Feeds;
using VD.Core.Settings;
using VD.Core.VideoConversion;
using Xunit;

namespace TelmeLin.Tests
{
    /// <summary>
    /// The WPF-free view models under 001's panels (the panels themselves need WPF).
    /// </summary>
    public class LorleViaTests : IClassFixture<VDCoreSettingsFolder>
    {
        /// <summary>An RSS 2.0 document of one item.</summary>
        static byte[] Rss(string title, string link)
        {
            return FeedsSearchUpdateTests.Rss(Tuple.Create(title, link, new DateTime(2026, 3, 1, 12, 0, 0)));
        }

        [Fact]
        public async System.Threading.Tasks.Task ASearchRunFillsTheItemsAndTheMainActionDownloadsTheChosenOne()
        {
            using (var server = new SiteServer())
            {
                server.Routes["/youtube?type=video&q=funny%20cats"] = s => Rss("funny cats on youtube", "http://site.example/video/funny%20cats");
                ApplicationSettings.Instance.SearchFeedUrl = server.Url("/{0}?type={1}&q={2}");
                var vm = new SearchPanelViewModel { FilterCriteria = "funny cats" };
                var activity = new List<bool>();
                vm.ActivityChange += (s, e) => activity.Add(vm.IsActive);

                await vm.ExecuteSearchCommand(null);

                Assert.Equal(new[] { "funny cats on youtube" }, vm.Items.Select(i => i.VideoName));
                Assert.Equal(new[] { true, false }, activity);

                DownloadEventArgs asked = null;
                vm.Download += (s, e) => asked = e;
                vm.SelectedItems.Add(vm.Items[0]);
                vm.ExecuteSelectMainActionCommand("flash");
                Assert.Equal("http://site.example/video/funny%20cats", asked.Url);
                Assert.True(asked.SilentDownload);
            }
        }

        [Fact]
        public async System.Threading.Tasks.Task AFeedsRefreshModeSetInTheFeedsPanelIsTheOneReadBack()
        {
            using (var server = new SiteServer())
            {
                server.Routes["/feed"] = s => Rss("Clip", "http://site.example/v/1.mp4");
                var feed = new FeedDescription { Name = "modes", Location = new ResourceLocation(server.Url("/feed")), AutoUpdate = true };
                FeedsManager.Instance.FeedDescriptions.Add(feed);
                try
                {
                    var vm = new RssPanelViewModel();
                    var shown = new List<string>();
                    vm.SelectedFeedRefreshOptionSet += (s, e) => shown.Add(vm.SelectedFeedRefreshOption);

                    await vm.ExecuteOpenGroupCommand(vm.Items.OfType<FeedGroupInfo>().Single(g => g.Feed == feed));
                    Assert.Equal(new[] { RssPanelViewModel.AutoRefresh }, shown);
                    Assert.Equal(new[] { "Clip" }, vm.Items.Select(i => i.VideoName));

                    // The Tags of the panel's refresh options, as cmbRefresh_SelectionMade hands them on.
                    foreach (var mode in new[] { "AutoDownload", "Disabled", "AutoRefresh" })
                    {
                        vm.SetSelectedFeedRefreshOption(mode);
                        vm.ExecuteSaveFeedsCommand(null);
                        Assert.Equal(mode, vm.SelectedFeedRefreshOption);
                        // What the feeds check reads: auto-download queues, disabled is skipped.
                        Assert.Equal(mode == "AutoDownload", feed.AutoDownload);
                        Assert.Equal(mode == "Disabled", feed.Disabled);
                    }
                }
                finally
                {
                    FeedsManager.Instance.FeedDescriptions.Remove(feed);
                    FeedsManager.Instance.Save();
                }
            }
        }

        class BatchWindow : IBatchDownloadView
        {
            public ProfileGroup SelectedProfile { get; set; }
            public string OutputFolder { get; set; }
            public bool Closed { get; private set; }
            public void Close() { Closed = true; }
        }

        [Fact]
        public void ABatchOfUrlsAsksOneDownloadEach()
        {
            var window = new BatchWindow
            {
                OutputFolder = "/videos",
                SelectedProfile = new ProfileGroup { Identity = ConversionProfileManager.DEFAULT_PROFILE_ID }
            };
            var asked = new List<Tuple<string, string, bool, VideoConversionProfile>>();
            var vm = new BatchDownloadViewModel(window,
                (url, title, showFileDialog, path, notification, profile, automatic) => asked.Add(Tuple.Create(url, path, showFileDialog, profile)), null);
            vm.UrlsText = "http://site.example/v/1\r\n\r\n  http://site.example/v/2 \nhttp://site.example/v/1\n";

            vm.OkCommand.Execute(null);

            Assert.Equal(new[] { "http://site.example/v/1", "http://site.example/v/2" }, asked.Select(a => a.Item1));
            Assert.All(asked, a => Assert.Equal("/videos", a.Item2));
            Assert.All(asked, a => Assert.False(a.Item3));
            Assert.All(asked, a => Assert.Equal(ConversionProfileManager.DEFAULT_PROFILE_ID, a.Item4.Identity));
            Assert.True(window.Closed);
        }
    }
}
