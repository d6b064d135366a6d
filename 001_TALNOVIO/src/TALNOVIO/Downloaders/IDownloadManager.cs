using System;
using System.Collections.Generic;

using TALNOVIO.Utilities;

namespace TALNOVIO.Downloaders
{
	/// <summary>
	/// A manager class encapsulating the BackgroundCopyManager class. This wrapper
	/// presents a more easily used interface to the Bitwise BITS functionality.
	/// </summary>
	public interface IDownloadManager : IDisposable
	{
		#region Events
		/// <summary>
		/// Event signaled when this object is disposed
		/// </summary>
		event EventHandler Disposed;
		#endregion

		#region Methods
		/// <summary>
		/// Each overload adds one parameter to the one before; what the shorter forms supply for
		/// the missing arguments is up to the implementer.
		/// </summary>
		DownloadTask CreateTask(IList<FileManifest> files);
		DownloadTask CreateTask(IList<FileManifest> files, OperationStateChain stateChain);
		DownloadTask CreateTask(IList<FileManifest> files, OperationStateChain stateChain, DownloadLifetime lifetime);
		DownloadTask CreateTask(IList<FileManifest> files, OperationStateChain stateChain, DownloadLifetime lifetime, DownloadCredentials credentials);
		DownloadTask CreateTask(IList<FileManifest> files, OperationStateChain stateChain, DownloadLifetime lifetime, DownloadCredentials credentials, bool useBITS);

		DownloadTask GetTask(Guid jobID);

		/// <summary>
		/// The TimeSpan bounds how long to wait for cancellation to be confirmed before returning.
		/// </summary>
		void CancelAllTasks(TimeSpan timeToWaitForGuaranteedCancellation);
		#endregion

		#region Properties
		DownloadTask[] Tasks { get; }
		#endregion
	}
}
