using System;

namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Raised when a patch names its patch notes; PatchNotesURI is null when the patch has notes
	/// but no usable address.
	/// </summary>
	public class PatcherPatchNotesURIEventArgs : PatcherEventArgs
	{
		private Uri m_patchNotesURI;

		public Uri PatchNotesURI
		{
			get { return m_patchNotesURI; }
		}

		public PatcherPatchNotesURIEventArgs(Uri patchNotesURI)
		{
			m_patchNotesURI = patchNotesURI;
		}
	}
}
