using System;
using H2OSciter;

namespace GenericSetup
{
    /// <summary>
    /// The host of the setup window: the page's RaiseEvent(handler, action, view state, callback) calls go to
    /// the Program's dispatch.
    /// </summary>
    public class CustomSciterHost : SciterHost
    {
        private readonly Func<string, string, string, SciterValue, bool> _dispatch;

        internal CustomSciterHost(Func<string, string, string, SciterValue, bool> dispatch)
        {
            _dispatch = dispatch;
        }

        protected override void OnScriptCall(string function, SciterValue[] args)
        {
            if (function == "RaiseEvent")
            {
                _dispatch(args[0].ToString(), args[1].ToString(), args[2].ToString(), args[3]);
            }
        }
    }
}
