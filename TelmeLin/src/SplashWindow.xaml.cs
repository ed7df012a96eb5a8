/*
 * Declares what a splash screen must offer: accepting status messages and being told that loading
 * is complete.
 */
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace TelmeLin {
    public interface ISplashScreen {
        void AddMessage(string message);
        void LoadComplete();
    }
}
