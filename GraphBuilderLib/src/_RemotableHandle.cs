/*
 * Pairs an int with a 4-byte union; with 4-byte packing the union sits at offset 4 and the whole
 * struct is 8 bytes.
 */
namespace GraphBuilderLib
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct _RemotableHandle
    {
        
        public int fContext;
        
        public GraphBuilderLib.__MIDL_IWinTypes_0009 u;
    }
}
