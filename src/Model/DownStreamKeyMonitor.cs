/*
 * Relays downstream key callbacks from the switcher SDK as .NET events. Most events carry null,
 * but four (input fill, inverse, on-air, pre-multiplied) first ask MonitorEventsDisabler whether
 * to pass. If they pass and a key was given to the constructor, the current value is read from the
 * key and sent as the event argument. A suppressed notification neither reads the key nor reaches
 * subscribers.
 */
using BMDSwitcherAPI;

using System;

namespace ATEM_presentation.Model
{
	/// <summary>
	/// Summary description for DownStreamKeyMonitor.
	/// </summary>
	public class DownStreamKeyMonitor
		: AtemMonitors,
		  IBMDSwitcherDownstreamKeyCallback
	{
		/// <summary>
		/// Key queried for current values. It stays null when the parameterless constructor is
		/// used, and then the four value-carrying events fire with null.
		/// </summary>
		private IBMDSwitcherDownstreamKey _dsk = null;

		#region Events
		public event SwitcherEventHandler ClipChanged;
		public event SwitcherEventHandler FramesRemainingChanged;
		public event SwitcherEventHandler GainChanged;
		public event SwitcherEventHandler InputCutChanged;
		public event SwitcherEventHandler InputFillChanged;
		public event SwitcherEventHandler InverseChanged;
		public event SwitcherEventHandler IsAutoTransitioningChanged;
		public event SwitcherEventHandler IsTransitioningChanged;
		public event SwitcherEventHandler MaskBottomChanged;
		public event SwitcherEventHandler MaskedChanged;
		public event SwitcherEventHandler MaskLeftChanged;
		public event SwitcherEventHandler MaskRightChanged;
		public event SwitcherEventHandler MaskTopChanged;
		public event SwitcherEventHandler OnAirChanged;
		public event SwitcherEventHandler PreMultipliedChanged;
		public event SwitcherEventHandler RateChanged;
		public event SwitcherEventHandler TieChanged;
        #endregion

        public DownStreamKeyMonitor() : base()
        {
        }

        /// <summary>
        /// Use this constructor when subscribers need the new input fill, inverse, on-air or
        /// pre-multiplied value in the event argument.
        /// </summary>
        public DownStreamKeyMonitor(IBMDSwitcherDownstreamKey dsk) : base()
		{
			_dsk = dsk;
		}

		#region IBMDSwitcherDownstreamKeyCallback interface

		void IBMDSwitcherDownstreamKeyCallback.Notify(_BMDSwitcherDownstreamKeyEventType EventType)
		{
			// Both temporaries need an initial value because each _dsk?.Get call may be skipped,
			// leaving its out argument unassigned. iTemp is shared by the three boolean cases.
			int iTemp = 0;
			long lTemp = 0;

			switch (EventType)
			{
				case _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeClipChanged: ClipChanged?.Invoke(this, null); break;
				case _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeFramesRemainingChanged: FramesRemainingChanged?.Invoke(this, null); break;
				case _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeGainChanged: GainChanged?.Invoke(this, null); break;
				case _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeInputCutChanged: InputCutChanged?.Invoke(this, null); break;
                case _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeInputFillChanged:
                    // The key name must match the one passed to
                    // MonitorEventsDisabler.DisableEvent. If a skip is pending, this notification
                    // is consumed and no event is raised.
                    if (MonitorEventsDisabler.CanEventPass("DskInputFillChanged"))
                    {
                        _dsk?.GetInputFill(out lTemp);
                        // The (object) cast gives the conditional expression a common type with
                        // null, and boxes the long read from the key.
                        InputFillChanged?.Invoke(this, _dsk != null ? (object)lTemp : null);
                    }
                        
                    break;
                case _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeInverseChanged:
                    if (MonitorEventsDisabler.CanEventPass("DskInverseChanged"))
                    {
                        _dsk?.GetInverse(out iTemp);
                        // The SDK reports the flag as an int; Convert.ToBoolean maps 0 to false
                        // and any other value to true, so 1 becomes true.
                        InverseChanged?.Invoke(this, _dsk != null ? (object)Convert.ToBoolean(iTemp) : null);
                    }
                    break;
                case _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeIsAutoTransitioningChanged: IsAutoTransitioningChanged?.Invoke(this, null); break;
				case _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeIsTransitioningChanged: IsTransitioningChanged?.Invoke(this, null); break;
				case _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeMaskBottomChanged: MaskBottomChanged?.Invoke(this, null); break;
				case _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeMaskedChanged: MaskedChanged?.Invoke(this, null); break;
				case _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeMaskLeftChanged: MaskLeftChanged?.Invoke(this, null); break;
				case _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeMaskRightChanged: MaskRightChanged?.Invoke(this, null); break;
				case _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeMaskTopChanged: MaskTopChanged?.Invoke(this, null); break;
                case _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeOnAirChanged:
                    // Same pattern as the inverse case but under its own disabler key, so
                    // suppressing on-air changes leaves the other events unaffected.
                    if (MonitorEventsDisabler.CanEventPass("DskOnAirChanged"))
                    {
                        _dsk?.GetOnAir(out iTemp);
                        OnAirChanged?.Invoke(this, _dsk != null ? (object)Convert.ToBoolean(iTemp) : null);
                    }
                                    
                    break;
                case _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypePreMultipliedChanged:
                    if (MonitorEventsDisabler.CanEventPass("DskPreMultipliedChanged"))
                    {
                        _dsk?.GetPreMultiplied(out iTemp);
                        PreMultipliedChanged?.Invoke(this, _dsk != null ? (object)Convert.ToBoolean(iTemp) : null);
                    }
                                        
                    break;
                // Rate and tie changes, like every case that reads no value, are raised with a
                // null argument and cannot be suppressed.
                case _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeRateChanged: RateChanged?.Invoke(this, null); break;
				case _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeTieChanged: TieChanged?.Invoke(this, null); break;
			}
		}

		#endregion
	}
}
