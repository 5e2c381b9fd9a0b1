/*
 * Holds uint, tagSIZE, double and int fields in declaration order with 8-byte packing, so native
 * code expecting the same field sequence can read it.
 */
namespace GraphBuilderLib
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct VWOUTPUTCONFIGELEMENTS
    {
        public uint dwStructSize;
        public uint dwFileType;
        public uint dwFileTypeSpec;
        public GraphBuilderLib.tagSIZE sizeFrame;
        public uint dwVideoStandType;
        /// <summary>
        /// Starts at offset 24 (three uints, an 8-byte tagSIZE, one uint), which is already
        /// 8-aligned, so no padding comes before it.
        /// </summary>
        public double dAspectRatioWoH;
        public double dFrameRate;
        public uint dwVideoBitRate;
        public uint dwInterlacedFlags;
        public int bVariableBitRate;
        public uint dwAudioBitRate;
        public uint dwTypeMode;
        public uint dwOutModeSpec;
        public uint dwAudioType;
    }
}
