/*
 * Declares an abstract base for operations that repair patch target files and deal with corrupted
 * patch files, built on the async progress-updating operation type. The static Create factory
 * returns a BasicFileRepairer. Subclasses provide authentication, queueing and repair of target
 * files, and corrupted-file handling in both a blocking form and a Begin/End asynchronous form.
 */
using System;
using System.Xml.XPath;
using TALNOVIO.Logging;
using TALNOVIO.Utilities;
using TALNOVIO.Downloaders;

namespace TALNOVIO.Patcher
{
	internal abstract class FileRepairer : AsyncProgressUpdatingOperation, IDisposable
	{
		protected bool m_isDisposed;

		public static FileRepairer Create(PatcherProductID productID, string patchName, Version targetVersion,
			Uri baseUri, OperationStateChain operationStateChain, IDownloadManager downloadManager)
		{
			// The argument order differs from Create's: a null goes in before the state chain.
			return new BasicFileRepairer(productID, patchName, targetVersion, baseUri,
				downloadManager, null, operationStateChain);
		}

		protected FileRepairer(OperationStateChain operationStateChain)
			: base(operationStateChain)
		{
		}

		~FileRepairer()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			// After an explicit Dispose the finalizer is skipped, so the flag is set once.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Both the finalizer and Dispose reach this method. It ignores isDisposing and only sets
		/// the flag, so any later call does nothing.
		/// </summary>
		private void Dispose(bool isDisposing)
		{
			if (!m_isDisposed)
				m_isDisposed = true;
		}

		public abstract bool IsAuthenticated { get; }

		public abstract bool Authenticate();
		public abstract void QueueTargetFileForRepair(string groupName, string relativePath, string targetFilename,
			string expectedHash, long? expectedLength);
		public abstract void RepairQueuedTargetFiles();
		public abstract bool HandleCorruptedPatchFile(string groupName, string relativePath, string targetFilename,
			string expectedHash, long? expectedLength);
		public abstract IAsyncResult BeginHandleCorruptedPatchFile(string groupName, string relativePath, string targetFilename,
			string expectedHash, long? expectedLength);
		public abstract bool EndHandleCorruptedPatchFile(IAsyncResult result);
		public abstract bool EndHandleCorruptedPatchFile();
	}
}
