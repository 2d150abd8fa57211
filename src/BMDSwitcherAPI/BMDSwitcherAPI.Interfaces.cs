/*
 * Declares the managed views of the switcher's native COM interfaces that the program either calls
 * into or implements. Discovery's ConnectTo yields a switcher. CreateIterator on the switcher or
 * on a mix effect block returns a raw iterator pointer, and each iterator's Next hands out one
 * input, key, downstream key, media player or block per call. Callback interfaces run the other
 * way: managed objects passed to AddCallback are called from native code with an event enum. Every
 * method returns void, so the runtime turns a failing HRESULT into an exception, and
 * TypeIdentifier makes each interface equivalent to any other declaration with the same Guid.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BMDSwitcherAPI
{
    /// <summary>
    /// The Guid is the native interface id, and SwitcherAPIHelper passes the iterator's GUID as the iid.
    /// The interface derives only from IUnknown, so each method takes a vtable slot in declaration
    /// order. Reordering, inserting or removing a method makes calls land on a different native
    /// function.
    /// </summary>
    [ComImport]
    [Guid("3D480E2F-3CF4-474B-92E7-B7907EE83B41")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBMDSwitcher
    {
        /// <summary>
        /// Returning a raw pointer rather than a typed interface lets one method serve every
        /// iterator kind. The pointer carries a COM reference that the caller owns, and the caller
        /// must release it once a runtime wrapper exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateIterator([In] ref Guid iid, out IntPtr ppv);

        /// <summary>
        /// The managed callback object is exposed to native code through a COM callable wrapper,
        /// and native code then invokes Notify on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddCallback([In] [MarshalAs(UnmanagedType.Interface)] IBMDSwitcherCallback callback);
    }

    /// <summary>
    /// Managed code implements this interface, not the switcher, and the Guid is what native code
    /// queries the passed object for.
    /// </summary>
    [ComImport]
    [Guid("EE50FC2C-D0D7-42D6-965A-57498CECC1F6")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBMDSwitcherCallback
    {
        /// <summary>
        /// The video mode arrives with every event, whatever the event type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Notify([In] _BMDSwitcherEventType eventType, [In] _BMDSwitcherVideoMode coreVideoMode);
    }

    [ComImport]
    [Guid("2CEFAB87-89E6-442F-A4F6-8FE63A50E17E")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBMDSwitcherDiscovery
    {
        /// <summary>
        /// The address goes out as a BSTR that the marshaller allocates and frees around the call.
        /// A failing HRESULT throws instead of returning, so the caller reads failReason only after
        /// a call that itself succeeded.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ConnectTo([In] [MarshalAs(UnmanagedType.BStr)] string deviceAddress, [MarshalAs(UnmanagedType.Interface)] out IBMDSwitcher switcherDevice, out _BMDSwitcherConnectToFailure failReason);
    }

    /// <summary>
    /// Input identifiers cross as 64-bit longs, the same type IBMDSwitcherInput.GetInputId yields,
    /// so an id read there can go to SetInputCut or SetInputFill unchanged.
    /// </summary>
    [ComImport]
    [Guid("E6E4F204-712C-4D59-848D-926B14BEF353")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifier]
    public interface IBMDSwitcherDownstreamKey
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetInputCut(out long input);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetInputCut([In] long input);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetInputFill(out long input);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetInputFill([In] long input);

        /// <summary>
        /// The on-air, premultiplied, inverse and masked states are plain 32-bit ints rather than
        /// bool, so no bool conversion happens in either direction.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetOnAir(out int onAir);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetOnAir([In] int onAir);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPreMultiplied(out int preMultiplied);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetPreMultiplied([In] int preMultiplied);

        /// <summary>
        /// No range is checked on the managed side, so an unacceptable clip, gain or mask value
        /// shows up only if the native call fails, which then throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetClip([In] double clip);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetGain([In] double gain);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetInverse(out int inverse);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetInverse([In] int inverse);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMasked([In] int maskEnabled);

        /// <summary>
        /// The four mask edges are set with one call each, so a mask changes edge by edge rather
        /// than in a single step.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMaskTop([In] double top);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMaskBottom([In] double bottom);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMaskLeft([In] double left);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMaskRight([In] double right);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddCallback([In] [MarshalAs(UnmanagedType.Interface)] IBMDSwitcherDownstreamKeyCallback callback);
    }

    [ComImport]
    [Guid("0C7D4DE3-E7D1-4062-86B4-9F82F7BB346D")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBMDSwitcherDownstreamKeyCallback
    {
        /// <summary>
        /// Only the event type arrives, so any changed value has to be read back through the
        /// downstream key itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Notify([In] _BMDSwitcherDownstreamKeyEventType eventType);
    }

    [ComImport]
    [Guid("F2968750-709B-42C8-B450-92CA2B065D14")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBMDSwitcherDownstreamKeyIterator
    {
        /// <summary>
        /// Each call hands out the next item. Only failure HRESULTs become exceptions, so any
        /// success code returns normally with whatever the native side wrote to the out value, and
        /// the caller has to judge the end of the list from that value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Next([MarshalAs(UnmanagedType.Interface)] out IBMDSwitcherDownstreamKey downstreamKey);
    }

    [ComImport]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0B182DF9-3732-4B1C-921B-C3B914AD441F")]
    public interface IBMDSwitcherInput
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetInputAvailability(out _BMDSwitcherInputAvailability availability);

        /// <summary>
        /// The marshaller converts the native BSTR to a managed string and frees it, so the caller
        /// holds no native memory afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetLongName([MarshalAs(UnmanagedType.BStr)] out string name);

        /// <summary>
        /// This long is the input id that SetInputCut and SetInputFill on the key interfaces take.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetInputId(out long inputId);
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("275E9888-2F65-4B2E-9434-1937A72B9EC4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBMDSwitcherInputIterator
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Next([MarshalAs(UnmanagedType.Interface)] out IBMDSwitcherInput input);
    }

    /// <summary>
    /// Unlike the downstream key, this interface exposes only setters, so a key's state can't be
    /// read back through it.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A41B54B5-0D52-44D5-ACE5-9B94B0AF2A0B")]
    public interface IBMDSwitcherKey
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetType([In] _BMDSwitcherKeyType type);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetInputFill([In] long input);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetOnAir([In] int onAir);
    }

    [ComImport]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("1972E4DF-1D5F-4C4E-A79B-E5A6E8CE1511")]
    public interface IBMDSwitcherKeyCallback
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Notify([In] _BMDSwitcherKeyEventType eventType);
    }

    /// <summary>
    /// The key-parameter callbacks share one Notify shape that differs only in the enum type and
    /// the Guid, so one class can implement several of them as Notify overloads.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("FE3F97EC-5F2D-4E47-AA7A-38962F9CB3CE")]
    [TypeIdentifier]
    public interface IBMDSwitcherKeyChromaParametersCallback
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Notify([In] _BMDSwitcherKeyChromaParametersEventType eventType);
    }

    [ComImport]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("92AA5433-70FB-423D-9435-646D171C9D82")]
    public interface IBMDSwitcherKeyDVEParameters
    {
        /// <summary>
        /// Shadow, border and masked flags cross as 32-bit ints, with 0 meaning off.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetShadow([In] int shadowOn);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetBorderEnabled([In] int borderOn);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMasked([In] int maskEnabled);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMaskTop([In] double top);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMaskBottom([In] double bottom);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMaskLeft([In] double left);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMaskRight([In] double right);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifier]
    [Guid("E437655F-32BB-4652-BA77-4083B435566A")]
    public interface IBMDSwitcherKeyDVEParametersCallback
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Notify([In] _BMDSwitcherKeyDVEParametersEventType eventType);
    }

    [ComImport]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("36CD0B7F-E52E-4D94-ADF5-EEDCA6BCDF82")]
    public interface IBMDSwitcherKeyFlyParameters
    {
        /// <summary>
        /// X and Y are set in separate calls, and each takes a double with no check on the managed
        /// side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetSizeX([In] double multiplierX);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetSizeY([In] double multiplierY);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetPositionX([In] double offsetX);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetPositionY([In] double offsetY);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A9D6543D-0447-4048-B5AD-806622B9BF1A")]
    [TypeIdentifier]
    public interface IBMDSwitcherKeyFlyParametersCallback
    {
        /// <summary>
        /// keyFrame names the fly key frame the event refers to, alongside the event type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Notify([In] _BMDSwitcherKeyFlyParametersEventType eventType, [In] _BMDSwitcherFlyKeyFrame keyFrame);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("ECC57473-0993-444F-B3CF-ED593CA25B09")]
    [TypeIdentifier]
    public interface IBMDSwitcherKeyIterator
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Next([MarshalAs(UnmanagedType.Interface)] out IBMDSwitcherKey key);
    }

    [ComImport]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("AB31E347-5177-4595-8E52-650BF9B08B7F")]
    public interface IBMDSwitcherKeyLumaParametersCallback
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Notify([In] _BMDSwitcherKeyLumaParametersEventType eventType);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifier]
    [Guid("FBF24499-06EB-4C54-BE92-21C403C1093C")]
    public interface IBMDSwitcherKeyPatternParametersCallback
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Notify([In] _BMDSwitcherKeyPatternParametersEventType eventType);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B5240E1F-CE0A-4C38-9FAB-D7FAC227205A")]
    [TypeIdentifier]
    public interface IBMDSwitcherMediaPlayer
    {
        /// <summary>
        /// A source is a pair of type and index. The index is a uint, like the one
        /// IBMDSwitcherStills uses in GetCount and GetName, so a stills index carries over without
        /// a cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetSource(out _BMDSwitcherMediaPlayerSourceType type, out uint index);

        /// <summary>
        /// Both parts go in one call, so type and index change together.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetSource([In] _BMDSwitcherMediaPlayerSourceType type, [In] uint index);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddCallback([In] [MarshalAs(UnmanagedType.Interface)] IBMDSwitcherMediaPlayerCallback callback);
    }

    [ComImport]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3A82C121-18FA-469E-AE9A-73255356CA5B")]
    public interface IBMDSwitcherMediaPlayerCallback
    {
        /// <summary>
        /// Each notification names its change by the method called and carries no value; read
        /// the new state back from the media player.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SourceChanged();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void PlayingChanged();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void LoopChanged();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void AtBeginningChanged();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClipFrameChanged();
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifier]
    [Guid("E910816F-59CB-4224-A77F-06DE3D232275")]
    public interface IBMDSwitcherMediaPlayerIterator
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Next([MarshalAs(UnmanagedType.Interface)] out IBMDSwitcherMediaPlayer mediaPlayer);
    }

    [ComImport]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("59A3056E-7B62-46F0-8B78-1FB149F7372C")]
    public interface IBMDSwitcherMediaPool
    {
        /// <summary>
        /// The stills collection comes straight from the media pool as a runtime wrapper, not
        /// through an iterator.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetStills([MarshalAs(UnmanagedType.Interface)] out IBMDSwitcherStills stills);
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("11974D55-45E0-49D8-AE06-EEF4D5F81DF6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBMDSwitcherMixEffectBlock
    {
        /// <summary>
        /// This follows the same raw-pointer pattern as IBMDSwitcher.CreateIterator, and the iid
        /// picks which iterator the block returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateIterator([In] ref Guid iid, out IntPtr ppv);

        /// <summary>
        /// One setter serves every integer property, with propertyId selecting which one. The value
        /// is a 64-bit long, so an input id from GetInputId fits without narrowing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetInt([In] _BMDSwitcherMixEffectBlockPropertyId propertyId, [In] long value);
    }

    [ComImport]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("930BDE3B-4A78-43D0-8FD3-6E82ABA0E117")]
    public interface IBMDSwitcherMixEffectBlockIterator
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Next([MarshalAs(UnmanagedType.Interface)] out IBMDSwitcherMixEffectBlock mixEffectBlock);
    }

    [ComImport]
    [Guid("235C654C-7389-4D3E-AB46-D0078D065940")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBMDSwitcherStills
    {
        /// <summary>
        /// Listing every still takes one GetCount call and then one GetName call per index.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetCount(out uint count);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetName([In] uint index, [MarshalAs(UnmanagedType.BStr)] out string name);
    }
}
