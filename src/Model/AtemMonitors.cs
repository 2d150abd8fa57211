/*
 * Base class for the switcher monitors, supplying their shared event delegate type.
 */
using BMDSwitcherAPI;

using System;

namespace ATEM_presentation.Model
{
    public class AtemMonitors
    {

		public AtemMonitors()
        {
		}


		public delegate void SwitcherEventHandler(Object sender, Object args);
	}
}
