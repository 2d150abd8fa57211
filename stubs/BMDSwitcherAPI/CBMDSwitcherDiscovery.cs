// Stand-in for the ATEM switcher and its COM SDK, a device that is not here: a switcher kept in
// memory that stores what it is told, reads it back and calls the registered callbacks, so the
// program's switcher code runs. Only the members that the program calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;

namespace BMDSwitcherAPI
{
    /// <summary>
    /// Connects to the stand-in switcher. A loopback address (this machine) answers with the
    /// switcher that stands at that address for the life of the process; any other address gives
    /// no response. No network traffic.
    /// </summary>
    public class CBMDSwitcherDiscovery : IBMDSwitcherDiscovery
    {
        private static readonly Dictionary<string, SwitcherDevice> s_switchers = new Dictionary<string, SwitcherDevice>();

        public void ConnectTo(string deviceAddress, out IBMDSwitcher switcherDevice, out _BMDSwitcherConnectToFailure failReason)
        {
            switcherDevice = null;
            failReason = 0;
            if (!IPAddress.TryParse(deviceAddress, out IPAddress address) || !IPAddress.IsLoopback(address))
            {
                failReason = _BMDSwitcherConnectToFailure.bmdSwitcherConnectToFailureNoResponse;
                throw new COMException("No response from " + deviceAddress);
            }
            switcherDevice = SwitcherAt(deviceAddress);
        }

        /// <summary>
        /// The switcher that stands at the address, as every connection to it sees it; tests read
        /// through it what the program told the switcher.
        /// </summary>
        public static SwitcherDevice SwitcherAt(string deviceAddress)
        {
            lock (s_switchers)
            {
                if (!s_switchers.TryGetValue(deviceAddress, out SwitcherDevice device))
                    s_switchers.Add(deviceAddress, device = new SwitcherDevice());
                return device;
            }
        }
    }

    /// <summary>
    /// One mix effect block with one upstream key, two downstream keys, two media players, a
    /// media pool of 20 stills and the inputs black, 1-8 and the media players' fill and key.
    /// </summary>
    public class SwitcherDevice : IBMDSwitcher, IBMDSwitcherMediaPool, IBMDSwitcherStills
    {
        public SwitcherMixEffectBlock MixEffectBlock { get; } = new SwitcherMixEffectBlock();
        public List<SwitcherDownstreamKey> DownstreamKeys { get; } = new List<SwitcherDownstreamKey> { new SwitcherDownstreamKey(), new SwitcherDownstreamKey() };
        public List<SwitcherMediaPlayer> MediaPlayers { get; } = new List<SwitcherMediaPlayer> { new SwitcherMediaPlayer(), new SwitcherMediaPlayer() };
        public List<SwitcherInput> Inputs { get; } = new List<SwitcherInput>();
        public List<string> Stills { get; } = Enumerable.Range(1, 18).Select(i => "Title " + i).Concat(new[] { "Background", "Logo" }).ToList();
        public List<IBMDSwitcherCallback> Callbacks { get; } = new List<IBMDSwitcherCallback>();

        public SwitcherDevice()
        {
            // 0x0D and 0x4D are the availabilities of a camera input; the media player sources
            // report another one.
            Inputs.Add(new SwitcherInput(0, "Black", (_BMDSwitcherInputAvailability)0x0D));
            for (int i = 1; i <= 8; i++)
                Inputs.Add(new SwitcherInput(i, "Camera " + i, (_BMDSwitcherInputAvailability)(i % 2 == 0 ? 0x4D : 0x0D)));
            foreach (long id in new long[] { 3010, 3011, 3020, 3021 })
                Inputs.Add(new SwitcherInput(id, "Media Player " + id, (_BMDSwitcherInputAvailability)0x07));
        }

        public void CreateIterator(ref Guid iid, out IntPtr ppv)
        {
            if (iid == typeof(IBMDSwitcherMixEffectBlockIterator).GUID)
                ppv = SwitcherIterator.Create(MixEffectBlock);
            else if (iid == typeof(IBMDSwitcherDownstreamKeyIterator).GUID)
                ppv = SwitcherIterator.Create(DownstreamKeys.ToArray());
            else if (iid == typeof(IBMDSwitcherMediaPlayerIterator).GUID)
                ppv = SwitcherIterator.Create(MediaPlayers.ToArray());
            else if (iid == typeof(IBMDSwitcherInputIterator).GUID)
                ppv = SwitcherIterator.Create(Inputs.ToArray());
            else
                throw new COMException("No such iterator", unchecked((int)0x80004002));
        }

        public void AddCallback(IBMDSwitcherCallback callback) => Callbacks.Add(callback);

        public void GetStills(out IBMDSwitcherStills stills) => stills = this;

        public void GetCount(out uint count) => count = (uint)Stills.Count;

        public void GetName(uint index, out string name) => name = Stills[(int)index];
    }

    /// <summary>
    /// A fresh iterator over the items it was made with; Next gives null past the last one. It is
    /// handed out as an IUnknown pointer, as the SDK does.
    /// </summary>
    public class SwitcherIterator : IBMDSwitcherMixEffectBlockIterator, IBMDSwitcherKeyIterator, IBMDSwitcherDownstreamKeyIterator,
        IBMDSwitcherMediaPlayerIterator, IBMDSwitcherInputIterator
    {
        private readonly Queue<object> m_items;

        private SwitcherIterator(object[] items)
        {
            m_items = new Queue<object>(items);
        }

        public static IntPtr Create(params object[] items) => Marshal.GetIUnknownForObject(new SwitcherIterator(items));

        private T Next<T>() where T : class => m_items.Count > 0 ? (T)m_items.Dequeue() : null;

        void IBMDSwitcherMixEffectBlockIterator.Next(out IBMDSwitcherMixEffectBlock mixEffectBlock) => mixEffectBlock = Next<IBMDSwitcherMixEffectBlock>();

        void IBMDSwitcherKeyIterator.Next(out IBMDSwitcherKey key) => key = Next<IBMDSwitcherKey>();

        void IBMDSwitcherDownstreamKeyIterator.Next(out IBMDSwitcherDownstreamKey downstreamKey) => downstreamKey = Next<IBMDSwitcherDownstreamKey>();

        void IBMDSwitcherMediaPlayerIterator.Next(out IBMDSwitcherMediaPlayer mediaPlayer) => mediaPlayer = Next<IBMDSwitcherMediaPlayer>();

        void IBMDSwitcherInputIterator.Next(out IBMDSwitcherInput input) => input = Next<IBMDSwitcherInput>();
    }
}
