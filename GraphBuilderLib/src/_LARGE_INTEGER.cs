/*
 * Wraps one signed 64-bit integer in a sequential struct, 8 bytes long with 8-byte packing.
 */
namespace GraphBuilderLib
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _LARGE_INTEGER
    {
        
        public long QuadPart;
    }
}
