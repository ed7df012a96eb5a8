using System.Collections.Generic;
using GenericSetup.EventHandlers;

namespace GenericSetup
{
    public interface IProgram
    {
        void Run(string[] args, Dictionary<string, IBaseEventHandler> eventHandlers);
    }
}
