/*
 * Declares a COM interface reporting a group's ID, panel range, label, description, start time and
 * duration, with both strings marshaled from BSTRs.
 */
using System.Runtime.InteropServices;

namespace SbdDataLib
{
    [ComImport]
    [Guid("A4F6F493-6B31-415E-BCC1-2C3F1673B1CD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGroupInfo
    {
        void GetGroupInfo(out int plID, out int plStartPanel, out int plEndPanel,
                        [MarshalAs(UnmanagedType.BStr)] out string bsLabel,
                        [MarshalAs(UnmanagedType.BStr)] out string bsDesc);
        double ComputeDuration();
        double GetStartTime();
    }
}
