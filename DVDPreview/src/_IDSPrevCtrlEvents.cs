/*
 * Declares the dispatch-only event interface that the native control fires; its single
 * notification carries one int, matched by DispId 21.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DVDPreview;

[Guid("7C7576F2-B99B-4951-9D93-4F090D80A2DD")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[TypeLibType(TypeLibTypeFlags.FDispatchable)]
[ComImport]
public interface _IDSPrevCtrlEvents
{
  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(21)]
  void MyEvent([In] int lVal);
}
