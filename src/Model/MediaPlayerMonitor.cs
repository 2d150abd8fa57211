/*
 * Relays media player callbacks from the switcher SDK as events. Only SourceChanged carries data:
 * the player's current source index, read from the wrapped player at callback time.
 */
using BMDSwitcherAPI;

namespace ATEM_presentation.Model
{
    public class MediaPlayerMonitor : AtemMonitors, IBMDSwitcherMediaPlayerCallback
    {
        /// <summary>
        /// Stays null with the parameterless constructor, in which case SourceChanged passes null
        /// instead of an index.
        /// </summary>
        private IBMDSwitcherMediaPlayer mp;

        public event SwitcherEventHandler AtBeginningChanged;
        public event SwitcherEventHandler ClipFrameChanged;
        public event SwitcherEventHandler LoopChanged;
        public event SwitcherEventHandler PlayingChanged;
        public event SwitcherEventHandler SourceChanged;

        public MediaPlayerMonitor() { }

        public MediaPlayerMonitor(IBMDSwitcherMediaPlayer mp)
        {
            this.mp = mp;
        }

        void IBMDSwitcherMediaPlayerCallback.AtBeginningChanged()
        {
            AtBeginningChanged?.Invoke(this, null);
        }

        void IBMDSwitcherMediaPlayerCallback.ClipFrameChanged()
        {
            ClipFrameChanged?.Invoke(this, null);
        }

        void IBMDSwitcherMediaPlayerCallback.LoopChanged()
        {
            LoopChanged?.Invoke(this, null);
        }

        void IBMDSwitcherMediaPlayerCallback.PlayingChanged()
        {
            PlayingChanged?.Invoke(this, null);
        }

        /// <summary>
        /// Returns early when MonitorEventsDisabler.CanEventPass rejects the MpSourceChanged key,
        /// so no handler sees that callback.
        /// </summary>
        void IBMDSwitcherMediaPlayerCallback.SourceChanged()
        {
            //Происходит дваждый
            if (!MonitorEventsDisabler.CanEventPass("MpSourceChanged"))
                return;

            _BMDSwitcherMediaPlayerSourceType sourceType;
            uint sourceIndex = 0;
            mp?.GetSource(out sourceType, out sourceIndex);
            // The source type is read but not forwarded, and sourceIndex goes out boxed as a uint.
            // It starts at 0 only to satisfy definite assignment when mp is null and GetSource is
            // skipped.
            SourceChanged?.Invoke(this, mp != null ? sourceIndex : (object)null);
        }
    }
}
