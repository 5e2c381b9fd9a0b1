/*
 * Declares the sequential read and write methods that IStream builds on, with each buffer passed
 * as a reference to its first byte.
 */
namespace GraphBuilderLib
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	
	/// <summary>
	/// Definition for interface ISequentialStream
	/// </summary>
	[Guid("0C733A30-2A1C-11CE-ADE5-00AA0044773D")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport()]
	public interface ISequentialStream
	{
		
		// Methods:
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		void RemoteRead(out byte pv, [In()] uint cb, out uint pcbRead);

		/// <summary>
		/// cb is the number of bytes to write, and pcbWritten reports how many were written.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void RemoteWrite([In()] ref byte pv, [In()] uint cb, out uint pcbWritten);
	}
}
