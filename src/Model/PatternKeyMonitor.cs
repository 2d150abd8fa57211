/*
 * Relays pattern key parameter callbacks from the switcher SDK as seven payload-free events.
 * Notify matches them one to one by event type and raises each with this monitor as sender and
 * null arguments. Unlike the other monitors here it is internal, so only this assembly can create
 * it or subscribe to it.
 */
using BMDSwitcherAPI;

namespace ATEM_presentation.Model
{
    /// <summary>
    /// PatternKey 的属性实时变化监控，
    /// 包括HorizontalOffest、Revers、Pattern、SIZE、SOFT、SYM、VerticalOffset
    /// </summary>
    internal class PatternKeyMonitor : AtemMonitors, IBMDSwitcherKeyPatternParametersCallback
    {
        /// <summary>
        /// Spelled HorizontalOffest, yet raised for the SDK's HorizontalOffsetChanged type, so
        /// subscribers must use this spelling.
        /// </summary>
        public event SwitcherEventHandler HorizontalOffestChanged;

        public event SwitcherEventHandler InverseChanged;

        public event SwitcherEventHandler PatternChanged;

        public event SwitcherEventHandler SizeChanged;

        public event SwitcherEventHandler SoftnessChanged;

        public event SwitcherEventHandler SymmetryChanged;

        public event SwitcherEventHandler VerticalOffsetChanged;

        /// <summary>
        /// Reachable only through the IBMDSwitcherKeyPatternParametersCallback interface. An
        /// unlisted event type, or one with no subscriber, raises nothing.
        /// </summary>
        void IBMDSwitcherKeyPatternParametersCallback.Notify(_BMDSwitcherKeyPatternParametersEventType EventType)
        {
            switch (EventType)
            {
                case _BMDSwitcherKeyPatternParametersEventType.bmdSwitcherKeyPatternParametersEventTypeHorizontalOffsetChanged:
                    HorizontalOffestChanged?.Invoke(this, null);
                    break;

                case _BMDSwitcherKeyPatternParametersEventType.bmdSwitcherKeyPatternParametersEventTypeInverseChanged:
                    InverseChanged?.Invoke(this, null);
                    break;

                case _BMDSwitcherKeyPatternParametersEventType.bmdSwitcherKeyPatternParametersEventTypePatternChanged:
                    PatternChanged?.Invoke(this, null);
                    break;

                case _BMDSwitcherKeyPatternParametersEventType.bmdSwitcherKeyPatternParametersEventTypeSizeChanged:
                    SizeChanged?.Invoke(this, null);
                    break;

                case _BMDSwitcherKeyPatternParametersEventType.bmdSwitcherKeyPatternParametersEventTypeSoftnessChanged:
                    SoftnessChanged?.Invoke(this, null);
                    break;

                case _BMDSwitcherKeyPatternParametersEventType.bmdSwitcherKeyPatternParametersEventTypeSymmetryChanged:
                    SymmetryChanged?.Invoke(this, null);
                    break;

                case _BMDSwitcherKeyPatternParametersEventType.bmdSwitcherKeyPatternParametersEventTypeVerticalOffsetChanged:
                    VerticalOffsetChanged?.Invoke(this, null);
                    break;
            }
        }
    }
}
