/*
 * Relays luma key parameter callbacks from the switcher SDK as four payload-free events, each
 * raised with this monitor as sender and null arguments.
 */
using BMDSwitcherAPI;

namespace ATEM_presentation.Model
{
    public class LumaKeyMonitor : AtemMonitors, IBMDSwitcherKeyLumaParametersCallback
    {
        public event SwitcherEventHandler ClipChanged;

        public event SwitcherEventHandler GainChanged;

        public event SwitcherEventHandler InverseChanged;

        public event SwitcherEventHandler PreMultipliedChanged;

        /// <summary>
        /// Called through the IBMDSwitcherKeyLumaParametersCallback interface. Event types outside
        /// the four cases raise nothing, and an event with no subscriber is skipped.
        /// </summary>
        void IBMDSwitcherKeyLumaParametersCallback.Notify(_BMDSwitcherKeyLumaParametersEventType EventType)
        {
            switch (EventType)
            {
                case _BMDSwitcherKeyLumaParametersEventType.bmdSwitcherKeyLumaParametersEventTypeClipChanged:
                    ClipChanged?.Invoke(this, null); //Clip changed
                    break;

                case _BMDSwitcherKeyLumaParametersEventType.bmdSwitcherKeyLumaParametersEventTypeGainChanged:
                    GainChanged?.Invoke(this, null);  //Gain changed
                    break;

                case _BMDSwitcherKeyLumaParametersEventType.bmdSwitcherKeyLumaParametersEventTypeInverseChanged:
                    InverseChanged?.Invoke(this, null);  //Inverse changed
                    break;

                case _BMDSwitcherKeyLumaParametersEventType.bmdSwitcherKeyLumaParametersEventTypePreMultipliedChanged:
                    PreMultipliedChanged?.Invoke(this, null);  //PreMultipliedChanged
                    break;
            }
        }
    }
}
