// Stand-in for Sciter's script value (the Sciter HTML engine is not rebuilt): a string, or a function of
// the page's script that the host calls back.
using System;

namespace H2OSciter
{
    public class SciterValue
    {
        private readonly string _text;
        private readonly Action<SciterValue[]> _function;

        public SciterValue(string text)
        {
            _text = text;
        }

        public SciterValue(Action<SciterValue[]> function)
        {
            _function = function;
        }

        /// <summary>Calls the value as a script function.</summary>
        public void Call(params SciterValue[] args)
        {
            _function(args);
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
