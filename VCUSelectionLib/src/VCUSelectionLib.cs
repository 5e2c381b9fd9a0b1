/*
 * Declares the COM interfaces of the selection object and the managed plumbing for its events.
 * Calls flow from app code through IVCUSelection or IVCUSelectionAsync to the COM object, with
 * each selection value, index and cookie passed as a 32-bit integer and arrays passed as VARIANTs.
 * Notifications flow the other way. The object calls IVCUSelectionEvents or
 * _IVCUMenuSelectionEvents methods by DispId on a sink helper. The sink helper forwards each call
 * to the delegate in its matching field, or drops it when that field is null.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace VCUSelectionLib
{
	/// <summary>
	/// Dual interface: early-bound callers use vtable slots, which follow the order the methods are
	/// declared in here, while late-bound callers use the DispIds. Reordering methods or changing a
	/// DispId therefore breaks calls unless the COM side changes to match.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
	[Guid("669E98FA-1933-4D56-A702-2C0A5444ADA3")]
	public interface IVCUSelection
	{
		/// <summary>
		/// Declared as a plain method, not a C# property; it takes a dwVCST and returns an unsigned
		/// 32-bit value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.U4)]
		uint get_SelectionCount([In][MarshalAs(UnmanagedType.U4)] uint dwVCST);

		/// <summary>
		/// index is a signed 32-bit int without MarshalAs, which marshals like the I4 used in the
		/// class declarations. The COM object decides which range is valid, and a failing HRESULT
		/// comes back as an exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.U4)]
		uint GetSelection([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In] int index);

		/// <summary>
		/// The result arrives as a VARIANT converted to a managed object, which the caller must
		/// cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		void GetSelectionArray([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [MarshalAs(UnmanagedType.Struct)] out object pSelectionArrary);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		void ClearSelection([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		void AddSelection([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.U4)] uint dwSelection, [In] int bClearSelection, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		void RemoveSelection([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.U4)] uint dwSelection, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);

		/// <summary>
		/// pSelectionArray is passed by reference as a VARIANT built from the managed object the
		/// caller supplies.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		void AddMultipleSelection([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.Struct)] ref object pSelectionArray, [In] int bClearSelection, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(8)]
		void RemoveMultipleSelection([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.Struct)] ref object pSelectionArray, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);
	}


	/// <summary>
	/// Uses the same DispIds and arguments as IVCUSelection for the matching calls, with Async
	/// added to the names. It has no get_SelectionCount, so its vtable starts at GetSelection and
	/// its DispIds start at 2.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
	[Guid("7969A2AD-0316-4695-AC8B-3703AE55A9C5")]
	public interface IVCUSelectionAsync
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.U4)]
		uint GetSelection([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In] int index);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		void GetSelectionArray([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [MarshalAs(UnmanagedType.Struct)] out object pSelectionArrary);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		void ClearSelectionAsync([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		void AddSelectionAsync([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.U4)] uint dwSelection, [In] int bClearSelection, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		void RemoveSelectionAsync([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.U4)] uint dwSelection, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		void AddMultipleSelectionAsync([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.Struct)] ref object pSelectionArray, [In] int bClearSelection, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(8)]
		void RemoveMultipleSelectionAsync([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.Struct)] ref object pSelectionArray, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);
	}


	/// <summary>
	/// Event source interface called only through IDispatch. The COM object invokes each
	/// notification by DispId, so the DispIds must match what the object fires, while declaration
	/// order does not matter.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("35FFEAF0-DAD8-4F50-8ABE-99AC3E5A9DE7")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IVCUSelectionEvents
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void SelectionCleared([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);

		/// <summary>
		/// bSelectionCleared is a 32-bit int flag, 0 or nonzero.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		void SelectionAdded([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.U4)] uint dwAddedSelection, [In] int bSelectionCleared, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		void SelectionRemoved([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.U4)] uint dwAddedSelection, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);

		/// <summary>
		/// Reports the change without listing the values; only dwVCST, the flag and the cookie
		/// arrive.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		void MultipleSelectionAdded([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In] int bSelectionCleared, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		void MultipleSelectionRemoved([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);
	}



	/// <summary>
	/// Each of these delegates mirrors one IVCUSelectionEvents method's parameters and is hidden
	/// from COM, so it serves managed handlers only.
	/// </summary>
	[ComVisible(false)]
	public delegate void IVCUSelectionEvents_SelectionClearedEventHandler([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);

	[ComVisible(false)]
	public delegate void IVCUSelectionEvents_SelectionAddedEventHandler([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.U4)] uint dwAddedSelection, [In] int bSelectionCleared, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);

	[ComVisible(false)]
	public delegate void IVCUSelectionEvents_SelectionRemovedEventHandler([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.U4)] uint dwAddedSelection, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);

	[ComVisible(false)]
	public delegate void IVCUSelectionEvents_MultipleSelectionAddedEventHandler([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In] int bSelectionCleared, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);

	[ComVisible(false)]
	public delegate void IVCUSelectionEvents_MultipleSelectionRemovedEventHandler([In][MarshalAs(UnmanagedType.U4)] uint dwVCST, [In][MarshalAs(UnmanagedType.U4)] uint dwCookie);


	/// <summary>
	/// Managed object that receives IVCUSelectionEvents calls from the COM object; each method
	/// forwards its arguments unchanged to the delegate in the matching field. Its constructor is
	/// internal, so only code in this assembly can create one, and ClassInterfaceType.None limits
	/// what COM sees to IVCUSelectionEvents.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class IVCUSelectionEvents_SinkHelper : IVCUSelectionEvents
	{
		/// <summary>
		/// Handler fields are public and start null. A multicast delegate here runs every
		/// subscribed handler in order, and an exception from one handler stops the rest and goes
		/// back to the COM caller.
		/// </summary>
		public IVCUSelectionEvents_SelectionClearedEventHandler m_SelectionClearedDelegate;

		public IVCUSelectionEvents_SelectionAddedEventHandler m_SelectionAddedDelegate;

		public IVCUSelectionEvents_SelectionRemovedEventHandler m_SelectionRemovedDelegate;

		public IVCUSelectionEvents_MultipleSelectionAddedEventHandler m_MultipleSelectionAddedDelegate;

		public IVCUSelectionEvents_MultipleSelectionRemovedEventHandler m_MultipleSelectionRemovedDelegate;

		/// <summary>
		/// Starts at 0. None of this class's methods reads it, and it is separate from the dwCookie
		/// argument that each notification carries.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// With no handler attached the notification is ignored; the same null check guards each
		/// forwarding method below.
		/// </summary>
		public void SelectionCleared(uint dwVCST, uint dwCookie)
		{
			if (m_SelectionClearedDelegate != null)
			{
				m_SelectionClearedDelegate(dwVCST, dwCookie);
				return;
			}
		}

		public void SelectionAdded(uint dwVCST, uint dwAddedSelection, int bSelectionCleared, uint dwCookie)
		{
			if (m_SelectionAddedDelegate != null)
			{
				m_SelectionAddedDelegate(dwVCST, dwAddedSelection, bSelectionCleared, dwCookie);
				return;
			}
		}

		public void SelectionRemoved(uint dwVCST, uint dwAddedSelection, uint dwCookie)
		{
			if (m_SelectionRemovedDelegate != null)
			{
				m_SelectionRemovedDelegate(dwVCST, dwAddedSelection, dwCookie);
				return;
			}
		}

		public void MultipleSelectionAdded(uint dwVCST, int bSelectionCleared, uint dwCookie)
		{
			if (m_MultipleSelectionAddedDelegate != null)
			{
				m_MultipleSelectionAddedDelegate(dwVCST, bSelectionCleared, dwCookie);
				return;
			}
		}

		public void MultipleSelectionRemoved(uint dwVCST, uint dwCookie)
		{
			if (m_MultipleSelectionRemovedDelegate != null)
			{
				m_MultipleSelectionRemovedDelegate(dwVCST, dwCookie);
				return;
			}
		}

		/// <summary>
		/// Sets the cookie and every handler field explicitly to the values a new object's fields
		/// already hold.
		/// </summary>
		internal IVCUSelectionEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_SelectionClearedDelegate = null;
			m_SelectionAddedDelegate = null;
			m_SelectionRemovedDelegate = null;
			m_MultipleSelectionAddedDelegate = null;
			m_MultipleSelectionRemovedDelegate = null;
		}
	}


	/// <summary>
	/// Same forwarding pattern as IVCUSelectionEvents_SinkHelper, applied to
	/// _IVCUMenuSelectionEvents, whose single notification, SelectionChanged, reaches
	/// m_SelectionChangedDelegate.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _IVCUMenuSelectionEvents_SinkHelper : _IVCUMenuSelectionEvents
	{
		public _IVCUMenuSelectionEvents_SelectionChangedEventHandler m_SelectionChangedDelegate;

		public int m_dwCookie;

		/// <summary>
		/// The parameter named selection receives the value _IVCUMenuSelectionEvents declares as
		/// dwVCST; the call is routed here by DispId 1 through the interface, not by parameter
		/// name.
		/// </summary>
		public void SelectionChanged(uint selection)
		{
			if (m_SelectionChangedDelegate != null)
			{
				m_SelectionChangedDelegate(selection);
				return;
			}
		}

		/// <summary>
		/// Starts with no handler, so SelectionChanged calls are ignored until
		/// m_SelectionChangedDelegate is set.
		/// </summary>
		internal _IVCUMenuSelectionEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_SelectionChangedDelegate = null;
		}
	}
}
