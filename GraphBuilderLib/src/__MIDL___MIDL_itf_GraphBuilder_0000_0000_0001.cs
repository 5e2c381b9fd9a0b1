/*
 * Groups a size field, frame dimensions, a frame rate and audio parameters into one sequential
 * struct, ending with a string marshaled as a BSTR.
 */
namespace GraphBuilderLib
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct __MIDL___MIDL_itf_GraphBuilder_0000_0000_0001
    {
        
        public uint nSize;
        
        public GraphBuilderLib.tagSIZE videoSize;
        
        public uint dwFrameRate;
        
        public int nAudioChannel;
        
        public uint dAudioSampleRate;
        
        public int nBitsPerSample;
        
        public int nAudioChunkSize;
        
        /// <summary>
        /// The marshaler allocates a length-prefixed UTF-16 BSTR for the native side; null marshals
        /// as a null pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrAudioFile;
    }
}
