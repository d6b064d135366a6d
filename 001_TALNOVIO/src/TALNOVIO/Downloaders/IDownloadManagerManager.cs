using System;
using System.Linq;

using TALNOVIO.Utilities;

namespace TALNOVIO.Downloaders
{
	/// <summary>
	/// Interface to make "Static" the hell out of DownloadManager
	/// </summary>
	/// <remarks>
	/// Remember... this is all done so that we can trigger downloads from deep within the patch process.
	/// </remarks>
	public interface IDownloadManagerManager
	{
		IDownloadManager[] Managers { get; }

		IDownloadManager CreateDownloadManager();
		/// <summary>
		/// Same signature as IDownloadManager.CancelAllTasks, applied across the managers this
		/// object holds.
		/// </summary>
		void CancelAllTasks(TimeSpan timeToWaitForGuaranteedCancellation);
	}
}
