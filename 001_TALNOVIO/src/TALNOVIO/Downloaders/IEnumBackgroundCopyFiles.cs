using System;
using System.Runtime.InteropServices;

namespace TALNOVIO.Downloaders
{
	/// <summary>
	/// Enumeration declaration for <see cref="IEnumBackgroundCopyFiles"/>
	/// </summary>
	/// <remarks>
	/// This class is internal because it's methods make use of Structs (BG_JOB_PROGRESS)
	/// which cannot be exposed via COM from a DLL
	/// </remarks>
	[ComImport,
	InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown),
	Guid("CA51E165-C365-424C-8D41-24AAA4FF3C40")]
	interface IEnumBackgroundCopyFiles
	{
		/// <summary>
		/// The out parameter receives a single interface, so celt must be 1; a larger count would
		/// have native code write more elements than this signature can receive.
		/// </summary>
		void Next(
			uint celt,
			[Out, MarshalAs(UnmanagedType.Interface)]
			out IBackgroundCopyFile rgelt,
			out uint pceltFetched);

		void Skip(uint celt);

		void Reset();

		void Clone(
			[Out, MarshalAs(UnmanagedType.Interface)]
			out IEnumBackgroundCopyFiles ppenum);

		/// <summary>
		/// Method order must match the native interface layout, as with every member here.
		/// </summary>
		void GetCount(out uint puCount);
	}
}
