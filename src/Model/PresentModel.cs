/*
 * Drives an ATEM switcher through the BMDSwitcherAPI COM interfaces. It lays out a presentation
 * and a video source on one program output, switches either one to full screen with a
 * frame-stepped animation, and puts titles and a logo on air through downstream keys fed by media
 * players. Connect must succeed first, since the other switcher methods reach the hardware through
 * the switcher and first mix effect block it stores. The upstream key flies the presentation,
 * while downstream key 1 masks the video window and is reused as the title key, so the title
 * methods first move the layout to full-screen video. currentMode and lastSwitch record the layout
 * so Switch can choose animations and Refresh can replay it, while the on-air flags let property
 * setters push changes only while the matching key is live.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Linq;
using System.Net;
using BMDSwitcherAPI;
using static ATEM_presentation.ViewModel.SwitchingViewModel;
using static ATEM_presentation.Model.ExtensionMethods;


namespace ATEM_presentation.Model
{
    public class PresentModel
    {
        /// <summary>
        /// Layout the model believes the switcher is in. None is also set after a title or external
        /// title goes live, so a later Switch treats that like an unknown start.
        /// </summary>
        private enum Modes
        {
            None,
            PresentationMode,
            FullscreenPresentation,
            FullscreenVideo
        }

        /// <summary>
        /// Passed to every ConfigStore lookup, so it selects which set of configured positions,
        /// sizes and masks applies.
        /// </summary>
        public enum PresentationRatio { R16x9, R4x3 };

        // Event for switcher disconnected, should be rethrown from here so it can be visible to View
        public event SwitcherDisconnectedEventHandler SwitcherDisconnected;
        public delegate void SwitcherDisconnectedEventHandler(object sender, EventArgs args);
        /// <summary>
        /// Raised from the dispatcher callback hooked in HookMonitors, so subscribers run on the UI
        /// thread.
        /// </summary>
        protected virtual void OnSwitcherDisconected()
        {
            SwitcherDisconnected?.Invoke(this, EventArgs.Empty);
        }

        public event SwitchingProgressEventHandler SwitchingProgress;
        public delegate void SwitchingProgressEventHandler(object sender, float value);
        /// <summary>
        /// Raised by ScaleVideo and ScalePresentation on the calling thread between their pauses,
        /// counting up towards 100 over the frames and then 0 once the animation ends.
        /// </summary>
        protected virtual void OnSwitchingProgress(float value)
        {
            SwitchingProgress?.Invoke(this, value);
        }

        /// <summary>
        /// Program sources of the media players and their key sources, kept at matching positions;
        /// ChangeTitleSource and GetCurrentSetVals rely on index k of one list pairing with index k
        /// of the other (3010 with 3011, 3020 with 3021).
        /// </summary>
        public readonly List<long> c_mediaPlayers = new List<long> { PresentModel.c_mediaPlayer1, PresentModel.c_mediaPlayer2 };
        public readonly List<long> c_mediaPlayerKeys = new List<long> { PresentModel.c_mediaPlayer1Key, PresentModel.c_mediaPlayer2Key };
        /// <summary>
        /// Inputs 1 to 20 that IsTitleExternalSource accepts; black (0) and the media player
        /// sources are not in it.
        /// </summary>
        public readonly List<long> c_inputs = new List<long>{ PresentModel.c_input1,
                                                     PresentModel.c_input2,
                                                     PresentModel.c_input3,
                                                     PresentModel.c_input4,
                                                     PresentModel.c_input5,
                                                     PresentModel.c_input6,
                                                     PresentModel.c_input7,
                                                     PresentModel.c_input8,
                                                     PresentModel.c_input9,
                                                     PresentModel.c_input10,
                                                     PresentModel.c_input11,
                                                     PresentModel.c_input12,
                                                     PresentModel.c_input13,
                                                     PresentModel.c_input14,
                                                     PresentModel.c_input15,
                                                     PresentModel.c_input16,
                                                     PresentModel.c_input17,
                                                     PresentModel.c_input18,
                                                     PresentModel.c_input19,
                                                     PresentModel.c_input20 };

        public const long c_mediaPlayer1 = 3010;
        public const long c_mediaPlayer1Key = 3011;
        public const long c_mediaPlayer2 = 3020;
        public const long c_mediaPlayer2Key = 3021;

        public const long c_inputBlack = 0;
        public const long c_input1 = 1;
        public const long c_input2 = 2;
        public const long c_input3 = 3;
        public const long c_input4 = 4;
        public const long c_input5 = 5;
        public const long c_input6 = 6;
        public const long c_input7 = 7;
        public const long c_input8 = 8;
        public const long c_input9 = 9;
        public const long c_input10 = 10;
        public const long c_input11 = 11;
        public const long c_input12 = 12;
        public const long c_input13 = 13;
        public const long c_input14 = 14;
        public const long c_input15 = 15;
        public const long c_input16 = 16;
        public const long c_input17 = 17;
        public const long c_input18 = 18;
        public const long c_input19 = 19;
        public const long c_input20 = 20;

        /// <summary>
        /// Still indices loaded into media players: InitDefault puts the background still into
        /// media player 1 and LogoOnAir puts the logo still into media player 2.
        /// </summary>
        public const uint c_backgroundSource = 18;
        public const uint c_logoSource = 19;

        /// <summary>
        /// One-based positions in the switcher's iteration order, as taken by GetDSK and GetMP and
        /// as used for the keys of DskMonitors and MpMonitors.
        /// </summary>
        const int c_dskNumberTitle = 1;
        const int c_mpNumberTitle = 1;
        const int c_dskNumberLogo = 2;
        const int c_mpNumberLogo = 2;

        /// <summary>
        /// Read by Switch, SetExternalTitleLive and TitleOnAir to decide whether a transition can
        /// animate from the current layout or must jump in one frame.
        /// </summary>
        Modes currentMode = Modes.None;
        private PresentationRatio presAR;

        private IBMDSwitcherDiscovery switcherDiscovery;
        private IBMDSwitcher switcher;

        private IBMDSwitcherMixEffectBlock mixEffectBlock1;

        /// <summary>
        /// Filled by HookMonitors during Connect and keyed from 1 in iteration order; they stay
        /// null until then.
        /// </summary>
        private Dictionary<uint, DownStreamKeyMonitor> _DskMonitors;
        private Dictionary<uint, MediaPlayerMonitor> _MpMonitors;

        /// <summary>
        /// The last mode given to Switch, or VideoFS after a title goes live; Refresh replays it.
        /// </summary>
        ViewModel.SwitchingViewModel.Modes lastSwitch;

        public IReadOnlyDictionary<uint, DownStreamKeyMonitor> DskMonitors => _DskMonitors;
        public IReadOnlyDictionary<uint, MediaPlayerMonitor> MpMonitors => _MpMonitors;
        public SwitcherMonitor switcherMonitor;

        //Bools
        private bool _CutBlack = false;
        private bool _TitleExternal = false;
        private bool _TitleInverseKey = false;
        private bool _TitleLumaKey = false;
        /// <summary>
        /// Until the setters change them, input 4 feeds the presentation key and input 1 feeds the
        /// video key and the external title.
        /// </summary>
        private long _PresentaionSource = c_input4;
        private long _VideoSource = c_input1;
        private long _ExternalTitleSource = c_input1;
        /// <summary>
        /// The title flags gate the setters below: a setter writes to the switcher only while the
        /// key it affects is on air, otherwise the value is just stored for the next TitleOnAir or
        /// SetExternalTitleLive.
        /// </summary>
        private bool isTitleOnAir = false;
        private bool isVideoTitleOnAir = false;
        private bool isLogoOnAir = false;
        private bool _InversePositions = false;
        private uint _TitleSource;

        public bool CutBlack { get => _CutBlack; set => _CutBlack = value; }
        public long PresentaionSource { get => _PresentaionSource; set => _PresentaionSource = value; }
        public long VideoSource { get => _VideoSource; set => _VideoSource = value; }
        public PresentationRatio Ratio { get => presAR; set => presAR = value; }
        /// <summary>
        /// While a title is on air, this swaps the title key's fill between the external input and
        /// media player 1 at once, and ChangeTitleSource sets the matching cut.
        /// </summary>
        public bool TitleExternal {
            get => _TitleExternal;
            set {
                _TitleExternal = value;
                if (isTitleOnAir)
                    ChangeTitleSource(_TitleExternal ? ExternalTitleSource : c_mediaPlayers[0]);
            }
        }
        /// <summary>
        /// Pushed to the title key only while a title is on air; Convert.ToInt32 turns the bool
        /// into the 0 or 1 flag the API takes.
        /// </summary>
        public bool TitleInverseKey { get => _TitleInverseKey;
            set {
                _TitleInverseKey = value;
                if(isTitleOnAir)
                    GetDSK(c_dskNumberTitle).SetInverse(Convert.ToInt32(value));
            }
        }
        /// <summary>
        /// Luma keying is written as the inverse of pre-multiplied, so true here writes
        /// pre-multiplied 0, the same as TitleOnAir does.
        /// </summary>
        public bool TitleLumaKey
        {
            get => _TitleLumaKey;
            set
            {
                _TitleLumaKey = value;

                if (isTitleOnAir)
                   GetDSK(c_dskNumberTitle).SetPreMultiplied(Convert.ToInt32(!value));
            }
        }
        /// <summary>
        /// Pushed only while the external title from SetExternalTitleLive is live and no title from
        /// TitleOnAir is, because both use downstream key 1.
        /// </summary>
        public long ExternalTitleSource
        {
            get => _ExternalTitleSource;
            set
            {
                _ExternalTitleSource = value;
                if(isVideoTitleOnAir && !isTitleOnAir)
                    GetDSK(c_dskNumberTitle).SetInputFill(value);
            }
        }
        /// <summary>
        /// Only the windowed presentation layout uses the left and right positions, so only that
        /// mode is rebuilt at once through Refresh; the fullscreen modes read the value on their
        /// next minimize.
        /// </summary>
        public bool InversePositions {
            get => _InversePositions;
            set
            {
                _InversePositions = value;

                if (currentMode == Modes.PresentationMode)
                    Refresh();
            }

        }
        /// <summary>
        /// While a media-player title is on air, the new still is loaded into media player 1 at
        /// once; with an external title the value is only stored for TitleOnAir to use later.
        /// </summary>
        public uint TitleSource
        {
            get => _TitleSource;
            set
            {
                _TitleSource = value;

                if (isTitleOnAir && !TitleExternal)
                    GetMP(c_mpNumberTitle).SetSource(_BMDSwitcherMediaPlayerSourceType.bmdSwitcherMediaPlayerSourceTypeStill, value);
            }
        }
        /// <summary>
        /// Walks every switcher input and keeps only those whose availability value is one of the
        /// two accepted codes.
        /// </summary>
        public List<IBMDSwitcherInput> GetBmdSwitcherInputs() 
        {
            List<IBMDSwitcherInput> availableInput = new List<IBMDSwitcherInput>();
            IBMDSwitcherInputIterator inputIterator = null;
            IntPtr iteratorPtr;

            Guid inputIteratorIID = typeof(IBMDSwitcherInputIterator).GUID;
            // CreateIterator returns a raw interface pointer, and GetObjectForIUnknown wraps it in
            // a runtime callable wrapper that holds its own reference, so the raw reference is
            // released straight away; Connect and GetUSK follow the same pattern.
            switcher.CreateIterator(ref inputIteratorIID, out iteratorPtr);
            inputIterator = (IBMDSwitcherInputIterator)Marshal.GetObjectForIUnknown(iteratorPtr);
            Marshal.Release(iteratorPtr);

            if (inputIterator != null)
            {
                // Next yields null once the inputs run out, which ends the loop.
                inputIterator.Next(out IBMDSwitcherInput input);
                while (input != null)
                {
                    input.GetInputAvailability(out _BMDSwitcherInputAvailability availableness);
                    if ((int)availableness == 0x4D || (int)availableness == 0x0D) // 0x0D Signal Present || 0x4D Can Be Checked + Signal Present
                        availableInput.Add(input);

                    inputIterator.Next(out input);
                }
            }

            return availableInput;
        }

        /// <summary>
        /// Returns an empty string on success or a message describing the failure. Only on success
        /// are the switcher, first mix effect block and monitors all set, and the other methods
        /// need them.
        /// </summary>
        public string Connect(IPAddress ip)
        {
            switcherDiscovery = new CBMDSwitcherDiscovery();
            if (switcherDiscovery == null)
                return "Could not create Switcher Discovery Instance.\nATEM Switcher Software may not be installed.";

            _BMDSwitcherConnectToFailure failReason = 0;

            var address = ip.ToString();

            try
            {
                // Note that ConnectTo() can take several seconds, and may throw an exception if unsuccessful
                switcherDiscovery.ConnectTo(address, out switcher, out failReason);
            }
            catch (COMException)
            {
                // An exception will be thrown if ConnectTo fails. For more information, see failReason.
                switch (failReason)
                {
                    // failReason is filled by ConnectTo before it throws; only two reasons get
                    // their own message.
                    case _BMDSwitcherConnectToFailure.bmdSwitcherConnectToFailureNoResponse:
                        return "No response from Switcher";
                    case _BMDSwitcherConnectToFailure.bmdSwitcherConnectToFailureIncompatibleFirmware:
                        return "Switcher has incompatible firmware";
                    default:
                        return "Connection failed for unknown reason";
                }
            }

            // Get the first mix effect block
            mixEffectBlock1 = null;

            // Only the first mix effect block is used; all program input and upstream key work in
            // this class goes through it.
            IBMDSwitcherMixEffectBlockIterator iterator = null;
            IntPtr iteratorPtr;

            Guid iid = typeof(IBMDSwitcherMixEffectBlockIterator).GUID;
            switcher.CreateIterator(ref iid, out iteratorPtr);
            iterator = (IBMDSwitcherMixEffectBlockIterator)Marshal.GetObjectForIUnknown(iteratorPtr);
            Marshal.Release(iteratorPtr);

            if (iterator == null)
                return "Unexpected: ME iterator null";

            // Get first (and most likely only) M/E
            if (iterator != null)
                iterator.Next(out mixEffectBlock1);

            if (mixEffectBlock1 == null)
                return "Unexpected: Could not get first mix effect block";

            // Monitors are hooked only after the switcher and mix effect block are known; a failed
            // connect returns earlier and leaves them unhooked.
            HookMonitors();
            return "";
        }

        /// <summary>
        /// Registers a DownStreamKeyMonitor callback on every downstream key and stores it under a
        /// one-based number in iteration order, the same numbering GetDSK uses, so DskMonitors[1]
        /// watches the title key and DskMonitors[2] the logo key.
        /// </summary>
        private void HookDskMonitors()
        {
            IBMDSwitcherDownstreamKey dsk = null;

            _DskMonitors = new Dictionary<uint, DownStreamKeyMonitor>();

            SwitcherAPIHelper.CreateIterator(switcher, out IBMDSwitcherDownstreamKeyIterator dskIterator);

            if (dskIterator == null)
                return;

            uint dskIndex = 1;

            while (true)
            {
                dskIterator.Next(out dsk);
                if (dsk == null)
                    break;

                var monitor = new DownStreamKeyMonitor(dsk);
                dsk.AddCallback(monitor);

                if (_DskMonitors?.ContainsKey(dskIndex) == false)
                    _DskMonitors.Add(dskIndex++, monitor);
            }
        }

        /// <summary>
        /// Same as HookDskMonitors but for media players: MpMonitors[1] watches the title player
        /// and MpMonitors[2] the logo player.
        /// </summary>
        private void HookMpMonitors()
        {
            _MpMonitors = new Dictionary<uint, MediaPlayerMonitor>();

            IBMDSwitcherMediaPlayer mp = null;

            SwitcherAPIHelper.CreateIterator(switcher, out IBMDSwitcherMediaPlayerIterator mpIterator);

            if (mpIterator == null)
                return;

            uint mpIndex = 1;

            while (true)
            {
                mpIterator.Next(out mp);
                if (mp == null)
                    break;

                var monitor = new MediaPlayerMonitor(mp);
                mp.AddCallback(monitor);

                if (_MpMonitors?.ContainsKey(mpIndex) == false)
                    _MpMonitors.Add(mpIndex++, monitor);
            }
        }
        private void HookMonitors()
        {
            switcherMonitor = new SwitcherMonitor();
            switcher.AddCallback(switcherMonitor);

            // The disconnect callback is marshalled onto the WPF dispatcher at Render priority and
            // waits there through Invoke, so SwitcherDisconnected handlers can touch UI objects.
            switcherMonitor.SwitcherDisconnected += (s, a) => App.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new Action(OnSwitcherDisconected));

            HookDskMonitors();
            HookMpMonitors();
        }

        /// <summary>
        /// Lists every still in the media pool. Id is the zero-based pool index and the name is
        /// prefixed with the one-based number, so still 0 named X shows as "1 - X".
        /// </summary>
        public List<Still> GetStills()
        {
            var resultList = new List<Still>();
            uint count = 0;

            ((IBMDSwitcherMediaPool)switcher).GetStills(out IBMDSwitcherStills stills);
            // The switcher object is cast to the media pool interface, which is a COM interface
            // query on the same object.
            stills.GetCount(out count);

            for (uint i = 0; i < count; i++)
            {
                stills.GetName(i, out string name);
                resultList.Add(new Still(i, (i+1) + " - " + name));
            }
            return resultList;
        }

        /// <summary>
        /// Moves to the requested layout. Animations run only between the windowed layout and a
        /// fullscreen mode; the other paths jump in a one-frame TimeModel or rebuild the layout
        /// with InitDefault.
        /// </summary>
        public void Switch(ViewModel.SwitchingViewModel.Modes mode, TimeModel time)
        {
            // Every layout change repurposes downstream key 1 and the program input, so any title
            // or external title counts as off from here on.
            isTitleOnAir = false;
            isVideoTitleOnAir = false;
            lastSwitch = mode;

            // These named DSK monitor events are disabled through MonitorEventsDisabler before the
            // keys below change; the default branch returns after this without touching the
            // switcher.
            MonitorEventsDisabler.DisableEvent("DskOnAirChanged");
            MonitorEventsDisabler.DisableEvent("DskPreMultipliedChanged");
            MonitorEventsDisabler.DisableEvent("DskInputFillChanged");
            MonitorEventsDisabler.DisableEvent("DskInverseChanged");

            switch (mode)
            {
                case ViewModel.SwitchingViewModel.Modes.Present:
                    // A null time, or a current layout that is not fullscreen, rebuilds the whole
                    // layout at once; coming from a fullscreen mode animates it back down over the
                    // given time.
                    if (time.IsNull())
                        InitDefault();
                    else
                        switch (currentMode)
                        {
                            case Modes.FullscreenPresentation:
                                MinimizePresentation(time);
                                break;
                            case Modes.FullscreenVideo:
                                MinimizeVideo(time);
                                break;
                            default:
                                InitDefault();
                                break;
                        }

                    currentMode = Modes.PresentationMode;

                    break;

                case ViewModel.SwitchingViewModel.Modes.VideoFS:
                    // Only the windowed layout animates here; from None or the other fullscreen
                    // mode, the switch happens in a single step.
                    if (currentMode == Modes.PresentationMode)
                        MaximizeVideo(time);
                    else
                        MaximizeVideo(new TimeModel(1));

                    currentMode = Modes.FullscreenVideo;
                    break;

                case ViewModel.SwitchingViewModel.Modes.PresentFS:
                    if (currentMode == Modes.PresentationMode)
                        MaximizePresentation(time);
                    else
                        MaximizePresentation(new TimeModel(1));

                    currentMode = Modes.FullscreenPresentation;
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Puts the external source on downstream key 1 over full-screen video, or takes it off
        /// air. It first jumps to full-screen video unless the layout is already there or in None.
        /// </summary>
        public void SetExternalTitleLive(bool live)
        {
            if (!new[] {Modes.None, Modes.FullscreenVideo }.Contains(currentMode))
                MaximizeVideo(new TimeModel(1));

            // None plus lastSwitch VideoFS means Refresh returns to full-screen video and the next
            // Present call rebuilds with InitDefault rather than animating.
            currentMode = Modes.None;
            lastSwitch = ViewModel.SwitchingViewModel.Modes.VideoFS;

            isVideoTitleOnAir = live;

            var dsk = GetDSK();

            MonitorEventsDisabler.DisableEvent("DskOnAirChanged");

            // Turning off only takes the key off air; its fill and pre-multiplied settings stay as
            // they were.
            if (!live)
                dsk.SetOnAir(Convert.ToInt32(false));
            else
            {
                MonitorEventsDisabler.DisableEvent("DskPreMultipliedChanged");
                MonitorEventsDisabler.DisableEvent("DskInputFillChanged");

                // The mask is cleared because the same key carried the masked video window in the
                // presentation layout.
                dsk.SetMasked(Convert.ToInt32(false));
                dsk.SetPreMultiplied(Convert.ToInt32(true));
                dsk.SetOnAir(Convert.ToInt32(true));
                dsk.SetInputFill(ExternalTitleSource);
            }
        }

        /// <summary>
        /// True only for inputs 1 to 20: 5 gives true, while 3010 (media player 1) and 0 give
        /// false.
        /// </summary>
        public bool IsTitleExternalSource(long source)
        {
            return c_inputs.Contains(source);
        } 

        /// <summary>
        /// Always jumps to full-screen video, loads the still into media player 1 and keys that
        /// player over the program with downstream key 1. Unlike TitleOnAir, it does not set the
        /// cut source or read TitleExternal.
        /// </summary>
        public void SwitchTitle(uint source)
        {
            MaximizeVideo(new TimeModel(1));
            GetMP(c_mpNumberTitle).SetSource(_BMDSwitcherMediaPlayerSourceType.bmdSwitcherMediaPlayerSourceTypeStill, source);

            var dsk = GetDSK(c_dskNumberTitle);

            dsk.SetMasked(Convert.ToInt32(false));
            dsk.SetPreMultiplied(Convert.ToInt32(true));
            dsk.SetInputFill(c_mediaPlayer1);
            dsk.SetOnAir(Convert.ToInt32(true));
            isTitleOnAir = true;
            
            currentMode = Modes.None;
            lastSwitch = ViewModel.SwitchingViewModel.Modes.VideoFS;
        }

        /// <summary>
        /// Repeated calls with the same state return at once; the null-conditional calls turn the
        /// switcher writes into no-ops when there is no second downstream key or media player.
        /// </summary>
        public void LogoOnAir(bool onAir)
        {
            if (onAir == isLogoOnAir)
                return;

            isLogoOnAir = onAir;
            var dsk = GetDSK(c_dskNumberLogo);

            if (!isLogoOnAir)
            {
                dsk?.SetOnAir(Convert.ToInt32(false));
                return;
            }

            // The logo uses the second media player and its key (fill 3020, cut 3021) on
            // downstream key 2, so it can stay on air alongside the title on key 1.
            GetMP(c_mpNumberLogo)?.SetSource(_BMDSwitcherMediaPlayerSourceType.bmdSwitcherMediaPlayerSourceTypeStill, c_logoSource);

            dsk?.SetMasked(Convert.ToInt32(false));
            dsk?.SetPreMultiplied(Convert.ToInt32(true));
            dsk?.SetInputFill(c_mediaPlayers[1]);
            dsk?.SetInputCut(c_mediaPlayerKeys[1]);
            dsk?.SetOnAir(Convert.ToInt32(true));
        }

        /// <summary>
        /// Uses the stored TitleSource still.
        /// </summary>
        public void TitleOnAir(bool onAir) => this.TitleOnAir(onAir, TitleSource);

        /// <summary>
        /// Turning off only takes downstream key 1 off air and leaves the layout unchanged. Turning
        /// on first makes sure the layout is full-screen video, so the key no longer carries the
        /// video window.
        /// </summary>
        public void TitleOnAir(bool onAir, uint source)
        {
            if (onAir == isTitleOnAir)
                return;
            isTitleOnAir = onAir;

            var dsk = GetDSK(c_dskNumberTitle);

            if (!isTitleOnAir)
            {
                dsk.SetOnAir(Convert.ToInt32(false));
                return;
            }
                

            if (!new[] { Modes.None, Modes.FullscreenVideo }.Contains(currentMode))
                MaximizeVideo(new TimeModel(1));

            currentMode = Modes.None;
            lastSwitch = ViewModel.SwitchingViewModel.Modes.VideoFS;

            if (!TitleExternal)
                GetMP(c_mpNumberTitle).SetSource(_BMDSwitcherMediaPlayerSourceType.bmdSwitcherMediaPlayerSourceTypeStill, source);

            dsk.SetMasked(Convert.ToInt32(false));
            // With luma keying, pre-multiplied is written as 0. Fill and cut come either from the
            // external input with no cut (0) or from media player 1 with its key (3010 and 3011).
            dsk.SetPreMultiplied(Convert.ToInt32(!TitleLumaKey));
            dsk.SetInputFill(TitleExternal? ExternalTitleSource : c_mediaPlayers[0]);
            dsk.SetInputCut(TitleExternal ? 0 : c_mediaPlayerKeys[0]);
            dsk.SetOnAir(Convert.ToInt32(true));
        }

        /// <summary>
        /// Reads back the source index loaded in media player 1; the source type is discarded.
        /// </summary>
        public uint GetSelectedTitle()
        {
            var mp = GetMP(c_mpNumberTitle);

            mp.GetSource(out var type, out var source);
            return source;
        }

        /// <summary>
        /// Sets the title key's fill and picks the cut from the parallel lists: 3020 is at index 1
        /// and gives cut 3021, while any source outside c_mediaPlayers gives cut 0. Does nothing
        /// when there is no title key.
        /// </summary>
        private void ChangeTitleSource(long source)
        {
            var dsk = GetDSK(c_dskNumberTitle);

            if (dsk == null)
                return;

            dsk.SetInputFill(source);

            if (c_mediaPlayers.Contains(source))
                dsk.SetInputCut(c_mediaPlayerKeys.ElementAt(c_mediaPlayers.IndexOf(source)));
            else
                dsk.SetInputCut(0);
        }

        /// <summary>
        /// Replays the last mode given to Switch, or VideoFS after a title, with a
        /// default-constructed TimeModel.
        /// </summary>
        public void Refresh() => Switch(lastSwitch, new TimeModel());

        /// <summary>
        /// Sets the masked video window on downstream key 1 straight to its configured place. Top
        /// and bottom sit inside 9 and -9 by the configured margin, so margin 3 gives top 6 and
        /// bottom -6.
        /// </summary>
        void InitVideo()
        {
            var dsk = GetDSK();

            var maskTop = 9 - ConfigStore.Get().GetTopVideoMargin(presAR, _CutBlack);
            var maskBot = -9 + ConfigStore.Get().GetTopVideoMargin(presAR, _CutBlack);
            var left = ConfigStore.Get().GetLeftVideoPos(presAR, _CutBlack, InversePositions);
            var right = ConfigStore.Get().GetRightVideoPos(presAR, _CutBlack, InversePositions);

            dsk.SetMaskBottom(maskBot);
            dsk.SetMaskLeft(left);
            dsk.SetMaskRight(right);
            dsk.SetMaskTop(maskTop);

            InitVideoKey();
        }

        /// <summary>
        /// Places the upstream key's fly position and size from the config at once, then applies
        /// its DVE key settings; it returns early when the mix effect block has no upstream key.
        /// </summary>
        void InitPresentation()
        {
            var key = (IBMDSwitcherKeyFlyParameters)GetUSK();

            if (key == null)
                return;

            key.SetPositionX(ConfigStore.Get().GetFlyX(presAR, _CutBlack, InversePositions));
            key.SetPositionY(ConfigStore.Get().GetFlyY(presAR, _CutBlack));
            key.SetSizeX(ConfigStore.Get().GetFlySizeX(presAR, _CutBlack));
            key.SetSizeY(ConfigStore.Get().GetFlySizeY(presAR, _CutBlack));

            InitPresentationKey();
        }

        /// <summary>
        /// Builds the windowed layout in one step. It windows both keys, loads the background still
        /// into media player 1 and shows that player on program, then puts the video (downstream
        /// key 1) and the presentation (upstream key) on air over it.
        /// </summary>
        void InitDefault()
        {
            var mp = GetMP(c_mpNumberTitle);
            var dsk = GetDSK(c_dskNumberTitle);
            var usk = GetUSK();

            InitVideo();
            InitPresentation();
            MonitorEventsDisabler.DisableEvent("MpSourceChanged");
            mp.SetSource(_BMDSwitcherMediaPlayerSourceType.bmdSwitcherMediaPlayerSourceTypeStill, c_backgroundSource);

            mixEffectBlock1.SetInt(_BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdProgramInput, c_mediaPlayer1);
            dsk.SetOnAir(Convert.ToInt32(true));
            usk.SetOnAir(Convert.ToInt32(true));
        }

        /// <summary>
        /// Makes downstream key 1 a masked key of VideoSource with pre-multiplied and inverse off,
        /// gain 1 and clip 0; the window edges come from InitVideo or ScaleVideo.
        /// </summary>
        void InitVideoKey()
        {
            var dsk = GetDSK();
            dsk.SetInputFill(VideoSource);

            dsk.SetPreMultiplied(Convert.ToInt32(false));
            dsk.SetInverse(Convert.ToInt32(false));
            dsk.SetGain(1.0);
            dsk.SetClip(0.0);
            dsk.SetMasked(Convert.ToInt32(true));
        }

        /// <summary>
        /// Makes the upstream key a DVE key of the presentation source with no shadow or border and
        /// with configured mask edges; position and size are left to InitPresentation or
        /// ScalePresentation.
        /// </summary>
        void InitPresentationKey()
        {
            var key = GetUSK();

            key.SetType(_BMDSwitcherKeyType.bmdSwitcherKeyTypeDVE);
            key.SetInputFill(PresentaionSource);

            var dveKey = (IBMDSwitcherKeyDVEParameters)key;

            dveKey.SetShadow(Convert.ToInt32(false));
            dveKey.SetBorderEnabled(Convert.ToInt32(false));
            dveKey.SetMasked(Convert.ToInt32(true));
            dveKey.SetMaskBottom(ConfigStore.Get().GetFlyMaskBottom(presAR, _CutBlack));
            dveKey.SetMaskTop(ConfigStore.Get().GetFlyMaskTop(presAR, _CutBlack));
            dveKey.SetMaskRight(ConfigStore.Get().GetFlyMaskRight(presAR, _CutBlack));
            dveKey.SetMaskLeft(ConfigStore.Get().GetFlyMaskLeft(presAR, _CutBlack));
        }

        /// <summary>
        /// Grows the video window to full frame over the given time, then puts the video source
        /// itself on program and takes both keys off air.
        /// </summary>
        void MaximizeVideo(TimeModel time)
        {
            ScaleVideo(time, 1);
            Fullscreen(VideoSource);
        }

        /// <summary>
        /// Reverses MaximizeVideo. The keys and media player 1 return first while the video mask is
        /// still at full frame, so the first frame shows the video at full size; then the mask
        /// shrinks back to the window.
        /// </summary>
        void MinimizeVideo(TimeModel time)
        {
            //Finish fs
            InitVideoKey();
            InitPresentation();
            GetUSK().SetOnAir(Convert.ToInt32(true));
            GetDSK().SetOnAir(Convert.ToInt32(true));
            mixEffectBlock1.SetInt(_BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdProgramInput, c_mediaPlayer1);

            ScaleVideo(time, -1);
        }

        /// <summary>
        /// Animates the downstream key mask over time.m_frames steps. dir 1 starts at the
        /// configured window and ends at top 9, bottom -9, left -16 and right 16; dir -1 runs the
        /// other way. For example, margin 4 over 4 frames with dir 1 sets top to 6, 7, 8, then 9.
        /// </summary>
        void ScaleVideo(TimeModel time, int dir)
        {
            if (mixEffectBlock1 == null)
                return;

            var dsk = GetDSK();

            if (dsk == null)
                return;

            // d removes the margin term and the configured edges, so dir -1 starts from the full
            // extents.
            var d = dir > 0 ? 1 : 0;

            var maskTop = 9 - ConfigStore.Get().GetTopVideoMargin(presAR, _CutBlack) * d;
            var maskBot = -9 + ConfigStore.Get().GetTopVideoMargin(presAR, _CutBlack) * d;
            var left = d == 0 ? -16 : ConfigStore.Get().GetLeftVideoPos(presAR, _CutBlack, InversePositions);
            var right = d == 0 ? 16 : ConfigStore.Get().GetRightVideoPos(presAR, _CutBlack, InversePositions);

            var sizeTop = ConfigStore.Get().GetTopVideoMargin(presAR, _CutBlack) / time.m_frames * dir;
            var sizeRight = (16 - ConfigStore.Get().GetRightVideoPos(presAR, _CutBlack, InversePositions)) / time.m_frames * dir;
            var sizeLeft = (-16 - ConfigStore.Get().GetLeftVideoPos(presAR, _CutBlack, InversePositions)) / time.m_frames * dir;

            // With 25 frames, progress rises by 4 per step to 100, with 24 pauses of 40 ms between
            // steps, about one second; a one-frame TimeModel sets the end values at once with no
            // pause.
            float progressNumber = 100f / time.m_frames;
            float progress = 0;

            var frames = time.m_frames;

            while (frames > 0)
            {
                maskTop += sizeTop;
                maskBot -= sizeTop;
                left += sizeLeft;
                right += sizeRight;

                dsk.SetMaskBottom(maskBot);
                dsk.SetMaskLeft(left);
                dsk.SetMaskRight(right);
                dsk.SetMaskTop(maskTop);

                progress += progressNumber;
                OnSwitchingProgress(progress);
                
                if(frames > 1)
                    Thread.Sleep(40); // 1000/25

                frames--;
            }

            // Resets the reported progress once the animation has finished.
            OnSwitchingProgress(0);
        }

        /// <summary>
        /// Grows the presentation to full frame, then puts the presentation source itself on
        /// program and takes both keys off air.
        /// </summary>
        void MaximizePresentation(TimeModel time)
        {
            ScalePresentation(time, 1);
            Fullscreen(PresentaionSource);
        }

        /// <summary>
        /// Reverses MaximizePresentation. The fly is left at full size while the DVE settings, the
        /// video window and both keys come back, then the fly shrinks back to its configured size
        /// and place.
        /// </summary>
        void MinimizePresentation(TimeModel time)
        {
            //Finish fs
            InitPresentationKey();
            InitVideo();
            GetUSK().SetOnAir(Convert.ToInt32(true));
            GetDSK().SetOnAir(Convert.ToInt32(true));
            mixEffectBlock1.SetInt(_BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdProgramInput, c_mediaPlayer1);

            ScalePresentation(time, -1);
        }

        /// <summary>
        /// Steps the upstream key's fly: dir 1 goes from the configured size and position to size 1
        /// at position 0, and dir -1 goes back. For example, configured size 0.5 over 5 frames with
        /// dir 1 adds 0.1 per step, from 0.6 to 1.0.
        /// </summary>
        void ScalePresentation(TimeModel time, int dir)
        {
            if (mixEffectBlock1 == null)
                return;
            var key = GetUSK();

            if (key == null)
                return;

            var kp = (IBMDSwitcherKeyFlyParameters)key;

            if (kp == null)
                return;

            var sizeX = (1 - ConfigStore.Get().GetFlySizeX(presAR, _CutBlack)) / time.m_frames * dir;
            var sizeY = (1 - ConfigStore.Get().GetFlySizeY(presAR, _CutBlack)) / time.m_frames * dir;
            // x and y are per-frame steps subtracted from the position, so with dir -1 they are
            // negative and the position climbs from 0 back to the configured value.
            var x = ConfigStore.Get().GetFlyX(presAR, _CutBlack, InversePositions) / time.m_frames * dir;
            var y = ConfigStore.Get().GetFlyY(presAR, _CutBlack) / time.m_frames * dir;

            var sx = dir > 0 ? ConfigStore.Get().GetFlySizeX(presAR, _CutBlack) : 1;
            var sy = dir > 0 ? ConfigStore.Get().GetFlySizeY(presAR, _CutBlack) : 1;
            var pX = dir > 0 ? ConfigStore.Get().GetFlyX(presAR, _CutBlack, InversePositions) : 0;
            var pY = dir > 0 ? ConfigStore.Get().GetFlyY(presAR, _CutBlack) : 0;

            float progressNumber = 100f / time.m_frames;
            float progress = 0;

            var frames = time.m_frames;

            while (frames > 0)
            {
                sx += sizeX;
                sy += sizeY;
                pX -= x;
                pY -= y;

                kp.SetPositionX(pX);
                kp.SetPositionY(pY);
                kp.SetSizeX(sx);
                kp.SetSizeY(sy);

                progress += progressNumber;
                OnSwitchingProgress(progress);

                if (frames > 1)
                    Thread.Sleep(40); // 1000/25

                frames--;
            }

            OnSwitchingProgress(0);
        }

        /// <summary>
        /// Puts the source straight on program and takes both keys off air; without a downstream
        /// key nothing changes, not even the program input.
        /// </summary>
        void Fullscreen(long source)
        {
            var dsk = GetDSK();

            if (dsk == null)
                return;

            mixEffectBlock1.SetInt(_BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdProgramInput, source);
            GetUSK()?.SetOnAir(Convert.ToInt32(false));
            dsk.SetOnAir(Convert.ToInt32(false));
        }

        /// <summary>
        /// Walks a fresh iterator to the number-th downstream key, counting from 1. It returns null
        /// when there are fewer keys, so GetDSK(3) on a two-key switcher gives null, and GetDSK(0)
        /// also gives null once the iterator runs out.
        /// </summary>
        IBMDSwitcherDownstreamKey GetDSK(int number = c_dskNumberTitle)
        {
            IBMDSwitcherDownstreamKey dsk = null;

            SwitcherAPIHelper.CreateIterator(switcher, out IBMDSwitcherDownstreamKeyIterator dskIterator);

            if (dskIterator == null)
                return null;

            var i = 1;
            while (true)
            {
                dskIterator.Next(out dsk);
                if (dsk == null || i == number) //if there is no more DSK or index is equal to needed number
                    break;
                i++;
            }
            return dsk;
        }

        /// <summary>
        /// Returns the first upstream key of the first mix effect block, or null if it has none;
        /// every presentation step uses this key.
        /// </summary>
        IBMDSwitcherKey GetUSK()
        {
            IntPtr iteratorPtr;
            IBMDSwitcherKey key = null;
            IBMDSwitcherKeyIterator keyIterator = null;

            Guid keyIteratorIID = typeof(IBMDSwitcherKeyIterator).GUID;

            mixEffectBlock1.CreateIterator(ref keyIteratorIID, out iteratorPtr);
            keyIterator = (IBMDSwitcherKeyIterator)Marshal.GetObjectForIUnknown(iteratorPtr);
            Marshal.Release(iteratorPtr);


            if (keyIterator != null)
                keyIterator.Next(out key);


            return key;
        }

        /// <summary>
        /// Same one-based lookup as GetDSK but for media players: 1 is the title player and 2 the
        /// logo player.
        /// </summary>
        IBMDSwitcherMediaPlayer GetMP(int number = c_mpNumberTitle)
        {
            IBMDSwitcherMediaPlayer mp;
            var i = 1;

            SwitcherAPIHelper.CreateIterator(switcher, out IBMDSwitcherMediaPlayerIterator mpIterator);

            if (mpIterator == null)
                return null;
            
            while(true)
            {
                mpIterator.Next(out mp);
                if(mp == null || i == number) //if there is no more MP or index is equal to needed number
                    break;
                i++;
            }

            return mp;
        }

        /* dsk is a List<object> holding one object per DSK
         * mediaPlayerFill - is the matching media player selected as fill or not
         * mediaPlayerKeyCut - is the matching media player key selected as cut or not
         * cutEmpty - is the cut source empty (0) or not
         * inputFill - Fill source
         * inverseKey - InverseKey is enabled or not
         * isOnAir - OnAir or not
         * lumaKeying - Luma key or not
         * The remaining values are fixed: titleIndex and logoIndex index dsk, titleKey and logoKey
         * are the DSK numbers that DskMonitors is keyed by
         */
        public object GetCurrentSetVals()
        {
            // Throws when called before a successful Connect, since GetDSK needs the switcher.
            if (switcher == null)
                throw new InvalidOperationException("Cannot use this operation before switcher is connected.");

            IBMDSwitcherDownstreamKey currentDSK;
            var dskValues = new List<object>();

            int i = 1;
            // GetDSK(i++) passes i and then increments it, so inside the body DSK number i-1 is
            // being read and i-2 is its zero-based position in c_mediaPlayers and
            // c_mediaPlayerKeys. The loop stops at the first number with no key.
            while ((currentDSK = GetDSK(i++)) != null)
            {
                currentDSK.GetInputFill(out var currentFill);
                currentDSK.GetOnAir(out var currentOnAir);
                currentDSK.GetPreMultiplied(out var currentPreMultiplied);
                currentDSK.GetInverse(out var currentInverse);
                currentDSK.GetInputCut(out var currentCut);
                // Pre-multiplied is inverted into lumaKeying, matching how TitleLumaKey writes it.
                dskValues.Add(new { mediaPlayerFill = c_mediaPlayers.GetValue(i-2) == currentFill, mediaPlayerKeyCut = c_mediaPlayerKeys.GetValue(i-2) == currentCut, cutEmpty = currentCut == 0, inputFill = currentFill, inverseKey = Convert.ToBoolean(currentInverse), isOnAir = Convert.ToBoolean(currentOnAir), lumaKeying = !Convert.ToBoolean(currentPreMultiplied) });
            }

            // Index 0 of dsk is the title key (DSK 1) and index 1 is the logo key (DSK 2),
            // following c_dskNumberTitle and c_dskNumberLogo.
            return new { dsk = dskValues, titleIndex = 0, titleKey = 1u, logoIndex = 1, logoKey = 2u };
        }

        /// <summary>
        /// Nothing in this class sets switcher back to null, so a later disconnect shows only
        /// through SwitcherDisconnected.
        /// </summary>
        public bool IsConnected() => switcher != null;
    }
}
