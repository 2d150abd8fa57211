/*
 * Turns fly key parameter callbacks from the switcher SDK into one .NET event per kind of change,
 * so a view can subscribe to just the property it shows. Notify is the only entry point: it picks
 * an event by the callback's event type and raises it with this monitor as sender and null
 * arguments. No state is kept and no values are passed on.
 */
using BMDSwitcherAPI;

namespace ATEM_presentation.Model
{
    public class FlyKeyMonitor : AtemMonitors, IBMDSwitcherKeyFlyParametersCallback
    {
        /// <summary>
        /// All eleven events share SwitcherEventHandler and carry no payload; subscribers attach to
        /// them directly.
        /// </summary>
        public event SwitcherEventHandler CanFlyChanged;

        public event SwitcherEventHandler FlyChanged;

        public event SwitcherEventHandler IsAtKeyFramesChanged;

        public event SwitcherEventHandler IsKeyFrameStoredChanged;

        public event SwitcherEventHandler IsRunningChanged;

        public event SwitcherEventHandler PositionXChanged;

        public event SwitcherEventHandler PositionYChanged;

        public event SwitcherEventHandler RateChanged;

        public event SwitcherEventHandler RotationChanged;

        public event SwitcherEventHandler SizeXChanged;

        public event SwitcherEventHandler SizeYChanged;

        /// <summary>
        /// Reachable only through the IBMDSwitcherKeyFlyParametersCallback interface. The KeyFrame
        /// argument is dropped, so a handler can't tell which key frame a change belongs to.
        /// </summary>
        void IBMDSwitcherKeyFlyParametersCallback.Notify(_BMDSwitcherKeyFlyParametersEventType EventType, _BMDSwitcherFlyKeyFrame KeyFrame)
        {
            // Each listed event type raises exactly one matching event; any other type falls
            // through the switch and raises nothing.
            switch (EventType)
            {
                case _BMDSwitcherKeyFlyParametersEventType.bmdSwitcherKeyFlyParametersEventTypeCanFlyChanged:
                    // The null-conditional call skips the raise when no handler is attached, so a
                    // change with no subscriber is silently dropped.
                    CanFlyChanged?.Invoke(this, null);
                    break;

                case _BMDSwitcherKeyFlyParametersEventType.bmdSwitcherKeyFlyParametersEventTypeFlyChanged:
                    FlyChanged?.Invoke(this, null);
                    break;

                case _BMDSwitcherKeyFlyParametersEventType.bmdSwitcherKeyFlyParametersEventTypeIsAtKeyFramesChanged:
                    IsAtKeyFramesChanged?.Invoke(this, null);
                    break;

                case _BMDSwitcherKeyFlyParametersEventType.bmdSwitcherKeyFlyParametersEventTypeIsKeyFrameStoredChanged:
                    IsKeyFrameStoredChanged?.Invoke(this, null);
                    break;

                case _BMDSwitcherKeyFlyParametersEventType.bmdSwitcherKeyFlyParametersEventTypeIsRunningChanged:
                    IsRunningChanged?.Invoke(this, null);
                    break;

                case _BMDSwitcherKeyFlyParametersEventType.bmdSwitcherKeyFlyParametersEventTypePositionXChanged:
                    PositionXChanged?.Invoke(this, null);
                    break;

                case _BMDSwitcherKeyFlyParametersEventType.bmdSwitcherKeyFlyParametersEventTypePositionYChanged:
                    PositionYChanged?.Invoke(this, null);
                    break;

                case _BMDSwitcherKeyFlyParametersEventType.bmdSwitcherKeyFlyParametersEventTypeRateChanged:
                    RateChanged?.Invoke(this, null);
                    break;

                case _BMDSwitcherKeyFlyParametersEventType.bmdSwitcherKeyFlyParametersEventTypeRotationChanged:
                    RotationChanged?.Invoke(this, null);
                    break;

                case _BMDSwitcherKeyFlyParametersEventType.bmdSwitcherKeyFlyParametersEventTypeSizeXChanged:
                    SizeXChanged?.Invoke(this, null);
                    break;

                case _BMDSwitcherKeyFlyParametersEventType.bmdSwitcherKeyFlyParametersEventTypeSizeYChanged:
                    SizeYChanged?.Invoke(this, null);
                    break;

            }
        }
    }
}
