/*
 * Bit flags that choose which details a trace entry carries; members combine with bitwise OR, as
 * the composite members below do.
 */
namespace Cyrofen.MyDVDApp.Utility
{
    public enum ETraceInfo
    {
        eTraceInfoNone = 0x0000,
        eTraceInfoUser = 0x0001,
        eTraceInfoMachine = 0x0002,

        eTraceInfoLine = 0x0004,
        eTraceInfoFile = 0x0008,

        eTraceInfoMethod = 0x0020,

        eTraceInfoLineFile = eTraceInfoLine | eTraceInfoFile,
        eTraceInfoMethodLineFile = eTraceInfoLineFile | eTraceInfoMethod

    }

}
