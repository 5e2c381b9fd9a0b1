/*
 * Declares the full stream interface: reading and writing repeat the base methods with new so
 * their vtable slots come first, followed by seeking, sizing, copying, commit and revert, region
 * locks, status and cloning.
 */
namespace GraphBuilderLib
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	
	/// <summary>
	/// Definition for interface IStream
	/// </summary>
	[Guid("0000000C-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport()]
	public interface IStream : ISequentialStream
	{
		
		// Methods:
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void RemoteRead(out byte pv, [In()] uint cb, out uint pcbRead);

		/// <summary>
		/// Redeclared with new so that the inherited methods keep their places ahead of the IStream
		/// methods in the vtable.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void RemoteWrite([In()] ref byte pv, [In()] uint cb, out uint pcbWritten);

		/// <summary>
		/// dwOrigin selects the base point the move counts from, and the resulting position is
		/// returned through plibNewPosition.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void RemoteSeek([In()] _LARGE_INTEGER dlibMove, [In()] uint dwOrigin, 
			out _ULARGE_INTEGER plibNewPosition);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetSize([In()] _ULARGE_INTEGER libNewSize);

		/// <summary>
		/// Copies up to cb bytes into pstm and reports bytes read and bytes written separately.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void RemoteCopyTo([In()] [MarshalAs(UnmanagedType.Interface)] IStream pstm, [In()] _ULARGE_INTEGER cb, 
			out _ULARGE_INTEGER pcbRead, out _ULARGE_INTEGER pcbWritten);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Commit([In()] uint grfCommitFlags);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Revert();

		[MethodImpl(MethodImplOptions.InternalCall)]
		void LockRegion([In()] _ULARGE_INTEGER libOffset, [In()] _ULARGE_INTEGER cb, [In()] uint dwLockType);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void UnlockRegion([In()] _ULARGE_INTEGER libOffset, [In()] _ULARGE_INTEGER cb, [In()] uint dwLockType);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Stat(out tagSTATSTG pstatstg, [In()] uint grfStatFlag);

		/// <summary>
		/// Returns through ppstm a new stream over the same data, with its own seek position.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Clone([Out()] [MarshalAs(UnmanagedType.Interface)] out IStream ppstm);
	}
}
