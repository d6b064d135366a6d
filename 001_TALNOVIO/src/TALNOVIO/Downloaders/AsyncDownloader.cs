using System;
using TALNOVIO.Utilities;

namespace TALNOVIO.Downloaders
{
	/// <summary>
	/// Base of the downloaders DownloaderFactory hands out (BasicDownloader, BasicBitsDownloader).
	/// A DownloadTask drives one through these calls and reads IsBusy, Cancel and the progress of
	/// its operation chain from the base class.
	/// </summary>
	public abstract class AsyncDownloader : AsyncProgressUpdatingOperation
	{
		protected AsyncDownloader(OperationStateChain stateChain)
			: base(stateChain)
		{
		}

		/// <summary>
		/// Starts downloading the task's files on another thread; EndDownload waits for the end and
		/// rethrows what the download threw.
		/// </summary>
		public abstract IAsyncResult BeginDownload(DownloadTask task);

		public abstract void EndDownload(IAsyncResult result);

		/// <summary>
		/// Ends the download begun last.
		/// </summary>
		public abstract void EndDownload();

		/// <summary>
		/// Downloads the task's files and returns when they are all in place.
		/// </summary>
		public abstract void Download(DownloadTask task);
	}
}
