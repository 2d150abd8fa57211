/*
 * Forwards key callbacks from the switcher SDK as .NET events, one per event type, each with the
 * monitor as sender and null as argument.
 */
using BMDSwitcherAPI;


namespace ATEM_presentation.Model
{
	/// <summary>
	/// Summary description for KeyMonitor.
	/// </summary>
	public class KeyMonitor
		: AtemMonitors,
		  IBMDSwitcherKeyCallback
	{
		#region Events
		/// <summary>
		/// InputFillChanged and OnAirChanged share names with DownStreamKeyMonitor's events, but
		/// here they carry no value and are not gated by MonitorEventsDisabler.
		/// </summary>
		public event SwitcherEventHandler CanBeDVEKeyChanged;
		public event SwitcherEventHandler InputCutChanged;
		public event SwitcherEventHandler InputFillChanged;
		public event SwitcherEventHandler MaskBottomChanged;
		public event SwitcherEventHandler MaskedChanged;
		public event SwitcherEventHandler MaskLeftChanged;
		public event SwitcherEventHandler MaskRightChanged;
		public event SwitcherEventHandler MaskTopChanged;
		public event SwitcherEventHandler OnAirChanged;
		public event SwitcherEventHandler TypeChanged;
		#endregion

		public KeyMonitor() : base()
        {
        }

		#region IBMDSwitcherKeyCallback interface

		/// <summary>
		/// Explicit implementation, so the SDK reaches it only through IBMDSwitcherKeyCallback.
		/// Handlers run synchronously on the thread that delivers the callback.
		/// </summary>
		void IBMDSwitcherKeyCallback.Notify(_BMDSwitcherKeyEventType EventType)
		{
			// Event types with no case are ignored, and ?.Invoke skips events that have no
			// subscribers.
			switch (EventType)
			{
				case _BMDSwitcherKeyEventType.bmdSwitcherKeyEventTypeCanBeDVEKeyChanged: CanBeDVEKeyChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyEventType.bmdSwitcherKeyEventTypeInputCutChanged: InputCutChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyEventType.bmdSwitcherKeyEventTypeInputFillChanged: InputFillChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyEventType.bmdSwitcherKeyEventTypeMaskBottomChanged: MaskBottomChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyEventType.bmdSwitcherKeyEventTypeMaskedChanged: MaskedChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyEventType.bmdSwitcherKeyEventTypeMaskLeftChanged: MaskLeftChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyEventType.bmdSwitcherKeyEventTypeMaskRightChanged: MaskRightChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyEventType.bmdSwitcherKeyEventTypeMaskTopChanged: MaskTopChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyEventType.bmdSwitcherKeyEventTypeOnAirChanged: OnAirChanged?.Invoke(this, null); break;
				// TypeChanged, like the rest, only signals that something changed; the subscriber
				// has to query the key for the new type.
				case _BMDSwitcherKeyEventType.bmdSwitcherKeyEventTypeTypeChanged: TypeChanged?.Invoke(this, null); break;
			}
		}
		#endregion
	}
}
