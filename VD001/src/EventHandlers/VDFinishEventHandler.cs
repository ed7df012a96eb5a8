/*
 * Handles the setup UI's finish view. Each request from the view carries an action name and an
 * optional JSON view state; Run deserializes the state and routes the request through a table of
 * handlers built in the constructor. Loading answers the view asynchronously with the stored
 * state. Exiting launches the carrier for each ticked, visible checkbox and then shows the offer
 * URL.
 */
using System;
using System.Collections.Generic;
using GenericSetup;
using GenericSetup.DOM;
using GenericSetup.EventHandlers;
using H2OSciter;
using DevLib.Services;
using Newtonsoft.Json;
using OfferServiceSDK.WizardFramework;

namespace VD001.EventHandlers
{
    internal class VDFinishEventHandler : BaseEventHandler
    {

        /// <summary>
        /// Expression-bodied, so each use reads the base class member afresh rather than a value
        /// captured at construction.
        /// </summary>
        private CustomSciterHost _customSciterHost => CustomSciterHost;
        private CarrierService _carrierService => CarrierService;
        private IOfferService _offerService => OfferService;

        /// <summary>
        /// Held across calls; OnLoad fills it once and reuses it on every later load.
        /// </summary>
        private ViewState _viewState = null;
        private Dictionary<string, Func<SenderArgs, IViewState, SciterValue, bool>> _actions;
        /// <summary>
        /// Defaults to true, so the close button starts disabled on this view.
        /// </summary>
        public override bool DisableCloseButton { get; set; } = true;

        public VDFinishEventHandler()
        {
            Initialize();
        }

        public void Initialize()
        {
            // Maps action names from the view to handlers; Run looks the action up here, so a name
            // not listed makes the indexer throw KeyNotFoundException.
            _actions = new Dictionary<string, Func<SenderArgs, IViewState, SciterValue, bool>>()
            {
                { "LOAD", OnLoad },
                { "EXIT", OnExit },
                { "CLOSE_REQUEST", OnCloseRequest },
                { "CLOSE_CANCELED", OnCloseCanceled },
                { "CLOSE", OnClose }
            };
        }

        public override bool Run(SenderArgs senderArgs, string viewState, SciterValue asyncSenderCallback)
        {
            ViewState viewStateObject = null;
            if (!string.IsNullOrEmpty(viewState))
            {
                // Type names let Json.NET rebuild each IDOMBase entry in Controls as its concrete
                // class, such as the DOMCheckBox that OnExit casts to.
                var serSettings = new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All
                };
                viewStateObject = JsonConvert.DeserializeObject<ViewState>(viewState, serSettings);
            }

            return _actions[senderArgs.Action].Invoke(senderArgs, viewStateObject, asyncSenderCallback);
        }

        public override bool OnLoad(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            var viewState = (ViewState)vs;
            // Only the first load stores the incoming state, falling back to an empty one when
            // none was sent; later loads return that first state and ignore the new one.
            if (_viewState == null)
            {
                _viewState = new ViewState();
                if (viewState != null)
                {
                    _viewState = viewState;
                }
            }

            // The reply is queued through the host's InvokePost and reaches the view through its
            // callback as a serialized EventResult.
            _customSciterHost.InvokePost(() =>
            {
                var eventResult = new EventResult
                {
                    Succeed = true,
                    ViewState = _viewState,
                };
                asyncSenderCallback.Call(new SciterValue(JsonConvert.SerializeObject(eventResult)));
                return;
            });
            return base.OnLoad(senderArgs, vs, asyncSenderCallback);
        }

        public override bool OnExit(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            ViewState viewStateObject = (ViewState)vs;

            if (viewStateObject != null)
            {
                // A checkbox counts only if it is present, checked and visible; an entry under
                // this key of another type makes the cast throw. Both boxes can launch, one with
                // no arguments and one with -ias.
                if (viewStateObject.Controls.ContainsKey("CheckBox1")
                    && ((DOMCheckBox)viewStateObject.Controls["CheckBox1"]).Checked
                    && ((DOMCheckBox)viewStateObject.Controls["CheckBox1"]).Visible)
                {
                    _carrierService?.LaunchCarrier("");
                }

                if (viewStateObject.Controls.ContainsKey("CheckBox2")
                    && ((DOMCheckBox)viewStateObject.Controls["CheckBox2"]).Checked
                    && ((DOMCheckBox)viewStateObject.Controls["CheckBox2"]).Visible)
                {
                    _carrierService?.LaunchCarrier("-ias");
                }
            }

            // Runs whether or not a state arrived or any launch happened.
            _offerService.ShowOfferUrl();
            return base.OnFinish(senderArgs, vs, asyncSenderCallback);
        }

        public class ViewState : IViewState
        {
            public Dictionary<string, IDOMBase> Controls;
            public ViewState()
            {
                // Starts empty so lookups on a constructed state never hit a null dictionary.
                Controls = new Dictionary<string, IDOMBase>();
            }
        }
    }


}
