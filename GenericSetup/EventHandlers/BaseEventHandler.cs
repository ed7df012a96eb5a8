using DevLib.Services;
using GenericSetup.DOM;
using H2OSciter;

namespace GenericSetup.EventHandlers
{
    /// <summary>
    /// Base of a page's event handler: the setup's services (handed in by the Program) and the default
    /// answers to the page's actions. Finishing, exiting and closing end the setup by closing its window.
    /// </summary>
    public abstract class BaseEventHandler : IBaseEventHandler
    {
        public CustomSciterHost CustomSciterHost { get; internal set; }

        public CarrierService CarrierService { get; internal set; }

        public IOfferService OfferService { get; internal set; }

        public virtual bool DisableCloseButton { get; set; }

        /// <summary>Answers one action of the page; the base class answers none.</summary>
        public virtual bool Run(SenderArgs senderArgs, string viewState, SciterValue asyncSenderCallback)
        {
            return false;
        }

        public virtual bool OnLoad(SenderArgs senderArgs, IViewState viewState, SciterValue asyncSenderCallback)
        {
            return true;
        }

        public virtual bool OnExit(SenderArgs senderArgs, IViewState viewState, SciterValue asyncSenderCallback)
        {
            return CloseWindow();
        }

        protected bool OnFinish(SenderArgs senderArgs, IViewState viewState, SciterValue asyncSenderCallback)
        {
            return CloseWindow();
        }

        protected bool OnCloseRequest(SenderArgs senderArgs, IViewState viewState, SciterValue asyncSenderCallback)
        {
            return true;
        }

        protected bool OnCloseCanceled(SenderArgs senderArgs, IViewState viewState, SciterValue asyncSenderCallback)
        {
            return true;
        }

        protected bool OnClose(SenderArgs senderArgs, IViewState viewState, SciterValue asyncSenderCallback)
        {
            return CloseWindow();
        }

        private bool CloseWindow()
        {
            CustomSciterHost.InvokePost(CustomSciterHost.CloseWindow);
            return true;
        }
    }
}
