/*
 * Relays chroma key parameter callbacks from the switcher SDK as .NET events, one event per
 * parameter type. It holds no key reference, so handlers get only the sender and null, and must
 * read the new value themselves.
 */
using BMDSwitcherAPI;


namespace ATEM_presentation.Model
{
	/// <summary>
	/// Summary description for ChromaKeyMonitor.
	/// </summary>
	public class ChromaKeyMonitor
		: AtemMonitors,
		  IBMDSwitcherKeyChromaParametersCallback
	{
		#region Events
		public event SwitcherEventHandler GainChanged;
		public event SwitcherEventHandler HueChanged;
		public event SwitcherEventHandler LiftChanged;
		public event SwitcherEventHandler NarrowChanged;
		public event SwitcherEventHandler YSuppressChanged;
        #endregion

        public ChromaKeyMonitor() : base()
        {
        }

        #region IBMDSwitcherKeyChromaParametersCallback interface

        /// <summary>
        /// This is an explicit interface implementation, so it can be reached only through the
        /// callback interface that the SDK calls. An event type without a case below is dropped,
        /// and ?.Invoke does nothing when an event has no subscribers.
        /// </summary>
        void IBMDSwitcherKeyChromaParametersCallback.Notify(_BMDSwitcherKeyChromaParametersEventType EventType)
		{
			switch (EventType)
			{
				case _BMDSwitcherKeyChromaParametersEventType.bmdSwitcherKeyChromaParametersEventTypeGainChanged: GainChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyChromaParametersEventType.bmdSwitcherKeyChromaParametersEventTypeHueChanged: HueChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyChromaParametersEventType.bmdSwitcherKeyChromaParametersEventTypeLiftChanged: LiftChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyChromaParametersEventType.bmdSwitcherKeyChromaParametersEventTypeNarrowChanged: NarrowChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyChromaParametersEventType.bmdSwitcherKeyChromaParametersEventTypeYSuppressChanged: YSuppressChanged?.Invoke(this, null); break;
			}
		}
		#endregion
	}
}
