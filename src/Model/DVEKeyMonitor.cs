/*
 * Turns DVE key parameter callbacks from the switcher SDK into one .NET event per changed
 * parameter. The monitor keeps no reference to the key it watches, so every event is raised with
 * the monitor as sender and null as argument. A subscriber that needs the new border, light, mask
 * or shadow value has to read it from the key object itself. No event here passes through
 * MonitorEventsDisabler, so none of them can be suppressed.
 */
using BMDSwitcherAPI;


namespace ATEM_presentation.Model
{
	/// <summary>
	/// Summary description for DVEKeyMonitor.
	/// </summary>
	public class DVEKeyMonitor
		: AtemMonitors,
		  IBMDSwitcherKeyDVEParametersCallback
	{
		#region Events
		/// <summary>
		/// Border events cover bevel, hue, luma, saturation, opacity, the enable flag, and the
		/// inner and outer width and softness. Each one maps to exactly one SDK event type in
		/// Notify.
		/// </summary>
		public event SwitcherEventHandler BorderBevelChanged;
		public event SwitcherEventHandler BorderBevelPositionChanged;
		public event SwitcherEventHandler BorderBevelSoftnessChanged;
		public event SwitcherEventHandler BorderEnabledChanged;
		public event SwitcherEventHandler BorderHueChanged;
		public event SwitcherEventHandler BorderLumaChanged;
		public event SwitcherEventHandler BorderOpacityChanged;
		public event SwitcherEventHandler BorderSaturationChanged;
		public event SwitcherEventHandler BorderSoftnessInChanged;
		public event SwitcherEventHandler BorderSoftnessOutChanged;
		public event SwitcherEventHandler BorderWidthInChanged;
		public event SwitcherEventHandler BorderWidthOutChanged;
		public event SwitcherEventHandler LightSourceAltitudeChanged;
		public event SwitcherEventHandler LightSourceDirectionChanged;
		/// <summary>
		/// Mask events are split per edge, plus MaskedChanged, each matching a separate SDK event
		/// type.
		/// </summary>
		public event SwitcherEventHandler MaskBottomChanged;
		public event SwitcherEventHandler MaskedChanged;
		public event SwitcherEventHandler MaskLeftChanged;
		public event SwitcherEventHandler MaskRightChanged;
		public event SwitcherEventHandler MaskTopChanged;
		public event SwitcherEventHandler ShadowChanged;
		#endregion

		/// <summary>
		/// Nothing to initialise: events start with no subscribers and the class has no other
		/// state.
		/// </summary>
		public DVEKeyMonitor() : base()
        {
		}


		#region IBMDSwitcherKeyDVEParametersCallback interface

		/// <summary>
		/// Reachable only through the callback interface, since the implementation is explicit.
		/// Attached handlers run synchronously on the calling thread, in the order they were added.
		/// </summary>
		void IBMDSwitcherKeyDVEParametersCallback.Notify(_BMDSwitcherKeyDVEParametersEventType EventType)
		{
			// Each case raises its event with ?.Invoke, which reads the delegate once. A handler
			// removed between the null check and the call therefore cannot cause a null reference.
			// An event type without a case is ignored.
			switch (EventType)
			{
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeBorderBevelChanged:BorderBevelChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeBorderBevelPositionChanged: BorderBevelPositionChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeBorderBevelSoftnessChanged: BorderBevelSoftnessChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeBorderEnabledChanged:   BorderEnabledChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeBorderHueChanged:  BorderHueChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeBorderLumaChanged: BorderLumaChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeBorderOpacityChanged:  BorderOpacityChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeBorderSaturationChanged: BorderSaturationChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeBorderSoftnessInChanged:  BorderSoftnessInChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeBorderSoftnessOutChanged: BorderSoftnessOutChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeBorderWidthInChanged:  BorderWidthInChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeBorderWidthOutChanged:   BorderWidthOutChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeLightSourceAltitudeChanged:  LightSourceAltitudeChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeLightSourceDirectionChanged: LightSourceDirectionChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeMaskBottomChanged:  MaskBottomChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeMaskedChanged: MaskedChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeMaskLeftChanged:  MaskLeftChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeMaskRightChanged:  MaskRightChanged?.Invoke(this, null); break;
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeMaskTopChanged:  MaskTopChanged?.Invoke(this, null); break;
				// ShadowChanged is the last mapped type. Adding a new notification means adding
				// both an event above and a case here, otherwise the callback is silently dropped.
				case _BMDSwitcherKeyDVEParametersEventType.bmdSwitcherKeyDVEParametersEventTypeShadowChanged: ShadowChanged?.Invoke(this, null); break;
			}
		}
		#endregion
	}
}
