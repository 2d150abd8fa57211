using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Screen = System.Windows.Forms.Screen;

namespace ATEM_presentation
{
    /// <summary>
    /// A display attached to this computer, as the video title player picks its screen by it.
    /// </summary>
    public class Monitor
    {
        /// <summary>
        /// Read anew on each call, so a screen plugged in since the last call is listed.
        /// </summary>
        public static IEnumerable<Monitor> AllMonitors => Screen.AllScreens.Select(s => new Monitor(s));

        public bool IsPrimary { get; }

        /// <summary>
        /// The screen's area without the task bar, in pixels of the virtual desktop.
        /// </summary>
        public Rect WorkingArea { get; }

        private Monitor(Screen screen)
        {
            IsPrimary = screen.Primary;
            WorkingArea = new Rect(screen.WorkingArea.X, screen.WorkingArea.Y, screen.WorkingArea.Width, screen.WorkingArea.Height);
        }
    }
}
