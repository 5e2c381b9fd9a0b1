/*
 * Two ints, cx then cy, make up 8 bytes with 4-byte alignment; both output configuration structs
 * and the parameter struct embed it.
 */
namespace GraphBuilderLib
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    /// <summary>
    /// Specifies size dimensions
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct tagSIZE
    {
        public int cx;
        public int cy;
    }
}
