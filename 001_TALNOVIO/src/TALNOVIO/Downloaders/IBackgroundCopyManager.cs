using System;
using System.Runtime.InteropServices;

namespace TALNOVIO.Downloaders
{
	/// <summary>
	/// Interface declaration for <see cref="IBackgroundCopyManager"/>
	/// </summary>
	/// <remarks>
	/// This class is internal because it's methods make use of Structs (BG_JOB_PROGRESS)
	/// which cannot be exposed via COM from a DLL
	/// </remarks>
	[ComImport,
	Guid("5CE34C0D-0DC9-4C1F-897C-DAA1B78CEE7C"),
	InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	interface IBackgroundCopyManager
	{
		/// <summary>
		/// These methods bind to native interface slots by declaration order, so reordering or
		/// inserting a method here calls the wrong native entry.
		/// </summary>
		void CreateJob(
			[MarshalAs(UnmanagedType.LPWStr)]
			string DisplayName,
			BG_JOB_TYPE Type,
			out Guid pJobId,
			[Out, MarshalAs(UnmanagedType.Interface)] 
			out IBackgroundCopyJob ppJob);

		void GetJob(
			ref Guid jobID,
			[Out, MarshalAs(UnmanagedType.Interface)] 
			out IBackgroundCopyJob ppJob);

		void EnumJobs(
			uint dwFlags,
			[Out, MarshalAs(UnmanagedType.Interface)]
			out IEnumBackgroundCopyJobs ppenum);

		/// <summary>
		/// hResult travels as an HRESULT; LanguageId picks the language of the returned text.
		/// </summary>
		void GetErrorDescription(
			[MarshalAs(UnmanagedType.Error)]
			Int32 hResult,
			uint LanguageId,
			[MarshalAs(UnmanagedType.LPWStr)]
			out string pErrorDescription);
	}
}
