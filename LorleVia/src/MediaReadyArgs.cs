/*
 * Event arguments that carry one time position along with the event.
 */
using System;

namespace LorleVia
{
    public class MediaReadyArgs : EventArgs
    {
        public TimeSpan Position { get; set; }
    }
}
