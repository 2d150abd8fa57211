/*
 * Defines the integer codes that identify switcher events, property IDs, key types, video modes,
 * connection failures and availability or key-frame bit masks, as fifteen int-based enums with no
 * methods or shared state. Each enum carries a TypeIdentifier attribute with one common scope GUID
 * plus its own type name, so the runtime can treat it as equivalent to another type that declares
 * that same pair. Most enums use large fixed integers rather than a 0-based sequence, so values
 * must be passed and compared exactly as declared. Two enums instead hold single bits meant to be
 * OR-ed together. Several event codes repeat the same number across different enums.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace BMDSwitcherAPI
{
    /// <summary>
    /// The first argument is the shared scope GUID and the second the full type name; equivalence
    /// with another type depends on both matching that type's pair exactly, so neither string can
    /// be edited on its own.
    /// </summary>
    [TypeIdentifier("8a92b919-156c-4d61-94ef-03f9be4004b0", "BMDSwitcherAPI._BMDSwitcherEventType")]
    public enum _BMDSwitcherEventType
    {
        /// <summary>
        /// No member here is 0, so default(_BMDSwitcherEventType) or an unset field holds an
        /// unnamed value, and a switch over received codes needs a default branch for any int that
        /// was cast in but is not listed.
        /// </summary>
        bmdSwitcherEventTypeVideoModeChanged = 1936029284,
        bmdSwitcherEventTypeMethodForDownConvertedSDChanged = 1936026980,
        bmdSwitcherEventTypeDownConvertedHDVideoModeChanged = 1936024662,
        bmdSwitcherEventTypeMultiViewVideoModeChanged = 1936026998,
        bmdSwitcherEventTypePowerStatusChanged = 1936027767,
        bmdSwitcherEventTypeDisconnected = 1936024681,
        bmdSwitcherEventType3GSDIOutputLevelChanged = 1936012135,
    }

    [TypeIdentifier("8a92b919-156c-4d61-94ef-03f9be4004b0", "BMDSwitcherAPI._BMDSwitcherFlyKeyFrame")]
    public enum _BMDSwitcherFlyKeyFrame
    {
        /// <summary>
        /// Members are thirteen distinct single bits from 0x1 up to 0x1000, so they combine with |
        /// and test with &amp;; for example Full | A is 0x801. Without a [Flags] attribute,
        /// ToString on such a combination prints the number rather than member names.
        /// </summary>
        bmdSwitcherFlyKeyFrameFull = 0x1,
        bmdSwitcherFlyKeyFrameInfinityCentreOfKey = 0x2,
        bmdSwitcherFlyKeyFrameInfinityTopLeft = 0x4,
        bmdSwitcherFlyKeyFrameInfinityTop = 0x8,
        bmdSwitcherFlyKeyFrameInfinityTopRight = 0x10,
        bmdSwitcherFlyKeyFrameInfinityLeft = 0x20,
        bmdSwitcherFlyKeyFrameInfinityCentre = 0x40,
        bmdSwitcherFlyKeyFrameInfinityRight = 0x80,
        bmdSwitcherFlyKeyFrameInfinityBottomLeft = 0x100,
        bmdSwitcherFlyKeyFrameInfinityBottom = 0x200,
        bmdSwitcherFlyKeyFrameInfinityBottomRight = 0x400,
        /// <summary>
        /// A and B sit above every infinity position: A | B is 0x1800, while the ten infinity bits
        /// from 0x2 through 0x400 together make 0x7FE, so masking with 0x7FE isolates them.
        /// </summary>
        bmdSwitcherFlyKeyFrameA = 0x800,
        bmdSwitcherFlyKeyFrameB = 0x1000,
    }

    [TypeIdentifier("8a92b919-156c-4d61-94ef-03f9be4004b0", "BMDSwitcherAPI._BMDSwitcherInputAvailability")]
    public enum _BMDSwitcherInputAvailability
    {
        /// <summary>
        /// Single bits 0x1 through 0x40; a mask of MixEffectBlock0 | AuxOutputs is 0x5, and (mask
        /// &amp; bmdSwitcherInputAvailabilityMixEffectBlock1) != 0 tests the second bit. A value of
        /// 0 names no member and means an empty mask.
        /// </summary>
        bmdSwitcherInputAvailabilityMixEffectBlock0 = 0x1,
        bmdSwitcherInputAvailabilityMixEffectBlock1 = 0x2,
        bmdSwitcherInputAvailabilityAuxOutputs = 0x4,
        bmdSwitcherInputAvailabilityMultiView = 0x8,
        bmdSwitcherInputAvailabilitySuperSourceArt = 0x10,
        bmdSwitcherInputAvailabilitySuperSourceBox = 0x20,
        bmdSwitcherInputAvailabilityInputCut = 0x40,
    }

    [TypeIdentifier("8a92b919-156c-4d61-94ef-03f9be4004b0", "BMDSwitcherAPI._BMDSwitcherKeyChromaParametersEventType")]
    public enum _BMDSwitcherKeyChromaParametersEventType
    {
        /// <summary>
        /// GainChanged here has the same number, 1735288131, as GainChanged in the luma-key and
        /// downstream-key enums, so a raw int alone does not show which enum it belongs to;
        /// interpret it only against the enum it arrived as.
        /// </summary>
        bmdSwitcherKeyChromaParametersEventTypeHueChanged = 1752524099,
        bmdSwitcherKeyChromaParametersEventTypeGainChanged = 1735288131,
        /// <summary>
        /// At 2037608515 this is the largest value in the file, still below int.MaxValue
        /// 2147483647, so every member fits the default int underlying type.
        /// </summary>
        bmdSwitcherKeyChromaParametersEventTypeYSuppressChanged = 2037608515,
        bmdSwitcherKeyChromaParametersEventTypeLiftChanged = 1818653763,
        bmdSwitcherKeyChromaParametersEventTypeNarrowChanged = 1852995395,
    }

    [TypeIdentifier("8a92b919-156c-4d61-94ef-03f9be4004b0", "BMDSwitcherAPI._BMDSwitcherKeyDVEParametersEventType")]
    public enum _BMDSwitcherKeyDVEParametersEventType
    {
        bmdSwitcherKeyDVEParametersEventTypeShadowChanged = 1936221251,
        bmdSwitcherKeyDVEParametersEventTypeLightSourceDirectionChanged = 1819567171,
        bmdSwitcherKeyDVEParametersEventTypeLightSourceAltitudeChanged = 1819566403,
        bmdSwitcherKeyDVEParametersEventTypeBorderEnabledChanged = 1650814531,
        bmdSwitcherKeyDVEParametersEventTypeBorderBevelChanged = 1650619971,
        bmdSwitcherKeyDVEParametersEventTypeBorderWidthInChanged = 1651992899,
        bmdSwitcherKeyDVEParametersEventTypeBorderWidthOutChanged = 1651994435,
        bmdSwitcherKeyDVEParametersEventTypeBorderSoftnessInChanged = 1651730755,
        bmdSwitcherKeyDVEParametersEventTypeBorderSoftnessOutChanged = 1651732291,
        bmdSwitcherKeyDVEParametersEventTypeBorderBevelSoftnessChanged = 1650619203,
        bmdSwitcherKeyDVEParametersEventTypeBorderBevelPositionChanged = 1650618435,
        bmdSwitcherKeyDVEParametersEventTypeBorderOpacityChanged = 1651470403,
        bmdSwitcherKeyDVEParametersEventTypeBorderHueChanged = 1651012931,
        bmdSwitcherKeyDVEParametersEventTypeBorderSaturationChanged = 1651733571,
        bmdSwitcherKeyDVEParametersEventTypeBorderLumaChanged = 1651273027,
        /// <summary>
        /// MaskedChanged here equals the downstream-key MaskedChanged (1836280643), while
        /// _BMDSwitcherKeyEventType uses 1835754819 for its MaskedChanged; the four side-mask
        /// events below match neither of those enums.
        /// </summary>
        bmdSwitcherKeyDVEParametersEventTypeMaskedChanged = 1836280643,
        bmdSwitcherKeyDVEParametersEventTypeMaskTopChanged = 1836347459,
        bmdSwitcherKeyDVEParametersEventTypeMaskBottomChanged = 1835168835,
        bmdSwitcherKeyDVEParametersEventTypeMaskLeftChanged = 1835820611,
        bmdSwitcherKeyDVEParametersEventTypeMaskRightChanged = 1836217411,
    }

    [TypeIdentifier("8a92b919-156c-4d61-94ef-03f9be4004b0", "BMDSwitcherAPI._BMDSwitcherKeyEventType")]
    public enum _BMDSwitcherKeyEventType
    {
        /// <summary>
        /// InputCutChanged, InputFillChanged and OnAirChanged reuse the numbers of the same-named
        /// members of _BMDSwitcherDownstreamKeyEventType, as do the four side-mask events, but
        /// MaskedChanged does not.
        /// </summary>
        bmdSwitcherKeyEventTypeTypeChanged = 1954115651,
        bmdSwitcherKeyEventTypeInputCutChanged = 1768973123,
        bmdSwitcherKeyEventTypeInputFillChanged = 1768973891,
        bmdSwitcherKeyEventTypeOnAirChanged = 1869504835,
        bmdSwitcherKeyEventTypeCanBeDVEKeyChanged = 1667392579,
        bmdSwitcherKeyEventTypeMaskedChanged = 1835754819,
        bmdSwitcherKeyEventTypeMaskTopChanged = 1835758659,
        bmdSwitcherKeyEventTypeMaskBottomChanged = 1835754051,
        bmdSwitcherKeyEventTypeMaskLeftChanged = 1835756611,
        bmdSwitcherKeyEventTypeMaskRightChanged = 1835758147,
    }

    [TypeIdentifier("8a92b919-156c-4d61-94ef-03f9be4004b0", "BMDSwitcherAPI._BMDSwitcherKeyFlyParametersEventType")]
    public enum _BMDSwitcherKeyFlyParametersEventType
    {
        bmdSwitcherKeyFlyParametersEventTypeFlyChanged = 1718384963,
        bmdSwitcherKeyFlyParametersEventTypeCanFlyChanged = 1667656771,
        /// <summary>
        /// RateChanged shares 1920230723 with RateChanged in _BMDSwitcherDownstreamKeyEventType.
        /// </summary>
        bmdSwitcherKeyFlyParametersEventTypeRateChanged = 1920230723,
        bmdSwitcherKeyFlyParametersEventTypeSizeXChanged = 1937406019,
        bmdSwitcherKeyFlyParametersEventTypeSizeYChanged = 1937406275,
        bmdSwitcherKeyFlyParametersEventTypePositionXChanged = 1886615619,
        bmdSwitcherKeyFlyParametersEventTypePositionYChanged = 1886615875,
        bmdSwitcherKeyFlyParametersEventTypeRotationChanged = 1919906883,
        bmdSwitcherKeyFlyParametersEventTypeIsKeyFrameStoredChanged = 1801876291,
        bmdSwitcherKeyFlyParametersEventTypeIsAtKeyFramesChanged = 1634428483,
        bmdSwitcherKeyFlyParametersEventTypeIsRunningChanged = 1919838019,
    }

    [TypeIdentifier("8a92b919-156c-4d61-94ef-03f9be4004b0", "BMDSwitcherAPI._BMDSwitcherKeyLumaParametersEventType")]
    public enum _BMDSwitcherKeyLumaParametersEventType
    {
        /// <summary>
        /// PreMultipliedChanged, ClipChanged, GainChanged and InverseChanged all share their
        /// numbers with the downstream-key enum, and InverseChanged (1768846915) also with the
        /// pattern-key enum.
        /// </summary>
        bmdSwitcherKeyLumaParametersEventTypePreMultipliedChanged = 1886219331,
        bmdSwitcherKeyLumaParametersEventTypeClipChanged = 1668051011,
        bmdSwitcherKeyLumaParametersEventTypeGainChanged = 1735288131,
        bmdSwitcherKeyLumaParametersEventTypeInverseChanged = 1768846915,
    }

    [TypeIdentifier("8a92b919-156c-4d61-94ef-03f9be4004b0", "BMDSwitcherAPI._BMDSwitcherKeyPatternParametersEventType")]
    public enum _BMDSwitcherKeyPatternParametersEventType
    {
        /// <summary>
        /// Apart from InverseChanged, the pattern events use numbers that no other enum in the file
        /// repeats.
        /// </summary>
        bmdSwitcherKeyPatternParametersEventTypePatternChanged = 1885434947,
        bmdSwitcherKeyPatternParametersEventTypeSizeChanged = 1937401155,
        bmdSwitcherKeyPatternParametersEventTypeSymmetryChanged = 1937337667,
        bmdSwitcherKeyPatternParametersEventTypeSoftnessChanged = 1936094275,
        bmdSwitcherKeyPatternParametersEventTypeHorizontalOffsetChanged = 1752854339,
        bmdSwitcherKeyPatternParametersEventTypeVerticalOffsetChanged = 1987342147,
        bmdSwitcherKeyPatternParametersEventTypeInverseChanged = 1768846915,
    }

    [TypeIdentifier("8a92b919-156c-4d61-94ef-03f9be4004b0", "BMDSwitcherAPI._BMDSwitcherKeyType")]
    public enum _BMDSwitcherKeyType
    {
        /// <summary>
        /// Key types are matched by exact value; with no zero member, default(_BMDSwitcherKeyType)
        /// matches none of the four types.
        /// </summary>
        bmdSwitcherKeyTypeLuma = 1819635041,
        bmdSwitcherKeyTypeChroma = 1667789421,
        bmdSwitcherKeyTypePattern = 1886679662,
        bmdSwitcherKeyTypeDVE = 1685480805,
    }

    [TypeIdentifier("8a92b919-156c-4d61-94ef-03f9be4004b0", "BMDSwitcherAPI._BMDSwitcherMediaPlayerSourceType")]
    public enum _BMDSwitcherMediaPlayerSourceType
    {
        /// <summary>
        /// Only two source kinds are named, but a cast int can hold any value, so code that treats
        /// "not Still" as Clip should check for Clip explicitly.
        /// </summary>
        bmdSwitcherMediaPlayerSourceTypeStill = 1936552051,
        bmdSwitcherMediaPlayerSourceTypeClip = 1936552035,
    }

    [TypeIdentifier("8a92b919-156c-4d61-94ef-03f9be4004b0", "BMDSwitcherAPI._BMDSwitcherMixEffectBlockPropertyId")]
    public enum _BMDSwitcherMixEffectBlockPropertyId
    {
        /// <summary>
        /// Each ID is a distinct code rather than a single bit, so IDs are chosen one at a time;
        /// OR-ing two IDs gives a number that names no property.
        /// </summary>
        bmdSwitcherMixEffectBlockPropertyIdProgramInput = 1885825392,
        bmdSwitcherMixEffectBlockPropertyIdPreviewInput = 1886808432,
        bmdSwitcherMixEffectBlockPropertyIdTransitionPosition = 1953722483,
        bmdSwitcherMixEffectBlockPropertyIdTransitionFramesRemaining = 1952871021,
        bmdSwitcherMixEffectBlockPropertyIdInTransition = 1768518771,
        bmdSwitcherMixEffectBlockPropertyIdFadeToBlackFramesRemaining = 1717989997,
        bmdSwitcherMixEffectBlockPropertyIdInFadeToBlack = 1768515170,
        bmdSwitcherMixEffectBlockPropertyIdPreviewLive = 1886809206,
        bmdSwitcherMixEffectBlockPropertyIdPreviewTransition = 1886811251,
        /// <summary>
        /// The mask read under this ID can be tested against the bit values of
        /// _BMDSwitcherInputAvailability.
        /// </summary>
        bmdSwitcherMixEffectBlockPropertyIdInputAvailabilityMask = 1767994989,
        bmdSwitcherMixEffectBlockPropertyIdFadeToBlackRate = 1718903410,
        bmdSwitcherMixEffectBlockPropertyIdFadeToBlackFullyBlack = 1718903394,
        bmdSwitcherMixEffectBlockPropertyIdFadeToBlackInTransition = 1718903412,
    }

    [TypeIdentifier("8a92b919-156c-4d61-94ef-03f9be4004b0", "BMDSwitcherAPI._BMDSwitcherVideoMode")]
    public enum _BMDSwitcherVideoMode
    {
        /// <summary>
        /// Values do not sort by frame rate or resolution: 1080p50 (825258032) is below 1080p2398
        /// (825258035), and the 720p codes (926052400, 926052409) exceed every 1080 and 4KHD code,
        /// so compare modes by equality, not by &lt; or &gt;.
        /// </summary>
        bmdSwitcherVideoMode525i5994NTSC = 1853125475,
        bmdSwitcherVideoMode625i50PAL = 1885432940,
        bmdSwitcherVideoMode525i5994Anamorphic = 1853125441,
        bmdSwitcherVideoMode625i50Anamorphic = 1885432897,
        bmdSwitcherVideoMode720p50 = 926052400,
        bmdSwitcherVideoMode720p5994 = 926052409,
        bmdSwitcherVideoMode1080i50 = 825256240,
        bmdSwitcherVideoMode1080i5994 = 825256249,
        bmdSwitcherVideoMode1080p2398 = 825258035,
        bmdSwitcherVideoMode1080p24 = 825258036,
        bmdSwitcherVideoMode1080p25 = 825258037,
        bmdSwitcherVideoMode1080p2997 = 825258039,
        bmdSwitcherVideoMode1080p50 = 825258032,
        bmdSwitcherVideoMode1080p5994 = 825258041,
        bmdSwitcherVideoMode4KHDp2398 = 877146675,
        bmdSwitcherVideoMode4KHDp24 = 877146676,
        bmdSwitcherVideoMode4KHDp25 = 877146677,
        bmdSwitcherVideoMode4KHDp2997 = 877146681,
        bmdSwitcherVideoMode4KHDp50 = 877147440,
        bmdSwitcherVideoMode4KHDp5994 = 877147449,
    }

    [TypeIdentifier("8a92b919-156c-4d61-94ef-03f9be4004b0", "BMDSwitcherAPI._BMDSwitcherConnectToFailure")]
    public enum _BMDSwitcherConnectToFailure
    {
        /// <summary>
        /// Each failure is matched by exact value; none of these codes is 0, so a zero result names
        /// no failure.
        /// </summary>
        bmdSwitcherConnectToFailureNoResponse = 1667657330,
        bmdSwitcherConnectToFailureIncompatibleFirmware = 1667656038,
        bmdSwitcherConnectToFailureCorruptData = 1667654500,
        /// <summary>
        /// StateSync (1667658611) and StateSyncTimedOut (1667658612) differ by one, so a range or
        /// rounding check would confuse them.
        /// </summary>
        bmdSwitcherConnectToFailureStateSync = 1667658611,
        bmdSwitcherConnectToFailureStateSyncTimedOut = 1667658612,
    }

    [TypeIdentifier("8a92b919-156c-4d61-94ef-03f9be4004b0", "BMDSwitcherAPI._BMDSwitcherDownstreamKeyEventType")]
    public enum _BMDSwitcherDownstreamKeyEventType
    {
        /// <summary>
        /// Most members share their number with a same-named event elsewhere: input and on-air
        /// codes with _BMDSwitcherKeyEventType, RateChanged with the fly enum, and PreMultiplied,
        /// Clip, Gain and Inverse with the luma-key enum. TieChanged, IsTransitioningChanged,
        /// IsAutoTransitioningChanged and FramesRemainingChanged have numbers of their own.
        /// </summary>
        bmdSwitcherDownstreamKeyEventTypeInputCutChanged = 1768973123,
        bmdSwitcherDownstreamKeyEventTypeInputFillChanged = 1768973891,
        bmdSwitcherDownstreamKeyEventTypeTieChanged = 1953064259,
        bmdSwitcherDownstreamKeyEventTypeRateChanged = 1920230723,
        bmdSwitcherDownstreamKeyEventTypeOnAirChanged = 1869504835,
        bmdSwitcherDownstreamKeyEventTypeIsTransitioningChanged = 1769239363,
        bmdSwitcherDownstreamKeyEventTypeIsAutoTransitioningChanged = 1767994435,
        bmdSwitcherDownstreamKeyEventTypeFramesRemainingChanged = 1718775107,
        bmdSwitcherDownstreamKeyEventTypePreMultipliedChanged = 1886219331,
        bmdSwitcherDownstreamKeyEventTypeClipChanged = 1668051011,
        bmdSwitcherDownstreamKeyEventTypeGainChanged = 1735288131,
        bmdSwitcherDownstreamKeyEventTypeInverseChanged = 1768846915,
        /// <summary>
        /// MaskedChanged takes the DVE enum's number while the four side masks take
        /// _BMDSwitcherKeyEventType's, so one event name can map to different numbers in different
        /// enums.
        /// </summary>
        bmdSwitcherDownstreamKeyEventTypeMaskedChanged = 1836280643,
        bmdSwitcherDownstreamKeyEventTypeMaskTopChanged = 1835758659,
        bmdSwitcherDownstreamKeyEventTypeMaskBottomChanged = 1835754051,
        bmdSwitcherDownstreamKeyEventTypeMaskLeftChanged = 1835756611,
        bmdSwitcherDownstreamKeyEventTypeMaskRightChanged = 1835758147,
    }
}
