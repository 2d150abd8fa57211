namespace ATEM_presentation.Model
{
    public class TimeModel
    {
        private int _mFrames;
        public int m_frames
        {
            get { return _mFrames; }
            // Anything outside 1 to 249 is stored as 1. For example, 0, -5 and 250 all read back
            // as 1, and IsNull then reports true.
            set { _mFrames = value > 0 && value < 250 ? value : 1; }
        }

        public TimeModel() { }
        public TimeModel(int frames)
        {
            this.m_frames = frames;
        }

        /// <summary>
        /// This object is not a full time, it is used by BMD instead of null; 1 frame time is used
        /// </summary>
        public bool IsNull()
        {
            return m_frames == 1;
        }
    }
}
