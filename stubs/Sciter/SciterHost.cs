// Stand-in for the Sciter host (the Sciter HTML engine is not rebuilt): owns the window, runs code on its
// UI thread and receives the calls of the page's script.
using System;

namespace H2OSciter
{
    public class SciterHost
    {
        public SciterWindow Window { get; private set; }

        /// <summary>Whether the window's close box may close it; when false the close box does nothing.</summary>
        public bool CloseButtonEnabled { get; set; } = true;

        public void SetupWindow(SciterWindow window)
        {
            Window = window;
            window.Host = this;
        }

        /// <summary>Runs the action on the window's UI thread (at once when there is no window).</summary>
        public void InvokePost(Action action)
        {
            if (Window != null && Window.IsHandleCreated)
            {
                Window.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        public void CloseWindow()
        {
            Window?.CloseWindow();
        }

        /// <summary>A call of the page's script to a host function.</summary>
        protected internal virtual void OnScriptCall(string function, SciterValue[] args)
        {
        }
    }
}
