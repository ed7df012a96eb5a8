using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevLib.Model;
using DevLib.Services;
using Microsoft.Win32;
using OfferServiceSDK.Service;
using TelmeLin.Stubs;
using Xunit;

namespace TelmeLin.Tests
{
    /// <summary>
    /// 005's services against the offer server stand-in. The test offer is a shell script that "installs"
    /// like a real offer: it adds its Add/Remove programs key (a folder of Mono's HKCU registry) and, when
    /// given one, writes its marker file.
    /// </summary>
    public class OfferServiceTests : IDisposable
    {
        const string Uninstall = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\";
        readonly string _root = Path.Combine(Path.GetTempPath(), "telmelin-offers-" + Guid.NewGuid().ToString("N"));
        readonly string _id = Guid.NewGuid().ToString("N");
        readonly OfferServer _server;

        public OfferServiceTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "offers"));
            File.WriteAllText(Path.Combine(_root, "offers", "offer.sh"),
                "#!/bin/sh\nmkdir -p \"$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/uninstall/$1\"\n" +
                "if [ -n \"$2\" ]; then touch \"$2\"; fi\n");
            _server = new OfferServer(_root);
            EventService.Instance.HostUrl = _server.Url;
        }

        public void Dispose()
        {
            _server.Dispose();
            Directory.Delete(_root, true);
            foreach (var name in new[] { "ok", "no", "bad" })
            {
                Registry.CurrentUser.DeleteSubKeyTree(Uninstall + Reg(name), false);
                File.Delete(Marker(name));
            }
        }

        string Reg(string name) => "telmelin-" + name + "-" + _id;
        string Marker(string name) => Path.Combine(Path.GetTempPath(), Reg(name) + ".marker");

        OfferInstallData Offer(string name, bool accepted, bool writesMarker = true) => new OfferInstallData
        {
            OfferId = name,
            OfferDownloadUrl = _server.Url + "/offers/offer.sh",
            OfferCommandLine = "\"" + Reg(name) + "\"" + (writesMarker ? " \"" + Marker(name) + "\"" : ""),
            RegistryName = Reg(name),
            DoExtraFileCheck = true,
            FilesToCheck = { Reg(name) + ".marker" },
            FileCheckDelay = 1,
            AllowToShow = true,
            IsAccepted = accepted
        };

        bool Received(string eventName, string offerId) =>
            _server.Requests.Any(r => r.StartsWith("GET /v1/event/" + eventName + "?") && (r + "&").Contains("&offerId=" + offerId + "&"));

        [Fact]
        public void BundleInfoIsReadFromTheServer()
        {
            Directory.CreateDirectory(Path.Combine(_root, "v1", "bundleinfo"));
            File.WriteAllText(Path.Combine(_root, "v1", "bundleinfo", "msg1"),
                "{\"Offers\":[{\"OfferId\":\"o1\",\"FilesToCheck\":[\"a.txt\"],\"IsAccepted\":true}]}");

            BundleInfoService.Instance.Initialize(_server.Url, "msg1");
            var offer = BundleInfoService.Instance.GetBundleInfo().Offers.Single();

            Assert.Equal("o1", offer.OfferId);
            Assert.Equal(new[] { "a.txt" }, offer.FilesToCheck);
            Assert.True(offer.IsAccepted);
        }

        [Fact]
        public void BundleInfoIsReadFromBundleInfoJsonBesideTheAssembly()
        {
            var file = Path.Combine(Path.GetDirectoryName(typeof(BundleInfoService).Assembly.Location), "BundleInfo.json");
            Assert.Null(BundleInfoService.Instance.GetBundleInfoFromFile());
            File.WriteAllText(file, "{\"Offers\":[{\"OfferId\":\"o2\",\"OfferType\":1}]}");
            try
            {
                var offer = BundleInfoService.Instance.GetBundleInfoFromFile().Offers.Single();
                Assert.Equal("o2", offer.OfferId);
                Assert.Equal((int)OfferTypes.WebPageOffer, offer.OfferType);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void InstallRunsOnlyTheAcceptedOfferAndVerifiesIt()
        {
            var error = OfferInstallationService.Instance.Install(
                new List<OfferInstallData> { Offer("ok", true), Offer("no", false) }, null);

            Assert.True(string.IsNullOrEmpty(error), error);
            Assert.True(File.Exists(Marker("ok")));
            Assert.False(File.Exists(Marker("no")));
            Assert.Single(_server.Requests, r => r == "GET /offers/offer.sh");
            Assert.True(Received("OfferAccepted", "ok"));
            Assert.True(Received("OfferDeclined", "no"));
            Assert.True(Received("OfferInstallComplete", "ok"));
            Assert.False(Received("OfferInstallStart", "no"));
        }

        [Fact]
        public void AnOfferWhoseMarkerNeverAppearsIsReportedAsFailed()
        {
            OfferInstallationService.Instance.Install(new List<OfferInstallData> { Offer("bad", true, false) }, null);

            Assert.True(Received("OfferExeReturned", "bad"));
            Assert.True(Received("OfferInstallError", "bad"));
            Assert.False(Received("OfferInstallComplete", "bad"));
        }

        [Fact]
        public void AFailedCarrierDownloadIsAnErrorAndNothingRuns()
        {
            var offer = Offer("bad", true);
            offer.OfferType = (int)OfferTypes.DownloadCarrierAsOffer;
            offer.OfferDownloadUrl = _server.Url + "/offers/missing.exe";

            var error = OfferInstallationService.Instance.Install(new List<OfferInstallData> { offer }, null);

            Assert.Equal("Offer installer file not Found.", error);
            Assert.True(Received("OfferDownloadError", "bad"));
            Assert.False(Received("OfferDownloadComplete", "bad"));
            Assert.False(Received("OfferExecutionStart", "bad"));
            Assert.False(File.Exists(Marker("bad")));
        }
    }
}
