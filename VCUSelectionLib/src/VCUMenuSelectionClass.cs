/*
 * Stand-in for the engine's menu selection object. Its class ID is in none of the given
 * type-library files, so it is a plain managed object: the app creates it and hands it to the
 * menu editor control, and handlers can subscribe to SelectionChanged.
 */
namespace VCUSelectionLib
{
	public interface VCUMenuSelection : _IVCUMenuSelectionEvents_Event
	{
	}


	public class VCUMenuSelectionClass : VCUMenuSelection, _IVCUMenuSelectionEvents_Event
	{
		public event _IVCUMenuSelectionEvents_SelectionChangedEventHandler SelectionChanged;
	}
}
