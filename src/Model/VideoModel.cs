/*
 * Describes one video file for a bindable list. Setting Source to a file URI fills FullName and
 * ShortName, then opens the file in a muted WPF MediaPlayer. When that player reports MediaOpened,
 * GenerateThumbnail draws its current frame into a 160x90 bitmap, stores the duration in Length
 * and SLenght, and closes the player. Each change raises PropertyChanged under the property's name
 * so bound views refresh.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ATEM_presentation.Model
{
    public class VideoModel : ObservableObject
    {
        /// <summary>
        /// The player for the latest Source while it is still loading; it is null once that
        /// source's thumbnail is done.
        /// </summary>
        private MediaPlayer m_mediaPlayer;

        public bool IsSelected { get; set; }

        private Uri _Source;

        public Uri Source
        {
            get { return _Source; }
            set
            {
                // Non-file URIs, such as http ones, are ignored: no field changes and no
                // notification is raised.
                if (value.IsFile)
                {
                    FullName = Path.GetFileName(value.LocalPath);
                    _Source = value;
                    OnVideoModelChange();
                    OnPropertyChanged("Source");
                    
                }
            }
        }

        public bool IsEnabled { get; set; } = true;

        private RenderTargetBitmap _Thumbnail;
        public RenderTargetBitmap Thumbnail
        {
            get { return _Thumbnail; }
            set
            {
                _Thumbnail = value;
                OnPropertyChanged("Thumbnail");
            }
        }

        private Duration _Length = TimeSpan.Zero;
        public Duration Length
        {
            get { return _Length; }
            set
            {
                _Length = value;
                OnPropertyChanged("Length");
            }
        }
        private string _Slenght = "00:00:00";
        public string SLenght
        {
            get { return _Slenght; }
            private set
            {
                _Slenght = value;
                OnPropertyChanged("SLenght");
            }
        }
        public string ShortName { get; private set; } = "";
        private string _FullName;
        public string FullName
        {
            get { return _FullName; }
            set
            {
                _FullName = value;
                // For example, a 30-character name becomes its first 22 characters plus "...", 25
                // characters in all; names of 25 characters or fewer stay whole.
                ShortName = value.Length <= 25 ? value : value.Substring(0, 22) + "...";
                OnPropertyChanged("FullName");
                OnPropertyChanged("ShortName");
            }
        }
        
        /// <summary>
        /// url must be absolute, such as a full local path; a relative one makes the Uri
        /// constructor throw UriFormatException.
        /// </summary>
        public VideoModel(string url)
        {
            Source = new Uri(url);
        }

        public VideoModel()
        {
            Source = new Uri(@"D:\torrents\The.Mentalist.S06E02.HDTV.x264-LOL.mp4");
        }
        
        private void OnVideoModelChange()
        {   
            // A new player per source change. A load still open from an earlier source is closed
            // and unhooked, so it can't overwrite the thumbnail.
            if (m_mediaPlayer != null)
            {
                m_mediaPlayer.MediaOpened -= OnMediaOpened;
                m_mediaPlayer.Close();
            }
            m_mediaPlayer = new MediaPlayer();
            m_mediaPlayer.MediaOpened += OnMediaOpened;
            m_mediaPlayer.ScrubbingEnabled = true;
            m_mediaPlayer.IsMuted = true;
            m_mediaPlayer.Open(Source);
            // Seeks to 50 s. ScrubbingEnabled lets the frame update on that seek even though the
            // player is never started with Play.
            m_mediaPlayer.Position = TimeSpan.FromSeconds(50.0);
        }

        private void OnMediaOpened(object s, EventArgs a)
        {
            GenerateThumbnail(s as MediaPlayer);
        }
        
        private void GenerateThumbnail(MediaPlayer player)
        {


            DrawingVisual drawingVisual = new DrawingVisual();
            RenderTargetBitmap rtb = new RenderTargetBitmap(160, 90, 96, 96, PixelFormats.Pbgra32);


            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                drawingContext.DrawVideo(player, new Rect(0, 0, 160, 90));
            }


            // Render rasterizes the visual, copying the player's current frame into rtb so the
            // bitmap keeps it after the player is closed.
            rtb.Render(drawingVisual);
            Thumbnail = rtb;
            // ПРием инфы о длительности видеофайла
            Length = player.NaturalDuration;
            // Length is read before Close. Clearing m_mediaPlayer leaves the next source change no
            // old player to unhook.
            player.MediaOpened -= OnMediaOpened;
            player.Close();
            m_mediaPlayer = null;
            // Media without a known length shows "00:00:00". hh shows only the hours component, so
            // 1 h 2 m 5 s gives "01:02:05" while a 25-hour file shows "01" hours.
            SLenght = Length.HasTimeSpan ? Length.TimeSpan.ToString("hh\\:mm\\:ss") : "00:00:00";
        }


    }
}
