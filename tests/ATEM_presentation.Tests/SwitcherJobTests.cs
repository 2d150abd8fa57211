/*
 * Tests drive PresentModel against a switcher picked by its loopback address and then read the
 * SwitcherDevice state the model left behind. Connect opens a model and fetches the device at the
 * same address. RecordProgress is attached just before the switch under test, so only that
 * switch's SwitchingProgress values are recorded. Most tests first switch to Present with a
 * one-unit TimeModel, so the later switch animates from the split layout. The Close comparer lets
 * mask, size and position values drift slightly, and the assembly attribute runs the tests one at
 * a time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using ATEM_presentation.Model;
using ATEM_presentation.ViewModel;
using BMDSwitcherAPI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ATEM_presentation.Tests
{
    /// <summary>
    /// The jobs' model part, through PresentModel connected to the stand-in switcher as
    /// HomeViewModel connects it. Each test has its own loopback address, so its own switcher,
    /// and reads back what the switcher was told. The SDK's embedded interop types can't cross
    /// into this assembly, so members that name them are reached through dynamic or reflection.
    /// </summary>
    public class SwitcherJobTests
    {
        /// <summary>
        /// An empty string from Connect means success, since a failed connect returns a message
        /// (see the unreachable case below). The device is looked up by the same address string, so
        /// each assertion reads what this model sent. Calling this twice with one address gives two
        /// models on one device, which later tests use to make changes the first model did not
        /// make.
        /// </summary>
        static PresentModel Connect(string address, out SwitcherDevice device)
        {
            var model = new PresentModel();
            Assert.Equal("", model.Connect(IPAddress.Parse(address)));
            device = CBMDSwitcherDiscovery.SwitcherAt(address);
            return model;
        }

        /// <summary>
        /// The returned list keeps filling after this returns, one entry per event in the order
        /// raised, until the test ends.
        /// </summary>
        static List<float> RecordProgress(PresentModel model)
        {
            var progress = new List<float>();
            model.SwitchingProgress += (s, value) => progress.Add(value);
            return progress;
        }

        [Fact]
        public void Connect_LoopbackAnswers_OtherAddressHasNoResponse()
        {
            var model = new PresentModel();
            Assert.Equal("", model.Connect(IPAddress.Parse("127.0.0.4")));
            Assert.True(model.IsConnected());

            var unreachable = new PresentModel();
            Assert.Equal("No response from Switcher", unreachable.Connect(IPAddress.Parse("192.0.2.4")));
            Assert.False(unreachable.IsConnected());
        }

        [Fact]
        public void CurrentValues_AreReadUnderTheNamesTheSwitchingPageReads()
        {
            var model = Connect("127.0.0.17", out var device);
            // Key states are set on the device directly, so the values read back below come from
            // the switcher and not from the model's own writes.
            device.DownstreamKeys[0].SetInputFill(PresentModel.c_input6);
            device.DownstreamKeys[0].SetInverse(1);
            device.DownstreamKeys[1].SetPreMultiplied(1);
            device.DownstreamKeys[1].SetOnAir(1);

            // SwitchingViewModel's constructor reads these through dynamic. From here Mono's binder
            // would load WPF for the ThemeInfo attribute to weigh friend assemblies, so the same
            // names are read by reflection, and each unboxing checks the type dynamic needs.
            object currentValues = model.GetCurrentSetVals();
            // Reads a public property by name. GetProperty returns null for a missing name, so a
            // renamed property fails the test at this call.
            object Read(object values, string name) => values.GetType().GetProperty(name).GetValue(values);
            var dsk = (List<object>)Read(currentValues, "dsk");
            // The title and logo entries map to device keys 0 and 1, while titleKey and logoKey
            // come back as 1 and 2, so key numbers are one higher than the device's array indices.
            var title = dsk[(int)Read(currentValues, "titleIndex")];
            var logo = dsk[(int)Read(currentValues, "logoIndex")];
            uint titleKey = (uint)Read(currentValues, "titleKey");
            uint logoKey = (uint)Read(currentValues, "logoKey");

            // lumaKeying reads as the opposite of PreMultiplied: key 0's flag is never set here
            // and reads true, while key 1, set to 1, reads false.
            Assert.Equal((true, true, PresentModel.c_input6), ((bool)Read(title, "lumaKeying"), (bool)Read(title, "inverseKey"), (long)Read(title, "inputFill")));
            Assert.Equal((true, false), ((bool)Read(logo, "isOnAir"), (bool)Read(logo, "lumaKeying")));
            Assert.Equal((1u, 2u), (titleKey, logoKey));
            // MpMonitors is indexed by the key number, here 1, not by the device index.
            Assert.NotNull(model.MpMonitors[titleKey]);
        }

        [Fact]
        public void SwitchingPage_ListsAvailableInputsStillsAndSelectedTitle()
        {
            var model = Connect("127.0.0.5", out var device);
            // A second model on the same address puts title 6 on air, and the first model still
            // reports 6, so GetSelectedTitle reads the switcher rather than a field of its own
            // model.
            Connect("127.0.0.5", out _).TitleOnAir(true, 6);

            // GetBmdSwitcherInputs returns SDK interop objects; the dynamic call and Activator
            // wrap each in Input without naming their type in this assembly.
            var sources = ((IEnumerable<object>)((dynamic)model).GetBmdSwitcherInputs()).Select(i => (Input)System.Activator.CreateInstance(typeof(Input), i)).ToList();
            // Nine inputs, ids 0 through 8 in order, so each id equals its list index and index 1
            // is Camera 1.
            Assert.Equal(Enumerable.Range(0, 9).Select(i => (long)i), sources.Select(s => s.Id));
            Assert.Equal("Camera 1", sources[1].Name);

            var stills = model.GetStills();
            // Still ids are zero-based while names number from one: index 18 has id 18 and the
            // name "19 - Background".
            Assert.Equal(20, stills.Count);
            Assert.Equal(18u, stills[18].Id);
            Assert.Equal("19 - Background", stills[18].Name);
            Assert.Equal(6u, model.GetSelectedTitle());
        }

        [Fact]
        public void Present_BuildsSplitLayout_AndAnimatesBackFromFullscreenVideo()
        {
            var model = Connect("127.0.0.6", out var device);
            var dsk = device.DownstreamKeys[0];
            var usk = device.MixEffectBlock.UpstreamKey;

            // Only the end state is checked here, so the TimeModel value does not matter to the
            // asserts.
            model.Switch(SwitchingViewModel.Modes.Present, new TimeModel(25));

            Assert.Equal(PresentModel.c_mediaPlayer1, device.MixEffectBlock.ProgramInput);
            Assert.Equal(PresentModel.c_backgroundSource, device.MediaPlayers[0].SourceIndex);
            // In the split layout the program shows media player 1 with the background still; key
            // 0 carries input 1 masked into the video window, and the upstream key carries input 4
            // scaled to 0.65 and shifted right by 5.1.
            Assert.Equal((1, 1, 1, PresentModel.c_input1), (dsk.OnAir, dsk.Masked, usk.OnAir, dsk.InputFill));
            Assert.Equal((5.85, -5.85, -15.5, -6.0), (dsk.MaskTop, dsk.MaskBottom, dsk.MaskLeft, dsk.MaskRight), new Close());
            Assert.Equal(PresentModel.c_input4, usk.InputFill);
            Assert.Equal((0, 0, 1), (usk.Shadow, usk.BorderEnabled, usk.Masked));
            Assert.Equal((0.65, 0.65, 5.1, 0.0), (usk.SizeX, usk.SizeY, usk.PositionX, usk.PositionY), new Close());

            // A one-unit switch to fullscreen video sets the start point; progress is recorded
            // only after it, so just the return animation shows up.
            model.Switch(SwitchingViewModel.Modes.VideoFS, new TimeModel(1));
            var progress = RecordProgress(model);
            model.Switch(SwitchingViewModel.Modes.Present, new TimeModel(4));

            // TimeModel(4) gives four steps of 100 / 4 = 25 each, reported as 25, 50, 75 and 100,
            // then a final 0.
            Assert.Equal(new float[] { 25, 50, 75, 100, 0 }, progress);
            Assert.Equal(PresentModel.c_mediaPlayer1, device.MixEffectBlock.ProgramInput);
            Assert.Equal((1, 1), (dsk.OnAir, usk.OnAir));
            // The animated return ends on the same masks as the direct switch above, within
            // Close's tolerance.
            Assert.Equal((5.85, -5.85, -15.5, -6.0), (dsk.MaskTop, dsk.MaskBottom, dsk.MaskLeft, dsk.MaskRight), new Close());
        }

        [Fact]
        public void VideoFullscreen_GrowsTheVideoWindowThenCutsToTheVideo()
        {
            var model = Connect("127.0.0.7", out var device);
            var dsk = device.DownstreamKeys[0];
            model.Switch(SwitchingViewModel.Modes.Present, new TimeModel(1));
            var progress = RecordProgress(model);

            // The video window's mask grows to the full frame (9, -9, -16, 16) before the program
            // cuts to input 1 and both keys go off air.
            model.Switch(SwitchingViewModel.Modes.VideoFS, new TimeModel(4));

            Assert.Equal(new float[] { 25, 50, 75, 100, 0 }, progress);
            Assert.Equal((9.0, -9.0, -16.0, 16.0), (dsk.MaskTop, dsk.MaskBottom, dsk.MaskLeft, dsk.MaskRight), new Close());
            Assert.Equal(PresentModel.c_input1, device.MixEffectBlock.ProgramInput);
            Assert.Equal((0, 0), (dsk.OnAir, device.MixEffectBlock.UpstreamKey.OnAir));
        }

        [Fact]
        public void PresentationFullscreen_GrowsTheSlidesThenCutsToThem()
        {
            var model = Connect("127.0.0.8", out var device);
            var usk = device.MixEffectBlock.UpstreamKey;
            model.Switch(SwitchingViewModel.Modes.Present, new TimeModel(1));
            var progress = RecordProgress(model);

            // The slides grow to size 1 at position 0 before the program cuts to input 4 and both
            // keys go off air.
            model.Switch(SwitchingViewModel.Modes.PresentFS, new TimeModel(4));

            Assert.Equal(new float[] { 25, 50, 75, 100, 0 }, progress);
            Assert.Equal((1.0, 1.0, 0.0, 0.0), (usk.SizeX, usk.SizeY, usk.PositionX, usk.PositionY), new Close());
            Assert.Equal(PresentModel.c_input4, device.MixEffectBlock.ProgramInput);
            Assert.Equal((0, 0), (device.DownstreamKeys[0].OnAir, usk.OnAir));
        }

        [Fact]
        public void Change_RebuildsTheLayoutWithTheCurrentSettings()
        {
            var model = Connect("127.0.0.9", out var device);
            var dsk = device.DownstreamKeys[0];
            var usk = device.MixEffectBlock.UpstreamKey;
            model.Switch(SwitchingViewModel.Modes.Present, new TimeModel(1));

            // Refresh is called after all three settings change, so the rebuilt layout uses them
            // together. With 4:3 the slides' key is 0.75 wide, moves to 6.3 and is masked by 4 on
            // each side, while the video window's right mask moves from -6.0 to -3.5.
            model.Ratio = PresentModel.PresentationRatio.R4x3;
            model.VideoSource = PresentModel.c_input2;
            model.PresentaionSource = PresentModel.c_input3;
            model.Refresh();

            Assert.Equal((PresentModel.c_input2, PresentModel.c_input3), (dsk.InputFill, usk.InputFill));
            Assert.Equal((6.8, -6.8, -15.5, -3.5), (dsk.MaskTop, dsk.MaskBottom, dsk.MaskLeft, dsk.MaskRight), new Close());
            Assert.Equal((0.75, 6.3, 4.0, 4.0), (usk.SizeX, usk.PositionX, usk.MaskLeft, usk.MaskRight), new Close());
        }

        [Fact]
        public void Title_GoesOnAirFromAStill_AndFollowsLumaInverseAndExternalSource()
        {
            var model = Connect("127.0.0.10", out var device);
            var dsk = device.DownstreamKeys[0];
            var player = device.MediaPlayers[0];
            model.Switch(SwitchingViewModel.Modes.Present, new TimeModel(1));
            // The title source is set before the title goes on air, so TitleOnAir loads still 5
            // into media player 1 and cuts the program to fullscreen video on input 1.
            model.TitleSource = 5;

            model.TitleOnAir(true);
            Assert.Equal(PresentModel.c_input1, device.MixEffectBlock.ProgramInput);
            Assert.Equal(5u, player.SourceIndex);
            Assert.Equal((1, 0, 1), (dsk.OnAir, dsk.Masked, dsk.PreMultiplied));
            Assert.Equal((PresentModel.c_mediaPlayer1, PresentModel.c_mediaPlayer1Key), (dsk.InputFill, dsk.InputCut));

            // These apply at once while the title is on air: luma keying clears PreMultiplied and
            // inverse sets Inverse.
            model.TitleLumaKey = true;
            model.TitleInverseKey = true;
            Assert.Equal((0, 1), (dsk.PreMultiplied, dsk.Inverse));

            // With the external title on, key 0 takes input 6 as fill and 0 as cut, and a new
            // TitleSource of 7 leaves media player 1 on still 5.
            model.ExternalTitleSource = PresentModel.c_input6;
            model.TitleExternal = true;
            model.TitleSource = 7;
            Assert.Equal((PresentModel.c_input6, 0L, 5u), (dsk.InputFill, dsk.InputCut, player.SourceIndex));

            // Once external is off, setting TitleSource again puts the media player and its key
            // back on key 0 and loads still 7.
            model.TitleExternal = false;
            model.TitleSource = 7;
            Assert.Equal((PresentModel.c_mediaPlayer1, PresentModel.c_mediaPlayer1Key, 7u), (dsk.InputFill, dsk.InputCut, player.SourceIndex));

            model.TitleOnAir(false);
            Assert.Equal(0, dsk.OnAir);
        }

        [Fact]
        public void TitleButton_PutsTheSelectedStillOnAirOverFullscreenVideo()
        {
            var model = Connect("127.0.0.11", out var device);
            var dsk = device.DownstreamKeys[0];
            model.Switch(SwitchingViewModel.Modes.Present, new TimeModel(1));

            // One call selects still 3 and reaches the same on-air state as TitleOnAir, with the
            // upstream key taken off air.
            model.SwitchTitle(3);

            Assert.Equal(PresentModel.c_input1, device.MixEffectBlock.ProgramInput);
            Assert.Equal(0, device.MixEffectBlock.UpstreamKey.OnAir);
            Assert.Equal(3u, device.MediaPlayers[0].SourceIndex);
            Assert.Equal((1, 0, 1, PresentModel.c_mediaPlayer1), (dsk.OnAir, dsk.Masked, dsk.PreMultiplied, dsk.InputFill));
        }

        [Fact]
        public void Logo_GoesOnAirOnTheSecondKeyFromStill19()
        {
            var model = Connect("127.0.0.12", out var device);
            var dsk = device.DownstreamKeys[1];

            // The logo uses the second key and media player 2; key 0 stays off air throughout.
            model.LogoOnAir(true);
            Assert.Equal(PresentModel.c_logoSource, device.MediaPlayers[1].SourceIndex);
            Assert.Equal((1, 0, 1), (dsk.OnAir, dsk.Masked, dsk.PreMultiplied));
            Assert.Equal((PresentModel.c_mediaPlayer2, PresentModel.c_mediaPlayer2Key), (dsk.InputFill, dsk.InputCut));
            Assert.Equal(0, device.DownstreamKeys[0].OnAir);

            model.LogoOnAir(false);
            Assert.Equal(0, dsk.OnAir);
        }

        [Fact]
        public void Settings_AreSavedToCache_AndInversePositionsRebuildsTheSplit()
        {
            // ConfigStore is internal, and Mono can't weigh the program's friend assemblies (it
            // would load WPF for the ThemeInfo attribute), so it is called by reflection.
            var store = typeof(PresentModel).Assembly.GetType("ATEM_presentation.Model.ConfigStore").GetMethod("Get").Invoke(null, null);
            // The setting path reaches the element written to cache.dat, which SaveCacheValues
            // writes in the working directory where the test reads it back.
            store.GetType().GetMethod("SetCacheValue").Invoke(store, new object[] { "/Settings/Presentation/VideoSource", "7" });
            store.GetType().GetMethod("SaveCacheValues").Invoke(store, null);
            Assert.Contains("<VideoSource>7</VideoSource>", File.ReadAllText("cache.dat"));

            var model = Connect("127.0.0.13", out var device);
            model.Switch(SwitchingViewModel.Modes.Present, new TimeModel(1));
            // Setting InversePositions rebuilds the split at once, mirroring it: key 0's left and
            // right masks go from -15.5 and -6.0 to 6.0 and 15.5, and the slides move from 5.1 to
            // -5.1.
            model.InversePositions = true;

            var dsk = device.DownstreamKeys[0];
            Assert.Equal((6.0, 15.5), (dsk.MaskLeft, dsk.MaskRight), new Close());
            // The last argument compares to six decimals, matching Close.
            Assert.Equal(-5.1, device.MixEffectBlock.UpstreamKey.PositionX, 6);
        }

        [Fact]
        public void ExternalTitle_GoesLiveOverFullscreenVideo_AndFollowsItsSource()
        {
            var model = Connect("127.0.0.15", out var device);
            var dsk = device.DownstreamKeys[0];
            model.Switch(SwitchingViewModel.Modes.Present, new TimeModel(1));
            model.ExternalTitleSource = PresentModel.c_input6;

            // Going live cuts the program to fullscreen video on input 1 and shows the external
            // source unmasked on key 0; later source changes reach the key while it is live.
            model.SetExternalTitleLive(true);
            Assert.Equal(PresentModel.c_input1, device.MixEffectBlock.ProgramInput);
            Assert.Equal((1, 0, 1, PresentModel.c_input6), (dsk.OnAir, dsk.Masked, dsk.PreMultiplied, dsk.InputFill));

            model.ExternalTitleSource = PresentModel.c_input7;
            Assert.Equal(PresentModel.c_input7, dsk.InputFill);

            model.SetExternalTitleLive(false);
            Assert.Equal(0, dsk.OnAir);

            // A switch takes the external title off the books, so its source no longer fills the
            // split layout's video window.
            model.SetExternalTitleLive(true);
            model.Switch(SwitchingViewModel.Modes.Present, new TimeModel(1));
            model.ExternalTitleSource = PresentModel.c_input8;
            Assert.Equal(PresentModel.c_input1, dsk.InputFill);
        }

        [Fact]
        public void Monitors_ReportChangesMadeOnTheSwitcher_ButNotTheProgramsOwn()
        {
            // The five monitor events are enabled by name before connecting; the 1000 is passed as
            // given.
            foreach (var name in new[] { "DskOnAirChanged", "DskPreMultipliedChanged", "DskInputFillChanged", "DskInverseChanged", "MpSourceChanged" })
                MonitorEventsDisabler.EnableEvent(name, 1000);
            var model = Connect("127.0.0.16", out _);
            var seen = new List<object>();
            // DskMonitors[1] watches the title key and MpMonitors[1] its media player, using the
            // one-based key numbers seen above.
            var title = model.DskMonitors[1];
            title.OnAirChanged += (s, a) => seen.Add(a);
            title.PreMultipliedChanged += (s, a) => seen.Add(a);
            title.InputFillChanged += (s, a) => seen.Add(a);
            title.InverseChanged += (s, a) => seen.Add(a);
            model.MpMonitors[1].SourceChanged += (s, a) => seen.Add(a);

            // A change made through the watching model itself raises none of these events.
            model.SetExternalTitleLive(true);
            Assert.Empty(seen);

            // A second model on the same address changes the switcher. Only values that differ
            // from what the first model left are seen: source 4, fill media player 1, inverse
            // true, on-air false. Going on air again and PreMultiplied 1 match the external
            // title's state, so they raise nothing.
            var second = Connect("127.0.0.16", out _);
            second.TitleSource = 4;
            second.TitleOnAir(true);
            second.TitleInverseKey = true;
            second.TitleOnAir(false);
            Assert.Equal(new object[] { 4u, PresentModel.c_mediaPlayer1, true, false }, seen);
        }

        /// <summary>
        /// Compares the switcher's doubles to six decimals, since animation steps add up.
        /// </summary>
        class Close : IEqualityComparer<(double, double, double, double)>, IEqualityComparer<(double, double)>
        {
            /// <summary>
            /// The four values are compared as two pairs, each within 1e-6.
            /// </summary>
            public bool Equals((double, double, double, double) x, (double, double, double, double) y) =>
                Equals((x.Item1, x.Item2), (y.Item1, y.Item2)) && Equals((x.Item3, x.Item4), (y.Item3, y.Item4));
            public bool Equals((double, double) x, (double, double) y) =>
                System.Math.Abs(x.Item1 - y.Item1) < 1e-6 && System.Math.Abs(x.Item2 - y.Item2) < 1e-6;
            /// <summary>
            /// A constant hash keeps near-equal tuples from being told apart by hash before Equals
            /// is called.
            /// </summary>
            public int GetHashCode((double, double, double, double) obj) => 0;
            public int GetHashCode((double, double) obj) => 0;
        }
    }
}
