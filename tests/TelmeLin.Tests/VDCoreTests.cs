using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using VD.Core;
using VD.Core.ErrorManagement;
using VD.Core.Settings;
using Xunit;

namespace TelmeLin.Tests
{
    /// <summary>
    /// The settings folder (application data) follows XDG_CONFIG_HOME under Mono, which is
    /// pointed at a temporary folder before any test here touches the settings.
    /// </summary>
    public class VDCoreSettingsFolder : IDisposable
    {
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "telmelin-vdcore-" + Guid.NewGuid().ToString("N"));

        public VDCoreSettingsFolder()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            Environment.SetEnvironmentVariable("APPDATA", Folder);
            if (!ApplicationSettings.SettingsFolder.StartsWith(Folder))
                throw new InvalidOperationException("The settings folder can't be moved to a temporary folder.");
        }

        public void Dispose()
        {
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    public class VDCoreTests : IClassFixture<VDCoreSettingsFolder>
    {
        readonly VDCoreSettingsFolder home;

        public VDCoreTests(VDCoreSettingsFolder home)
        {
            this.home = home;
        }

        [Fact]
        public void SavedSettingsAreReadBackAtTheNextStart()
        {
            var settings = ApplicationSettings.Instance;
            settings.Language = "de";
            settings.MonitorClipboard = false;
            settings.DefaultCloseAction = ApplicationSettings.CloseActions.Minimize;
            settings.ShutdownWhenSchedulerFinishedTo = TimeSpan.FromHours(22.5);
            settings.LastWindowWidth = 812.5;
            settings.ErrorOccurredSound = new SoundSetting { Location = "error.wav" };
            settings.ConversionProfileIdentify = null;
            settings.Save();

            var read = ApplicationSettings.Load();
            Assert.False(read.IsFirstStart);
            Assert.Equal("de", read.Language);
            Assert.False(read.MonitorClipboard);
            Assert.Equal(ApplicationSettings.CloseActions.Minimize, read.DefaultCloseAction);
            Assert.Equal(TimeSpan.FromHours(22.5), read.ShutdownWhenSchedulerFinishedTo);
            Assert.Null(read.ShutdownWhenSchedulerFinishedFrom);
            Assert.Equal(812.5, read.LastWindowWidth);
            Assert.Equal("error.wav", read.ErrorOccurredSound.Location);
            Assert.Null(read.ConversionProfileIdentify);
            Assert.Equal("%title", read.OutputFileFormat);
        }

        [Fact]
        public void ImportRestoresTheChosenGroupsOnly()
        {
            var file = Path.Combine(home.Folder, "export.xml");
            var settings = ApplicationSettings.Instance;
            settings.DefaultDirectory = "videos-a";
            settings.EnableDownloadScheduler = true;
            settings.ShutdownWhenSchedulerFinishedFrom = TimeSpan.FromHours(1);
            settings.Language = "es";
            settings.LND = 1;
            SettingsManager.Export(file, new List<ApplicationSettingsGroup> { ApplicationSettingsGroup.General, ApplicationSettingsGroup.Download, ApplicationSettingsGroup.Scheduler });
            Assert.Equal(new[] { ApplicationSettingsGroup.General, ApplicationSettingsGroup.Download, ApplicationSettingsGroup.Scheduler },
                SettingsManager.GetSettingsGroup(file));

            settings.DefaultDirectory = "videos-b";
            settings.EnableDownloadScheduler = false;
            settings.ShutdownWhenSchedulerFinishedFrom = null;
            settings.Language = "fr";
            settings.LND = 7;
            SettingsManager.Import(file, new List<ApplicationSettingsGroup> { ApplicationSettingsGroup.Download, ApplicationSettingsGroup.Scheduler });

            Assert.Equal("videos-a", settings.DefaultDirectory);
            Assert.True(settings.EnableDownloadScheduler);
            Assert.Equal(TimeSpan.FromHours(1), settings.ShutdownWhenSchedulerFinishedFrom);
            Assert.Equal("fr", settings.Language);
            Assert.Equal(7, settings.LND);
            Assert.Equal("videos-a", ApplicationSettings.Load().DefaultDirectory);

            File.WriteAllText(file, "<Other />");
            Assert.Throws<TelmeLinException>(() => SettingsManager.Import(file, new List<ApplicationSettingsGroup> { ApplicationSettingsGroup.Download }));
        }

        [Fact]
        public void AddedLogItemReachesCollectionChangedSubscribers()
        {
            var item = new LogItem { Type = LogItemType.Info, Description = "test", Occured = DateTime.Now };
            NotifyCollectionChangedEventArgs seen = null;
            NotifyCollectionChangedEventHandler handler = (s, e) => seen = e;
            LogManager.Instance.CollectionChanged += handler;
            try
            {
                LogManager.Instance.Add(item);
            }
            finally
            {
                LogManager.Instance.CollectionChanged -= handler;
            }
            Assert.Equal(NotifyCollectionChangedAction.Add, seen.Action);
            Assert.Same(item, seen.NewItems[0]);
        }

        [Fact]
        public async System.Threading.Tasks.Task HostThatCannotBeResolvedIsReportedUnavailable()
        {
            bool unavailable = false;
            InternetConnectionUnavailableHandler handler = () => unavailable = true;
            NetworkManager.Instance.InternetConnectionUnavailableEvent += handler;
            try
            {
                await NetworkManager.Instance.PingHostAsync(new string('a', 64) + ".example");
            }
            finally
            {
                NetworkManager.Instance.InternetConnectionUnavailableEvent -= handler;
            }
            Assert.True(unavailable);
        }

        [Theory]
        [InlineData("app.exe /x y", " /", "app.exe", "x y")]
        [InlineData("app.exe", " /", null, null)]
        [InlineData("a.b.c", ".", "a", "b.c")]
        public void JustBeforeAndJustAfterSplitAtTheFirstMarker(string text, string marker, string before, string after)
        {
            Assert.Equal(before, TextUtil.JustBefore(text, marker));
            Assert.Equal(after, TextUtil.JustAfter(text, marker));
        }

        [Theory]
        [InlineData("x clip?id=42&y=1", "42")]
        [InlineData("x clip?id=42", null)]
        [InlineData("x y", null)]
        public void JustAfterBetweenTwoMarkers(string text, string expected)
        {
            Assert.Equal(expected, TextUtil.JustAfter(text, "clip?id=", "&"));
        }

        [Theory]
        [InlineData("3.2.5.0", "3.2", 0)]
        [InlineData("3.10.0", "3.9", 1)]
        [InlineData("3.1.9", "3.2", -1)]
        [InlineData("3", "3.0.1", -1)]
        public void CompareAppVersionsComparesThePartsThePatternHas(string version, string pattern, int expected)
        {
            Assert.Equal(expected, Utils.CompareAppVersions(version, pattern));
        }

        [Fact]
        public void LicenceChecksRefuseEveryCodeStoredOrNot()
        {
            using (var home = new MonoHome())
            {
                Assert.Equal(0, home.Run("LicenseProbe.exe", "ABCD-1234"));
                Assert.Equal(0, home.Run("Registrator.exe", "/licenseCode", "ABCD-1234"));
                Assert.NotNull(home.UserValue(@"Software\TelmeLin", "License"));
                Assert.Equal(0, home.Run("LicenseProbe.exe", "ABCD-1234"));
            }
        }
    }
}
