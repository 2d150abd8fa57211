/*
 * Raises SwitcherDisconnected when the switcher SDK reports a disconnect; every other switcher
 * event type, and the video mode argument, is ignored.
 */
using BMDSwitcherAPI;


namespace ATEM_presentation.Model
{
	/// <summary>
	/// Summary description for SwitcherMonitor.
	/// </summary>
	public class SwitcherMonitor
		: AtemMonitors,
		  IBMDSwitcherCallback
	{
		#region Events
		public event SwitcherEventHandler SwitcherDisconnected;
		#endregion

        public SwitcherMonitor() : base()
        {
        }

		#region IBMDSwitcherCallback interface

		void IBMDSwitcherCallback.Notify(_BMDSwitcherEventType eventType, _BMDSwitcherVideoMode coreVideoMode)
		{
			switch (eventType)
			{
				// The event carries null, so subscribers learn only that the link dropped.
				case _BMDSwitcherEventType.bmdSwitcherEventTypeDisconnected: SwitcherDisconnected?.Invoke(this, null);break;
			}
		}
		#endregion
	}
}
