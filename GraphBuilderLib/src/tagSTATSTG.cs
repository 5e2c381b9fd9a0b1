/*
 * Gathers a name pointer, a 64-bit size, three 8-byte timestamps, mode and lock bits, a GUID and
 * state bits into one 8-byte-packed sequential struct.
 */
namespace GraphBuilderLib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct tagSTATSTG
    {
        
        /// <summary>
        /// Marshaled as a pointer to a null-terminated UTF-16 string, not as a BSTR.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwcsName;
        
        public uint type;
        
        /// <summary>
        /// In a 64-bit process the pointer and the uint end at offset 12, so 4 padding bytes place
        /// this field at 16.
        /// </summary>
        public GraphBuilderLib._ULARGE_INTEGER cbSize;
        
        public GraphBuilderLib._FILETIME mtime;
        
        public GraphBuilderLib._FILETIME ctime;
        
        public GraphBuilderLib._FILETIME atime;
        
        public uint grfMode;
        
        public uint grfLocksSupported;
        
        public Guid clsid;
        
        public uint grfStateBits;
        
        public uint reserved;
    }
}
