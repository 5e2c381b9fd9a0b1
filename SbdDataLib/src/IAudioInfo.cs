/*
 * Declares a COM interface for reading and editing a timed list of mix levels and an equalizer
 * model on a native object. Because the interface is imported and IUnknown-based, members must
 * stay in native vtable order; reordering or inserting one misroutes every later call.
 */
using System;
using System.Runtime.InteropServices;

namespace SbdDataLib
{
    [ComImport]
    [ComConversionLoss]
    [Guid("A063420B-FFAD-4740-B43F-7201A076ECF6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAudioInfo
    {
        /// <summary>
        /// pEvents is an unmarshaled raw pointer, and the count is passed by reference, so the
        /// callee can change it on return.
        /// </summary>
        void GetMixLevels(ref uint pdwEvCount, IntPtr pEvents);
        void GetRelativeMixLevels(ref uint pdwEvCount, IntPtr pEvents);
        void AddMixLevel(double dTime, double dLevel);
        void RemoveMixLevel(double dTime);
        void RemoveAllLevels();
        void ReplaceMixLevel(double dTime, double dNewTime, double dNewLevel);
        void GetCurrentEqualizerKey(ref int plEQKey);
        void SetCurrentEqualizerKey(int lEQKey);
        void SetEqualizerModel(int lKeyBandsNo, int lFFTLength,
                                               ref float pFreq,
                                               ref float pValues);
        void GetEqualizerModel(int lKeyBandsNo, ref int plFFTLength,
                                                IntPtr ppFreq,
                                                IntPtr ppValues);
    }
}
