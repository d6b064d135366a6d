using System;
using System.Runtime.InteropServices;

namespace TALNOVIO.Downloaders
{
	/// <summary>
	/// Enumeration declaration for <see cref="IEnumBackgroundCopyJobs"/>
	/// </summary>
	/// <remarks>
	/// This class is internal because it's methods make use of Structs (BG_JOB_PROGRESS)
	/// which cannot be exposed via COM from a DLL
	/// </remarks>
	[ComImport,
	InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown),
	Guid("1AF4F612-3B71-466F-8F58-7B6F73AC57AD")]
	interface IEnumBackgroundCopyJobs
	{
		/// <summary>
		/// Only one job comes back per call, so pass celt as 1 and check pceltFetched for 0 at the
		/// end.
		/// </summary>
		void Next(
			uint celt,
			[Out, MarshalAs(UnmanagedType.Interface)]
			out IBackgroundCopyJob rgelt,
			out uint pceltFetched);

		void Skip(uint celt);

		void Reset();

		void Clone([Out, MarshalAs(UnmanagedType.Interface)]
			out IEnumBackgroundCopyJobs ppenum);

		void GetCount(out uint puCount);
	}
}
