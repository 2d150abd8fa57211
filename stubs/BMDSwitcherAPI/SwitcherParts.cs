// Stand-in for the ATEM switcher and its COM SDK: the parts of the in-memory switcher behind
// CBMDSwitcherDiscovery. Each set stores its value, each get returns it, and the downstream keys
// and media players call their callbacks when a set changes a value.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BMDSwitcherAPI
{
    /// <summary>
    /// Keeps the integer properties set on it, the program input among them.
    /// </summary>
    public class SwitcherMixEffectBlock : IBMDSwitcherMixEffectBlock
    {
        private readonly Dictionary<_BMDSwitcherMixEffectBlockPropertyId, long> m_ints = new Dictionary<_BMDSwitcherMixEffectBlockPropertyId, long>();

        public SwitcherUpstreamKey UpstreamKey { get; } = new SwitcherUpstreamKey();
        /// <summary>
        /// This throws KeyNotFoundException until SetInt has stored the program input, while a real
        /// switcher always reports the input it has on program.
        /// </summary>
        public long ProgramInput => m_ints[_BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdProgramInput];

        public void CreateIterator(ref Guid iid, out IntPtr ppv)
        {
            if (iid != typeof(IBMDSwitcherKeyIterator).GUID)
                throw new COMException("No such iterator", unchecked((int)0x80004002));
            ppv = SwitcherIterator.Create(UpstreamKey);
        }

        public void SetInt(_BMDSwitcherMixEffectBlockPropertyId propertyId, long value) => m_ints[propertyId] = value;
    }

    /// <summary>
    /// The upstream key with its fly and DVE parameters.
    /// </summary>
    public class SwitcherUpstreamKey : IBMDSwitcherKey, IBMDSwitcherKeyFlyParameters, IBMDSwitcherKeyDVEParameters
    {
        public _BMDSwitcherKeyType Type { get; private set; }
        public long InputFill { get; private set; }
        public int OnAir { get; private set; }
        public double SizeX { get; private set; }
        public double SizeY { get; private set; }
        public double PositionX { get; private set; }
        public double PositionY { get; private set; }
        public int Shadow { get; private set; }
        public int BorderEnabled { get; private set; }
        public int Masked { get; private set; }
        public double MaskTop { get; private set; }
        public double MaskBottom { get; private set; }
        public double MaskLeft { get; private set; }
        public double MaskRight { get; private set; }

        public void SetType(_BMDSwitcherKeyType type) => Type = type;
        public void SetInputFill(long input) => InputFill = input;
        public void SetOnAir(int onAir) => OnAir = onAir;
        public void SetSizeX(double multiplierX) => SizeX = multiplierX;
        public void SetSizeY(double multiplierY) => SizeY = multiplierY;
        public void SetPositionX(double offsetX) => PositionX = offsetX;
        public void SetPositionY(double offsetY) => PositionY = offsetY;
        public void SetShadow(int shadowOn) => Shadow = shadowOn;
        public void SetBorderEnabled(int borderOn) => BorderEnabled = borderOn;
        public void SetMasked(int maskEnabled) => Masked = maskEnabled;
        public void SetMaskTop(double top) => MaskTop = top;
        public void SetMaskBottom(double bottom) => MaskBottom = bottom;
        public void SetMaskLeft(double left) => MaskLeft = left;
        public void SetMaskRight(double right) => MaskRight = right;
    }

    public class SwitcherDownstreamKey : IBMDSwitcherDownstreamKey
    {
        private readonly List<IBMDSwitcherDownstreamKeyCallback> m_callbacks = new List<IBMDSwitcherDownstreamKeyCallback>();

        public long InputCut { get; private set; }
        public long InputFill { get; private set; }
        public int OnAir { get; private set; }
        public int PreMultiplied { get; private set; }
        public double Clip { get; private set; }
        public double Gain { get; private set; }
        public int Inverse { get; private set; }
        public int Masked { get; private set; }
        public double MaskTop { get; private set; }
        public double MaskBottom { get; private set; }
        public double MaskLeft { get; private set; }
        public double MaskRight { get; private set; }

        public void GetInputCut(out long input) => input = InputCut;
        public void SetInputCut(long input) => Set(InputCut, input, v => InputCut = v, _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeInputCutChanged);
        public void GetInputFill(out long input) => input = InputFill;
        public void SetInputFill(long input) => Set(InputFill, input, v => InputFill = v, _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeInputFillChanged);
        public void GetOnAir(out int onAir) => onAir = OnAir;
        public void SetOnAir(int onAir) => Set(OnAir, onAir, v => OnAir = v, _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeOnAirChanged);
        public void GetPreMultiplied(out int preMultiplied) => preMultiplied = PreMultiplied;
        public void SetPreMultiplied(int preMultiplied) => Set(PreMultiplied, preMultiplied, v => PreMultiplied = v, _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypePreMultipliedChanged);
        public void SetClip(double clip) => Set(Clip, clip, v => Clip = v, _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeClipChanged);
        public void SetGain(double gain) => Set(Gain, gain, v => Gain = v, _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeGainChanged);
        public void GetInverse(out int inverse) => inverse = Inverse;
        public void SetInverse(int inverse) => Set(Inverse, inverse, v => Inverse = v, _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeInverseChanged);
        public void SetMasked(int maskEnabled) => Set(Masked, maskEnabled, v => Masked = v, _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeMaskedChanged);
        public void SetMaskTop(double top) => Set(MaskTop, top, v => MaskTop = v, _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeMaskTopChanged);
        public void SetMaskBottom(double bottom) => Set(MaskBottom, bottom, v => MaskBottom = v, _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeMaskBottomChanged);
        public void SetMaskLeft(double left) => Set(MaskLeft, left, v => MaskLeft = v, _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeMaskLeftChanged);
        public void SetMaskRight(double right) => Set(MaskRight, right, v => MaskRight = v, _BMDSwitcherDownstreamKeyEventType.bmdSwitcherDownstreamKeyEventTypeMaskRightChanged);

        public void AddCallback(IBMDSwitcherDownstreamKeyCallback callback)
        {
            lock (m_callbacks)
                m_callbacks.Add(callback);
        }

        /// <summary>
        /// Stores a changed value and tells every callback on the caller's thread; an unchanged
        /// value is not reported.
        /// </summary>
        private void Set<T>(T current, T value, Action<T> store, _BMDSwitcherDownstreamKeyEventType eventType)
        {
            if (EqualityComparer<T>.Default.Equals(current, value))
                return;
            store(value);
            IBMDSwitcherDownstreamKeyCallback[] callbacks;
            lock (m_callbacks)
                callbacks = m_callbacks.ToArray();
            foreach (var callback in callbacks)
                callback.Notify(eventType);
        }
    }

    public class SwitcherMediaPlayer : IBMDSwitcherMediaPlayer
    {
        private readonly List<IBMDSwitcherMediaPlayerCallback> m_callbacks = new List<IBMDSwitcherMediaPlayerCallback>();

        public _BMDSwitcherMediaPlayerSourceType SourceType { get; private set; }
        public uint SourceIndex { get; private set; }

        public void GetSource(out _BMDSwitcherMediaPlayerSourceType type, out uint index)
        {
            type = SourceType;
            index = SourceIndex;
        }

        /// <summary>
        /// Tells the callbacks, on the caller's thread, only when the source changes.
        /// </summary>
        public void SetSource(_BMDSwitcherMediaPlayerSourceType type, uint index)
        {
            if (type == SourceType && index == SourceIndex)
                return;
            SourceType = type;
            SourceIndex = index;
            IBMDSwitcherMediaPlayerCallback[] callbacks;
            lock (m_callbacks)
                callbacks = m_callbacks.ToArray();
            foreach (var callback in callbacks)
                callback.SourceChanged();
        }

        public void AddCallback(IBMDSwitcherMediaPlayerCallback callback)
        {
            lock (m_callbacks)
                m_callbacks.Add(callback);
        }
    }

    public class SwitcherInput : IBMDSwitcherInput
    {
        public long Id { get; }
        public string LongName { get; }
        public _BMDSwitcherInputAvailability Availability { get; }

        public SwitcherInput(long id, string longName, _BMDSwitcherInputAvailability availability)
        {
            Id = id;
            LongName = longName;
            Availability = availability;
        }

        public void GetInputAvailability(out _BMDSwitcherInputAvailability availability) => availability = Availability;
        public void GetLongName(out string name) => name = LongName;
        public void GetInputId(out long inputId) => inputId = Id;
    }
}
