/*
 * Starts the generic setup program and registers the finish view's handler under the name
 * VDFinishEventHandler so the framework can route that view's events to it.
 */
using System;
using System.Collections.Generic;
using GenericSetup;
using GenericSetup.EventHandlers;
using VD001.EventHandlers;

namespace VD001
{
    class Program
    {
        private static IProgram _program = new GenericSetup.Program();

        [STAThread]
        static void Main(string[] args)
        {
            var eventHandlers = new Dictionary<string, IBaseEventHandler>
            {
                { "VDFinishEventHandler", new VDFinishEventHandler() }
            };

            _program.Run(args, eventHandlers);
        }
    }
}
