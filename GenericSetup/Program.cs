using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevLib.Services;
using GenericSetup.EventHandlers;
using H2OSciter;

namespace GenericSetup
{
    /// <summary>
    /// The setup engine: shows the setup page (the HTML file named after the program, beside it) and hands
    /// each action of the page to the event handler that the page names. The carrier is the program that
    /// appSettings CarrierAppFileName names (without ".exe") in CarrierInstallFolder (empty: the setup's folder).
    /// </summary>
    public class Program : IProgram
    {
        private Dictionary<string, IBaseEventHandler> _eventHandlers;

        public Program()
        {
            Host = new CustomSciterHost(Dispatch);
        }

        internal CustomSciterHost Host { get; }

        /// <summary>Runs the setup window on the calling thread (the program's [STAThread] main thread).</summary>
        public void Run(string[] args, Dictionary<string, IBaseEventHandler> eventHandlers)
        {
            Register(eventHandlers);
            Application.EnableVisualStyles();
            using (var window = new SciterWindow())
            {
                Host.SetupWindow(window);
                window.LoadFile(Path.ChangeExtension(Assembly.GetEntryAssembly().Location, ".html"));
                Application.Run(window);
            }
        }

        /// <summary>Hands every handler the setup's services.</summary>
        internal void Register(Dictionary<string, IBaseEventHandler> eventHandlers)
        {
            _eventHandlers = eventHandlers;
            var installFolder = ConfigurationManager.AppSettings["CarrierInstallFolder"];
            var carrier = new CarrierService
            {
                InstallFolder = string.IsNullOrEmpty(installFolder) ? AppDomain.CurrentDomain.BaseDirectory : installFolder,
                AppFileName = ConfigurationManager.AppSettings["CarrierAppFileName"]
            };
            foreach (var handler in eventHandlers.Values.OfType<BaseEventHandler>())
            {
                handler.CustomSciterHost = Host;
                handler.CarrierService = carrier;
                handler.OfferService = OfferService.Instance;
            }
        }

        /// <summary>One action of the page, for the handler named handlerName.</summary>
        internal bool Dispatch(string handlerName, string action, string viewState, SciterValue asyncSenderCallback)
        {
            var handler = _eventHandlers[handlerName];
            Host.CloseButtonEnabled = !handler.DisableCloseButton;
            return handler.Run(new SenderArgs(action), viewState, asyncSenderCallback);
        }
    }
}
