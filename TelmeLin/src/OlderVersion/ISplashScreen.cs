/*
 * Two-member contract for a splash screen: post text messages, then signal completion.
 */
using System.Windows;

namespace TelmeLin
{
   public interface ISplashScreen
    {
        void LoadComplete();
        void AddMessage(string message);
    }
}
