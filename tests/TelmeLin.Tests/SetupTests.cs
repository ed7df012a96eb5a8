using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DevLib.Model;
using DevLib.Services;
using GenericSetup.EventHandlers;
using H2OSciter;
using Newtonsoft.Json.Linq;
using VD001.EventHandlers;
using Xunit;

namespace TelmeLin.Tests
{
    /// <summary>
    /// The installer's finish page (008) through GenericSetup's dispatch, as the page raises its actions.
    /// A shell script stands at the carrier's path and records its arguments.
    /// </summary>
    public class SetupTests : IDisposable
    {
        const string Handler = "VDFinishEventHandler";
        readonly string _folder = Path.Combine(Path.GetTempPath(), "telmelin-setup-" + Guid.NewGuid().ToString("N"));
        readonly GenericSetup.Program _program = new GenericSetup.Program();
        readonly VDFinishEventHandler _handler = new VDFinishEventHandler();
        readonly OfferCounter _offers = new OfferCounter();

        public SetupTests()
        {
            Directory.CreateDirectory(_folder);
            File.WriteAllText(Path.Combine(_folder, "TelmeLin4.exe"),
                "#!/bin/sh\necho \"[$*]\" >> \"$(dirname \"$0\")/calls.txt\"\n");
            _program.Register(new Dictionary<string, IBaseEventHandler> { { Handler, _handler } });
            _handler.CarrierService = new CarrierService { InstallFolder = _folder, AppFileName = "TelmeLin4" };
            _handler.OfferService = _offers;
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        static string ViewState(bool launch, bool runWithWindows) =>
            "{\"Controls\":{" + Box("CheckBox1", launch) + "," + Box("CheckBox2", runWithWindows) + "}}";

        static string Box(string id, bool isChecked) =>
            $"\"{id}\":{{\"$type\":\"GenericSetup.DOM.DOMCheckBox, GenericSetup\",\"Checked\":{(isChecked ? "true" : "false")},\"Visible\":true}}";

        string[] Calls(int count)
        {
            var file = Path.Combine(_folder, "calls.txt");
            for (var i = 0; i < 100 && (!File.Exists(file) || File.ReadAllLines(file).Length < count); i++)
                Thread.Sleep(100);
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }

        [Fact]
        public void LoadAnswersTheViewStateAndAnUnknownActionIsRefused()
        {
            string answer = null;
            _program.Dispatch(Handler, "LOAD", ViewState(true, false), new SciterValue(args => answer = args[0].ToString()));

            var result = JObject.Parse(answer);
            Assert.True((bool)result["Succeed"]);
            Assert.True((bool)result["ViewState"]["Controls"]["CheckBox1"]["Checked"]);
            Assert.False((bool)result["ViewState"]["Controls"]["CheckBox2"]["Checked"]);
            Assert.Throws<KeyNotFoundException>(() => _program.Dispatch(Handler, "NEXT", ViewState(true, true), null));
        }

        [Fact]
        public void ExitLaunchesTheCarrierForEachTickedBoxAndShowsTheOffer()
        {
            _program.Dispatch(Handler, "EXIT", ViewState(false, false), null);
            _program.Dispatch(Handler, "EXIT", ViewState(true, false), null);
            Assert.Equal(new[] { "[]" }, Calls(1));
            _program.Dispatch(Handler, "EXIT", ViewState(false, true), null);

            Assert.Equal(new[] { "[]", "[-ias]" }, Calls(2));
            Assert.Equal(3, _offers.Shown);
        }

        class OfferCounter : IOfferService
        {
            public int Shown;
            public void SetOfferInstallData(List<OfferInstallData> offersInstallData) { }
            public void SetLastTimeOfferShown(string registryName) { }
            public void ShowOfferUrl() => Shown++;
        }
    }
}
