namespace DSSizeEstimator
{
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// _IDSSizeEstimatorEvents_ProjectSizeChangedEventHandler
	/// </summary>
	[TypeIdentifierAttribute("17F366F4-3E9E-42D2-B2B3-E9CA91A32798", "DSSizeEstimator._IDSSizeEstimatorEvents_ProjectSizeChangedEventHandler")]
	public delegate void _IDSSizeEstimatorEvents_ProjectSizeChangedEventHandler([System.Runtime.InteropServices.InAttribute()] double value);
}
