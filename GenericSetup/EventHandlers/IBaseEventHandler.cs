using H2OSciter;

namespace GenericSetup.EventHandlers
{
    public interface IBaseEventHandler
    {
        bool DisableCloseButton { get; }

        bool Run(SenderArgs senderArgs, string viewState, SciterValue asyncSenderCallback);
    }
}
