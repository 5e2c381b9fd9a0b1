/*
 * Declares enumerations for 3D source formats, audio kinds, chapter placement results, effect and
 * layer kinds and marker display states, plus one marker record whose field order and packing are
 * fixed so its memory layout stays predictable.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace SbdDataLib
{
    public enum tagENM_3DSOURCE_TYPE
    {
        enNomal2DSource,
        enSideBySideSource,
        enTopUnderSource,
        enFrameInterleaveSource,
        enAnaglyphSource,
        enFujiSource,
        enRealDSource,
        enHalfWidthSource,
        enHalfHeightSource
    }

    public enum tagENM_AUDIO_TYPE
    {
        enNativeAudio,
        enBackgroundAudio,
        enNarration,
        enSoundEffects,
        enAudioTypeInvalid
    }

    public enum tagENM_CHAPTER_STATUS
    {
        enValid,
        enReachMaxChapter,
        enTooCloseToEnd,
        enTooCloseToChapter,
        enTooCloseToBeginning
    }

    public enum tagENM_EFFECT_TYPE
    {
        enTextType,
        enOverlayType,
        enEffectType,
        enTransitionType,
        enAdjustType,
        enEffectTypeInvalid
    }

    public enum tagENM_LAYER_TYPE
    {
        enText,
        enEffect,
        enOverlay,
        enAdjust
    }

    public enum tagENM_MARKER_STATE
    {
        enStateNormal,
        enStateNormalWithFocus,
        enStateSelect,
        enStateSelectWithFocus
    }

    /// <summary>
    /// Sequential layout keeps fields in declared order, and 8-byte packing lets the double align
    /// on an 8-byte boundary.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct tagMarker
    {
        public int ID;
        public int lType;

        /// <summary>
        /// After two 4-byte ints, fTime sits at offset 8 with no padding; the remaining three
        /// 4-byte fields end at byte 28, which is rounded up to 32.
        /// </summary>
        public double fTime;
        public int lLinkedID;
        public int bSnapTo;
        public SbdDataLib.tagENM_MARKER_STATE enState;
    }
}
