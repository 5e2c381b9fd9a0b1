/*
 * Overlays two int fields at offset 0 in a 4-byte union, so writing either one changes what the
 * other reads.
 */
namespace GraphBuilderLib
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=4, Pack=4)]
    public struct __MIDL_IWinTypes_0009
    {
        
        [FieldOffset(0)]
        public int hInproc;
        
        /// <summary>
        /// Shares its storage with hInproc; only one of the two meaningfully holds a value at a
        /// time.
        /// </summary>
        [FieldOffset(0)]
        public int hRemote;
    }
}
