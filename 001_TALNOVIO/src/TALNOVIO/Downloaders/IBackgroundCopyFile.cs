using System.Runtime.InteropServices;

namespace TALNOVIO.Downloaders
{
	/// <summary>
	/// Interface declaration for <see cref="IBackgroundCopyFile"/>, as this folder's copy of the BITS
	/// interop names it. Nothing here calls a file (SharpBits.Base.Win32 declares the slots the
	/// downloaders use), so no slot is declared.
	/// </summary>
	[ComImport,
	Guid("01B7BD23-FB88-4A77-8490-5891D3E4653A"),
	InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	interface IBackgroundCopyFile
	{
	}
}
