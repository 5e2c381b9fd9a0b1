/*
 * Declares .NET event views of two COM source interfaces, five selection events and one
 * menu-selection event, each bound to a provider class that carries out the adds and removes.
 */
using System.Runtime.InteropServices;

namespace VCUSelectionLib
{
	/// <summary>
	/// The runtime uses the second type named here, the provider, to carry out subscriptions to
	/// these events.
	/// </summary>
	[ComEventInterface(typeof(IVCUSelectionEvents), typeof(IVCUSelectionEvents_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	public interface IVCUSelectionEvents_Event
	{
		event IVCUSelectionEvents_SelectionClearedEventHandler SelectionCleared;

		event IVCUSelectionEvents_SelectionAddedEventHandler SelectionAdded;

		event IVCUSelectionEvents_SelectionRemovedEventHandler SelectionRemoved;

		event IVCUSelectionEvents_MultipleSelectionAddedEventHandler MultipleSelectionAdded;

		event IVCUSelectionEvents_MultipleSelectionRemovedEventHandler MultipleSelectionRemoved;
	}


	[ComEventInterface(typeof(_IVCUMenuSelectionEvents), typeof(_IVCUMenuSelectionEvents_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	public interface _IVCUMenuSelectionEvents_Event
	{
		event _IVCUMenuSelectionEvents_SelectionChangedEventHandler SelectionChanged;
	}
}
