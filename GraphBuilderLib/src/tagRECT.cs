/*
 * Stores four edge coordinates in left, top, right, bottom order, giving a 16-byte block with
 * 4-byte alignment.
 */
namespace GraphBuilderLib
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    /// <summary>
    /// Represents a rectangle
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct tagRECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
