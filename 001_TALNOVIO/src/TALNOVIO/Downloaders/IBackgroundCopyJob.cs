using System.Runtime.InteropServices;

namespace TALNOVIO.Downloaders
{
	/// <summary>
	/// Interface declaration for <see cref="IBackgroundCopyJob"/>, as this folder's copy of the BITS
	/// interop names it. Nothing here calls a job (SharpBits.Base.Win32 declares the slots the
	/// downloaders use), so no slot is declared.
	/// </summary>
	[ComImport,
	Guid("37668D37-507E-4160-9316-26306D150B12"),
	InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	interface IBackgroundCopyJob
	{
	}
}
