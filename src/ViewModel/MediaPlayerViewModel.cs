/*
 * Wraps a media-player window that can open a video, play it once or in a loop, and notify a
 * one-shot callback when it ends. Open creates the window once, on the first non-primary monitor,
 * and hooks MediaEnded to OnVideoEnded. Play, Loop and Stop touch the window directly, so Open
 * must come first. Close stops playback and drops the window, so a later Open builds a fresh one.
 */
using ATEM_presentation.VIew;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ATEM_presentation.ViewModel
{
    public class MediaPlayerViewModel : ObservableObject
    {
        public delegate void VideoEndedEventHandler(object sender, EventArgs args);
        MediaPlayer m_window;
        Uri m_filePath;

        bool m_loop;
        /// <summary>
        /// With looping on, playback restarts from zero. The subscribers are then invoked and
        /// cleared, so a handler added by Play(ev) fires for only one ending.
        /// </summary>
        protected virtual void OnVideoEnded()
        {
            if (m_loop)
            {
                m_window.mePlayer.Position = TimeSpan.Zero;
                m_window.mePlayer.Play();
            }

            if (VideoEnded != null)
            {
                VideoEnded.Invoke(this, EventArgs.Empty);
            }

            VideoEnded = null;
        }

        private event VideoEndedEventHandler VideoEnded;
        public MediaPlayerViewModel()
        {
        }
        public MediaPlayerViewModel Open()
        {
            if (m_window == null)
                OpenWindow();

            return this;
        }

        public MediaPlayerViewModel Open(Uri filePath)
        {
            m_filePath = filePath;
            return Open();
        }

        /// <summary>
        /// Only stores the path; nothing plays until Play or Loop.
        /// </summary>
        public MediaPlayerViewModel Video(Uri filePath)
        {
            m_filePath = filePath;
            return this;
        }
        public void Play()
        {
            PlayVideo();
        }
        public void Play(VideoEndedEventHandler ev)
        {
            VideoEnded += ev;
            PlayVideo();
        }
        private void PlayVideo()
        {
            m_window.mePlayer.Source = m_filePath;
            m_window.mePlayer.Play();
        }

        public void Loop()
        {
            m_loop = true;
            m_window.mePlayer.Source = m_filePath;
            m_window.mePlayer.Play();
        }

        public void Close()
        {
            if (m_window == null)
                return;

            Stop();
            m_window.Close();
            // Cleared so that Open creates a new window instead of reusing a closed one.
            m_window = null;
        }
        public void Stop()
        {
            m_window.mePlayer.Stop();
        }
        void OpenWindow()
        {
            m_window = new MediaPlayer();
            m_window.Owner = Application.Current.MainWindow;
            // With only one monitor attached, the video plays on the primary one.
            Monitor monitor = Monitor.AllMonitors.Where(m => !m.IsPrimary).FirstOrDefault() ?? Monitor.AllMonitors.First();
            m_window.Show(monitor.WorkingArea);
            m_window.mePlayer.MediaEnded += (s, a) => OnVideoEnded();
        }
    }
}
