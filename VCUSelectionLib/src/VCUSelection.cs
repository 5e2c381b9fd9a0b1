/*
 * CoClass lets app code write new VCUSelection() or new VCUSelectionAsync() to create the named
 * COM class, typed as the interface.
 */
using System.Runtime.InteropServices;

namespace VCUSelectionLib
{
	[ComImport]
	[Guid("669E98FA-1933-4D56-A702-2C0A5444ADA3")]
	[CoClass(typeof(VCUSelectionClass))]
	public interface VCUSelection : IVCUSelection, IVCUSelectionEvents_Event
	{
	}


	[ComImport]
	[Guid("7969A2AD-0316-4695-AC8B-3703AE55A9C5")]
	[CoClass(typeof(VCUSelectionAsyncClass))]
	public interface VCUSelectionAsync : IVCUSelectionAsync
	{
	}
}
