/*
 * Splits a 64-bit value into two uint halves, low half first, taking 8 bytes with 4-byte
 * alignment.
 */
namespace GraphBuilderLib
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct _FILETIME
    {
        
        public uint dwLowDateTime;
        
        /// <summary>
        /// The full value is ((ulong)dwHighDateTime &lt;&lt; 32) | dwLowDateTime.
        /// </summary>
        public uint dwHighDateTime;
    }
}
