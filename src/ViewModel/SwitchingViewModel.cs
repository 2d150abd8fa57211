using System;
using System.Collections.Generic;
using System.Linq;
using BMDSwitcherAPI;
using DrWPF.Windows.Data;
using System.Collections.ObjectModel;
using ATEM_presentation.Model;
using ATEM_presentation.VIew;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;
using System.Windows.Input;
using System.Threading.Tasks;
using ATEM_presentation.Controls;


namespace ATEM_presentation.ViewModel
{
    /// <summary>
    /// Switching view model.
    /// 
    /// Viewmodel Data source for the SwitchingView.
    /// </summary>
    public class SwitchingViewModel : ObservableObject
    {
        #region Enum
        /// <summary>
        /// Mode. Enum for switching mode.
        /// </summary>
        public enum Modes
        {
            Present,
            VideoFS,
            PresentFS
        };
        #endregion

        #region Fields (protected)
        /// <summary>
        /// The atem.
        /// </summary>
        protected PresentModel atem;
        protected SwitchingView view;
        protected MediaPlayerViewModel videoPlayer;
        #endregion

        #region Fields (private)
        /// <summary>
        /// Whether the video title is played in a loop.
        /// </summary>
        private bool isLooping;
        /// <summary>
        /// Key of the progress value updated while switching.
        /// </summary>
        private string progressKey = "pMode";
        #endregion

        #region Propeties (public)
        /// <summary>
        /// Gets the press button click.
        /// </summary>
        /// <value>The press button click.</value>
        public ICommand PressButtonClick { get; private set; }
        /// <summary>
        /// Gets the press FS button click.
        /// </summary>
        /// <value>The press FS button click.</value>
        public ICommand PressFSButtonClick { get; private set; }
        /// <summary>
        /// Gets the video FS button click.
        /// </summary>
        /// <value>The video FS button click.</value>
        public ICommand VideoFSButtonClick { get; private set; }
        /// <summary>
        /// Gets the change button click.
        /// </summary>
        /// <value>The change button click.</value>
        public ICommand ChangeButtonClick { get; private set; }
        /// <summary>
        /// Gets the title button click.
        /// </summary>
        /// <value>The title button click.</value>
        public ICommand TitleButtonClick { get; private set; }
        /// <summary>
        /// Backing field of the VideoTitles.
        /// </summary>
        public ObservableCollection<VideoModelControl> _VideoTitles;
        /// <summary>
        /// Gets or sets the remove.
        /// </summary>
        /// <value>The remove video command.</value>
        public ICommand RemoveVideoCommand { get; set; }
        /// <summary>
        /// Gets or sets the remove all.
        /// </summary>
        /// <value>The remove all video command.</value>
        public ICommand RemoveAllVideoCommand { get; set; }
        /// <summary>
        /// Gets or sets the add title video command.
        /// </summary>
        /// <value>The add title video command.</value>
        public ICommand AddVideoTitle { get; set; }
        /// <summary>
        /// Gets the play title video command.
        /// </summary>
        /// <value>The play title video command.</value>
        public ICommand PlayVideoTitleCommand { get; private set; }
        /// <summary>
        /// Gets the loop video title command.
        /// </summary>
        /// <value>The loop video title command.</value>
        public ICommand LoopVideoTitleCommand { get; private set; }
        /// <summary>
        /// Gets the stop title video command.
        /// </summary>
        /// <value>The stop title video command.</value>
        public ICommand StopVideoTitleCommand { get; private set; }
        /// <summary>
        /// Command for call the video sources drop function.
        /// </summary>
        public ActionCommand<System.Windows.DragEventArgs> m_VideoSourcesDropCommand { get; set; }
        /// <summary>
        /// Command for call the video sources select function.
        /// </summary>
        public ActionCommand<SelectionChangedEventArgs> m_VideoSourcesSelected { get; set; }

        /// <summary>
        /// Gets the title sources.
        /// </summary>
        /// <value>The title sources.</value>
        public ObservableCollection<Still> TitleSources { get; private set; }
        /// <summary>
        /// Gets the sources.
        /// </summary>
        /// <value>The sources.</value>
        public ObservableCollection<Input> Sources { get; private set; }
        /// <summary>
        /// Gets the ratios.
        /// </summary>
        /// <value>The ratios.</value>
        public ObservableCollection<Ratio> Ratios { get; private set; }
        /// <summary>
        /// Gets or sets the video titles.
        /// </summary>
        /// <value>The video titles.</value>
        public ObservableCollection<VideoModelControl> VideoTitles
        {
            get { return _VideoTitles; }
            set
            {
                _VideoTitles = value;
                OnPropertyChanged("VideoTitles");
            }
        }
        /// <summary>
        /// Gets or sets the progress values.
        /// </summary>
        /// <value>The progress values.</value>
        public ObservableDictionary<string, float> ProgressValues { get; set; }
        /// <summary>
        /// Gets or sets the selected title.
        /// </summary>
        /// <value>The selected title.</value>
        private uint _SelectedTitle;
        public uint SelectedTitle
        {
            get { return _SelectedTitle; }
            set
            {
                // The equality check stops echo loops: a switcher monitor event sets this same
                // value, and without the check it would queue a redundant job back to the
                // switcher.
                if (value == _SelectedTitle)
                    return;

                this._SelectedTitle = value;
                ((App)System.Windows.Application.Current).AtemWorker.PrepareJob(() =>
                {
                    atem.TitleSource = value;
                    return new object();
                });                
                OnPropertyChanged("SelectedTitle");
            }
        }
        private long _SelectedVideoSource;
        /// <summary>
        /// Gets or sets the selected source.
        /// </summary>
        /// <value>The selected source.</value>
        public long SelectedVideoSource
        {
            get { return _SelectedVideoSource; }
            set
            {
                this._SelectedVideoSource = value;
                // The choice is cached before the model is touched, so it persists even when no
                // model is assigned yet.
                ConfigStore.Get().SetCacheValue("/Settings/Presentation/VideoSource", value.ToString());
                if (atem != null)
                {
                    atem.VideoSource = value;
                }                
                OnPropertyChanged("SelectedVideoSource");
            }
        }

        private long _SelectedPresentationSource;
        /// <summary>
        /// Gets or sets the selected source.
        /// </summary>
        /// <value>The selected source.</value>
        public long SelectedPresentationSource
        {
            get { return _SelectedPresentationSource; }
            set
            {
                this._SelectedPresentationSource = value;
                ConfigStore.Get().SetCacheValue("/Settings/Presentation/PresentationSource", value.ToString());
                if (atem != null)
                {
                    atem.PresentaionSource = value;
                }            
                OnPropertyChanged("SelectedPresentationSource");
            }
        }

        /// <summary>
        /// The m_ selected ratio.
        /// </summary>
        private PresentModel.PresentationRatio _mSelectedRatio;
        /// <summary>
        /// Gets or sets the ratio of the selected.
        /// </summary>
        /// <value>The ratio of the selected.</value>
        public PresentModel.PresentationRatio m_SelectedRatio
        {
            get
            {
                return _mSelectedRatio;
            }
            set
            {
                this._mSelectedRatio = value;
                ConfigStore.Get().SetCacheValue("/Settings/Presentation/PresentationRatio", value.ToString());
                if (atem != null)
                {
                    atem.Ratio = value;
                }
                OnPropertyChanged("m_SelectedRatio");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ATEM_presentation.ViewModel.SwitchingViewModel"/> logo on air.
        /// </summary>
        /// <value><c>true</c> if logo on air; otherwise, <c>false</c>.</value>
        private bool _LogoOnAir;
        public bool LogoOnAir
        {
            get { return _LogoOnAir; }
            set
            {
                if (value == _LogoOnAir)
                    return;
                this._LogoOnAir = value;
                ((App)System.Windows.Application.Current).AtemWorker.PrepareJob(() =>
                {
                    atem.LogoOnAir(value);
                    return new object();
                });
                OnPropertyChanged("LogoOnAir");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ATEM_presentation.ViewModel.SwitchingViewModel"/> title on air.
        /// </summary>
        /// <value><c>true</c> if title on air; otherwise, <c>false</c>.</value>
        private bool _TitleOnAir;
        public bool TitleOnAir
        {
            get { return _TitleOnAir; }
            set
            {
                if (value == _TitleOnAir)
                    return;
                this._TitleOnAir = value;
                ((App)System.Windows.Application.Current).AtemWorker.PrepareJob(() =>
                {
                    atem.TitleOnAir(value);
                    return new object();
                });
                OnPropertyChanged("TitleOnAir");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether title luma key.
        /// </summary>
        /// <value><c>true</c> if title luma key; otherwise, <c>false</c>.</value>
        private bool _TitleLumaKey;
        public bool TitleLumaKey
        {
            get { return _TitleLumaKey; }
            set
            {
                if (value == _TitleLumaKey)
                    return;
                this._TitleLumaKey = value;
                ((App)System.Windows.Application.Current).AtemWorker.PrepareJob(() =>
                {
                    atem.TitleLumaKey = value;
                    return new object();
                });
                OnPropertyChanged("TitleLumaKey");
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether the title invert key.
        /// </summary>
        /// <value><c>true</c> if title invert key; otherwise, <c>false</c>.</value>
        private bool _TitleInvertKey;
        public bool TitleInvertKey
        {
            get { return _TitleInvertKey; }
            set
            {
                if (value == _TitleInvertKey)
                    return;
                this._TitleInvertKey = value;
                ((App)System.Windows.Application.Current).AtemWorker.PrepareJob(() =>
                {
                    atem.TitleInverseKey = value;
                    return new object();
                });
                OnPropertyChanged("TitleInvertKey");
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether title external source.
        /// </summary>
        /// <value><c>true</c> if title external source; otherwise, <c>false</c>.</value>
        private bool _TitleExternalSource;
        public bool TitleExternalSource
        {
            get { return _TitleExternalSource; }
            set
            {
                if (value == _TitleExternalSource)
                    return;
                this._TitleExternalSource = value;
                ((App)System.Windows.Application.Current).AtemWorker.PrepareJob(() =>
                {
                    atem.TitleExternal = value;
                    return new object();
                });
                OnPropertyChanged("TitleExternalSource");
            }
        }

        /// <summary>
        /// Gets or sets the source of the external video title.
        /// </summary>
        private long _VideoTitleSource = Convert.ToInt64(ConfigStore.Get().GetCacheValue("/Settings/Presentation/VideoTitleSource"));
        public long VideoTitleSource
        {
            get { return _VideoTitleSource; }
            set
            {
                if (value == _VideoTitleSource)
                    return;
                _VideoTitleSource = value;
                ConfigStore.Get().SetCacheValue("/Settings/Presentation/VideoTitleSource", value.ToString());
                ((App)System.Windows.Application.Current).AtemWorker.PrepareJob(() =>
                {
                    atem.ExternalTitleSource = value;
                    return new object();
                });
                OnPropertyChanged("VideoTitleSource");
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the inverse positions.
        /// </summary>
        /// <value><c>true</c> if inverse positions; otherwise, <c>false</c>.</value>
        private bool _InversePositions;
        public bool InversePositions
        {
            get { return _InversePositions; }
            set
            {
                if (value == _InversePositions)
                    return;
                _InversePositions = value;
                ((App)System.Windows.Application.Current).AtemWorker.PrepareJob(() =>
                {
                    atem.InversePositions = value;
                    return new object();
                });               
                OnPropertyChanged("InversePositions");
            }
        }

        private bool _ButtonsEnabled = true;
        /// <summary>
        /// Gets or sets a value indicating whether [buttons enabled].
        /// </summary>
        /// <value><c>true</c> if [buttons enabled]; otherwise, <c>false</c>.</value>
        public bool ButtonsEnabled
        {
            get { return _ButtonsEnabled; }
            set
            {
                _ButtonsEnabled = value;
                OnPropertyChanged("ButtonsEnabled");
                // TitleButtonsEnabled depends on this flag, so its change must be announced too or
                // bound title buttons keep a stale state.
                OnPropertyChanged("TitleButtonsEnabled");
            }
        }

        private bool _TitleButtonsEnabled = true;
        /// <summary>
        /// Gets or sets a value indicating whether [title buttons enabled].
        /// </summary>
        /// <value><c>true</c> if [title buttons enabled]; otherwise, <c>false</c>.</value>
        public bool TitleButtonsEnabled
        {
            // Title buttons are enabled only while both flags are true, so disabling all buttons
            // during a switch also disables title buttons without losing their own state.
            get { return _TitleButtonsEnabled && _ButtonsEnabled; }
            set
            {
                _TitleButtonsEnabled = value;
                OnPropertyChanged("TitleButtonsEnabled");
            }
        }

        /// <summary>
        /// Seleccted title. Video in the title
        /// </summary>
        private VideoModel _SelectedVideoTitle;
        /// <summary>
        /// Gets or sets title selected to paly.
        /// </summary>
        /// <value></value>
        public VideoModel SelectedVideoTitle
        {
            get { return _SelectedVideoTitle; }
            private set
            {
                this._SelectedVideoTitle = value;
                OnPropertyChanged("SelectedVideoTitle");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ATEM_presentation.ViewModel.SwitchingViewModel"/> is playing video title.
        /// </summary>
        public bool IsPlayingVideoTitle;

        /// <summary>
        /// Controolador de el video ccontrol seleccionado
        /// </summary>
        private VideoModelControl selectedVideoController;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the  <see cref="ATEM_presentation.ViewModel.SwitchingViewModel"/> class.
        /// </summary>
        /// <param name="atem">Atem.</param>
        /// <param name="currentValues">Current values.</param>
        public SwitchingViewModel(PresentModel atem, dynamic currentValues)
        {
            this.atem = atem;

            int titleIndex = currentValues.titleIndex;
            int logoIndex = currentValues.logoIndex;

            // The title always starts off the air here, whatever the switcher reports; the other
            // key states are copied from the current values.
            _TitleOnAir = false; // Start with title off
            _TitleLumaKey = currentValues.dsk[titleIndex].lumaKeying;
            _TitleInvertKey = currentValues.dsk[titleIndex].inverseKey;
            _TitleExternalSource = atem.IsTitleExternalSource(currentValues.dsk[titleIndex].inputFill);
            _LogoOnAir = currentValues.dsk[logoIndex].isOnAir;      

            view = new SwitchingView();
            view.DataContext = this;



            this.PressButtonClick = new PressMode(this);
            this.PressFSButtonClick = new PressFS(this);
            this.VideoFSButtonClick = new VideoFS(this);
            this.ChangeButtonClick = new ChangeCommand(this);
            this.TitleButtonClick = new TitleCommand(this);            
            this.RemoveVideoCommand = new RemoveCommand(this);
            this.RemoveAllVideoCommand = new RemoveAllCommand(this);
            this.AddVideoTitle = new AddVideoTitleCommand(this);

            this.PlayVideoTitleCommand = new PlayVideoTitleCommand(this);
            this.LoopVideoTitleCommand = new LoopVideoTitleCommand(this);
            this.StopVideoTitleCommand = new StopVideoTitleCommand(this);

            this.m_VideoSourcesDropCommand = new ActionCommand<System.Windows.DragEventArgs>(
                e =>
                {
                    // Only file drops are handled; other dragged data is ignored.
                    if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop))
                    {
                        this.LoadVideoTitles(e.Data.GetData(System.Windows.DataFormats.FileDrop) as string[]);
                    }
                });

            
            this.m_VideoSourcesSelected = new ActionCommand<SelectionChangedEventArgs>(
                e =>
                {
                    // Only the first newly selected item is taken; a deselect-only change leaves
                    // the current selection as it is.
                    if (e.AddedItems.Count > 0)
                    {
                        var videoControl = e.AddedItems[0] as VideoModelControl;
                        if (videoControl != null)
                        {
                            // The previous item is cleared before the new one is marked, so
                            // reselecting the same item leaves it selected.
                            if (selectedVideoController != null)
                            {
                                selectedVideoController.IsSelected = false;
                            }
                            videoControl.IsSelected = true;
                            this.SelectedVideoTitle = videoControl.Video;
                            selectedVideoController = videoControl;
                        }
                    }
                }
                );

            this.Sources = new ObservableCollection<Input>();
            this.VideoTitles = new ObservableCollection<VideoModelControl>();
            this.TitleSources = new ObservableCollection<Still>();


            // One progress entry per switching mode, named after the Modes values so Switch can
            // use mode.ToString() as the key.
            this.ProgressValues = new ObservableDictionary<string, float> {{ "Present", 0.0f }, { "VideoFS", 0.0f }, { "PresentFS", 0.0f }};

            // InitFromAtem is async and not awaited, so Sources, TitleSources and SelectedTitle
            // fill in after the constructor returns.
            InitFromAtem();

            // advanced settings
            this.Ratios = new ObservableCollection<Ratio>();
            // One entry for every ratio the model defines, in enum order.
            foreach (PresentModel.PresentationRatio ratio in Enum.GetValues(typeof(PresentModel.PresentationRatio)))
            {
                Ratios.Add(new Ratio(ratio));
            }

            // These setters also write the value back to the cache and to the model, since the
            // model is already assigned by now.
            this.SelectedPresentationSource = Convert.ToInt32(ConfigStore.Get().GetCacheValue("/Settings/Presentation/PresentationSource"));
            this.SelectedVideoSource =Convert.ToInt32(ConfigStore.Get().GetCacheValue("/Settings/Presentation/VideoSource"));
            this.atem.ExternalTitleSource = _VideoTitleSource;
           


            uint titleKey = currentValues.titleKey;
            uint logoKey = currentValues.logoKey;
            // Enum.Parse throws if the cached ratio text is not a member name of
            // PresentationRatio.
            this.m_SelectedRatio = (PresentModel.PresentationRatio)Enum.Parse(typeof(PresentModel.PresentationRatio), ConfigStore.Get().GetCacheValue("/Settings/Presentation/PresentationRatio"));
           
            this.atem.SwitcherDisconnected += new PresentModel.SwitcherDisconnectedEventHandler(OnSwitcherDisconnected);
            this.atem.SwitchingProgress += new PresentModel.SwitchingProgressEventHandler(OnSwitchingProgress);
            // Title and logo handlers are keyed by their switcher key indices, so both indices
            // must exist in the monitor collections.
            this.atem.DskMonitors[titleKey].OnAirChanged += new AtemMonitors.SwitcherEventHandler(OnTitleAirChanged);
            this.atem.DskMonitors[titleKey].PreMultipliedChanged += new AtemMonitors.SwitcherEventHandler(OnPremultipliedChanged);
            this.atem.DskMonitors[titleKey].InverseChanged += new AtemMonitors.SwitcherEventHandler(OnInverseKeyChanged);
            this.atem.DskMonitors[titleKey].InputFillChanged += new AtemMonitors.SwitcherEventHandler(OnDskSourceChanged);
            // The media player monitor is picked with the title key index, so a media player must
            // exist at that same index.
            this.atem.MpMonitors[titleKey].SourceChanged += new AtemMonitors.SwitcherEventHandler(OnMediaPlayerSourceChanged);
            this.atem.DskMonitors[logoKey].OnAirChanged += new AtemMonitors.SwitcherEventHandler(OnLogoAirChanged);
        }
        #endregion

        #region Methods (private)
        /// <summary>
        /// Inits from atem.
        /// </summary>
        private async void InitFromAtem()
        {
            // The switcher calls run on the worker job; the results come back as an anonymous
            // object and are read by reflection, so these property names must match the names used
            // below.
            var loaded = await ((App)System.Windows.Application.Current).AtemWorker.PrepareJob(() =>
            {
                List<IBMDSwitcherInput> bmd_sources = atem.GetBmdSwitcherInputs();
                List<Input> sources = new List<Input>();
                bmd_sources.ForEach(i => sources.Add(new Input(i)));
                return new { sources = sources, stills = atem.GetStills(), selectedTitle = atem.GetSelectedTitle() };
            });

            var newSources = loaded.GetType().GetProperty("sources").GetValue(loaded, null) as List<Input>;
            newSources.ForEach(s => this.Sources.Add(s));

            var newStills = loaded.GetType().GetProperty("stills").GetValue(loaded, null) as List<Still>;
            newStills.ForEach(s => this.TitleSources.Add(s));

            this.SelectedTitle = (uint)loaded.GetType().GetProperty("selectedTitle").GetValue(loaded, null);
            // The setter already raises this notification when the value changes; this call also
            // refreshes the screen when the value is unchanged.
            OnPropertyChanged("SelectedTitle");
        }
        #endregion

        #region Methods (public)
        public void NavigateTo()
        {
            ViewSwitcher.Switch(this.view);
        }
        /// <summary>
        /// Switch the specified mode and time.
        /// </summary>
        /// <param name="mode">Mode.</param>
        /// <param name="time">Time.</param>
        public async Task Switch(Modes mode, TimeModel time)
        {
            // Buttons stay disabled until the switcher job finishes, so a second switch cannot
            // start while one is running.
            this.ButtonsEnabled = false;
            // The backing field is written directly so that no TitleOnAir job is queued to the
            // switcher; only the screen is told the title went off.
            _TitleOnAir = false;
            OnPropertyChanged("TitleOnAir");
            // The mode name doubles as the progress key, so it must match one of the keys seeded
            // in ProgressValues ("Present", "VideoFS", "PresentFS").
            this.progressKey = mode.ToString();

            await ((App)System.Windows.Application.Current).AtemWorker.PrepareJob(() =>
            {
                this.atem.Switch(mode, time);
                return new object();
            });
            this.progressKey = "";
            this.ButtonsEnabled = true;
            // Asks WPF to re-evaluate command CanExecute states now that buttons are enabled
            // again.
            CommandManager.InvalidateRequerySuggested();
        }
        /// <summary>
        /// Change this instance.
        /// </summary>
        public async Task Change()
        {
            this.ButtonsEnabled = false;
            // Unlike Switch, the property setter is used here, so a job turning the title off is
            // queued on the switcher worker ahead of the refresh.
            TitleOnAir = false;
            OnPropertyChanged("TitleOnAir");
            await ((App)System.Windows.Application.Current).AtemWorker.PrepareJob(() =>
            {
                this.atem.Refresh();
                return new object();
            });
            this.ButtonsEnabled = true;
        }
        /// <summary>
        /// Title this instance.
        /// </summary>
        public void Title()
        {
            ((App)System.Windows.Application.Current).AtemWorker.PrepareJob(() =>
            {
                atem.SwitchTitle(SelectedTitle);
                return new object();
            });
        }

        /// <summary>
        /// Plays the video title.
        /// </summary>
        /// <param name="loop">If set to <c>true</c> loop.</param>
        public void PlayVideoTitle(bool loop = false)
        {
            if (videoPlayer == null)
            {
                videoPlayer = new MediaPlayerViewModel();
            }
            // Title buttons are re-enabled in StopVideoTitle, called when a non-looping video ends
            // or when stop is pressed; a looping video keeps them disabled until stopped.
            this.IsPlayingVideoTitle = true;
            this.TitleButtonsEnabled = false; // Will enable when video ends
            this.isLooping = loop;
            try
            {
                // Throws if no video title has been selected; the player open reports a missing
                // extended screen with InvalidOperationException, handled below.
                var player = this.videoPlayer.Open(this.SelectedVideoTitle.Source);
                if (loop)
                {
                    player.Loop();
                }
                else
                {
                    player.Play(OnVideoEnded);
                }
                ((App)System.Windows.Application.Current).AtemWorker.PrepareJob(() =>
                {
                    // The external title goes live only after playback has started.
                    atem.SetExternalTitleLive(true);
                    return new object();
                });
            }
            catch (InvalidOperationException e)
            {
                // On failure the playing state and buttons are restored, and the switcher is never
                // told to go live.
                this.IsPlayingVideoTitle = false;
                this.TitleButtonsEnabled = true;
                App.LogException(e, "You must use extended screen for this funcionality.");
            }
        }

        /// <summary>
        /// Stops the video title.
        /// </summary>
        public void StopVideoTitle()
        {
            if (this.videoPlayer != null) {
                this.videoPlayer.Close();
            }
            // The player is dropped so the next play creates a new one.
            this.videoPlayer = null;
            this.IsPlayingVideoTitle = false;
            ((App)System.Windows.Application.Current).AtemWorker.PrepareJob(() =>
            {
                atem.SetExternalTitleLive(false);
                return new object();
            });
            this.TitleButtonsEnabled = true;
        }

        /// <summary>
        /// Loads the video titles.
        /// </summary>
        /// <param name="filenames">Filenames.</param>
        public void LoadVideoTitles(string[] filenames)
        {
            // Each dropped file becomes a new entry, with no check for duplicates or file type.
            foreach (string filename in filenames)
            {
                VideoModelControl vController = new VideoModelControl();
                vController.Video = new VideoModel(filename);
                VideoTitles.Add(vController);
            }
        }

        /// <summary>
        /// Raises the video ended event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        public void OnVideoEnded(object sender, EventArgs args)
        {
            StopVideoTitle();
        }
        #endregion

        #region Methods on Events
        /// <summary>
        /// Raises the switcher disconnected event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        public void OnSwitcherDisconnected(object sender, EventArgs args)
        {
            // On a lost connection the screen returns home through a new home view model.
            new HomeViewModel().NavigateTo();
        }
        /// <summary>
        /// Raises the switching progress event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        public void OnSwitchingProgress(object sender, float args)
        {
            // The progress key is set by Switch before the job starts and cleared to an empty
            // string afterwards, so progress arriving outside a switch is stored under the empty
            // key rather than under a mode name.
            this.ProgressValues[this.progressKey] = args;
        }

        /// <summary>
        /// Raises the title air changed event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        public void OnTitleAirChanged(object sender, object args)
        {
            if (args is bool?)
            {
                this.TitleOnAir = ((bool?)args).Value;
            }
        }
        /// <summary>
        /// Raises the premultiplied changed event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        public void OnPremultipliedChanged(object sender, object args)
        {
            if (args is bool?)
            {
                // The switcher reports premultiplied keying, which is the opposite of luma keying,
                // so the value is inverted.
                this.TitleLumaKey = !((bool?)args).Value;
            }
        }
        /// <summary>
        /// Raises the inverse key changed event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        public void OnInverseKeyChanged(object sender, object args)
        {
            if (args is bool?)
            {
                this.TitleInvertKey = ((bool?)args).Value;
            }
        }
        /// <summary>
        /// Raises the dsk source changed event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        public void OnDskSourceChanged(object sender, object args)
        {
            if (args is long?)
            {
                // Only the fill source comes in; the model decides whether that source counts as
                // an external title.
                this.TitleExternalSource = atem.IsTitleExternalSource((long)args);
            }
        }
        /// <summary>
        /// Raises the media player source changed event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        public void OnMediaPlayerSourceChanged(object sender, object args)
        {
            if (args is uint?)
            {
                // The setter ignores an unchanged value, so a source change started from this
                // screen does not queue a second job when the switcher reports it back.
                this.SelectedTitle = (uint)args;
            }
        }

        /// <summary>
        /// Raises the logo air changed event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        public void OnLogoAirChanged(object sender, object args)
        {
            if (args is bool?)
            {
                this.LogoOnAir = ((bool?)args).Value;
            }
        }
        #endregion

        #region Delegates
        /// <summary>
        /// Handler for switcher events.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        public delegate void SwitcherEventHandler(object sender, object args);
        #endregion
    }
}
