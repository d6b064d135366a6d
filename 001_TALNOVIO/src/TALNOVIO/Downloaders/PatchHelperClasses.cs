/*
 * Defines the data passed around a download. The event argument types name the DownloadTask
 * concerned and add an exception, a success flag or progress counts. FileManifest describes one
 * file to fetch, and a DownloadTask copies an array of them when it is built. The progress
 * arguments let handlers ask for cancellation through a flag that cannot be cleared once set.
 */
using System;
using System.IO;
using TALNOVIO.Utilities;
using TALNOVIO.Downloaders.Resources;

namespace TALNOVIO.Downloaders
{
	#region Activation Event Args
	/// <summary>
	/// Base for the task-related event arguments. The constructor stores the task as given, with no
	/// null check.
	/// </summary>
	public class TaskEventArgs : EventArgs
	{
		private DownloadTask currentDownloadTask;

		public TaskEventArgs(DownloadTask task)
		{
			this.currentDownloadTask = task;
		}

		public DownloadTask Task
		{
			get
			{
				return currentDownloadTask;
			}
		}
	}

	/// <summary>
	/// Carries the same data as DownloadTaskErrorEventArgs, but as a separate type used for
	/// activation errors.
	/// </summary>
	public class ActivationTaskErrorEventArgs : TaskEventArgs
	{
		private Exception exception;

		public ActivationTaskErrorEventArgs( DownloadTask task, Exception exception) : base(task)
		{
			this.exception = exception;
		}

		/// <summary>
		/// Returns the exception related to the error.
		/// </summary>
		public Exception Exception
		{
			get
			{
				return exception;
			}
		}
	}

public class ActivationTaskCompleteEventArgs : TaskEventArgs
{
    private bool success;

    public ActivationTaskCompleteEventArgs( DownloadTask task, bool success):base(task)
    {
        this.success = success;
    }
    public bool Success
    {
        get
        {
            return success;
        }
    }
}

	#endregion

	#region Download Progress Event Args

	public class BaseDownloadProgressEventArgs : EventArgs
	{
		private long bytesTotal;

		private long bytesTransferred;

		private int filesTotal;

		private int filesTransferred;

		private bool cancel;

		/// <summary>
		/// The counts are stored as given. Nothing checks that the transferred values stay within
		/// the totals.
		/// </summary>
		public BaseDownloadProgressEventArgs(long bytesTotal, long bytesTransferred, int filesTotal, int filesTransferred)
		{
			this.bytesTotal = bytesTotal;
			this.bytesTransferred = bytesTransferred;
			this.filesTotal = filesTotal;
			this.filesTransferred = filesTransferred;
		}

		public long BytesTotal
		{
			get
			{
				return bytesTotal;
			}
		}

		public long BytesTransferred
		{
			get
			{
				return bytesTransferred;
			}
		}

		public int FilesTotal
		{
			get
			{
				return filesTotal;
			}
		}

		public int FilesTransferred
		{
			get
			{
				return this.filesTransferred;
			}
		}

		public bool Cancel
		{ 
			get 
			{ 
				return cancel; 
			} 
			set 
			{ 
				// Once any handler sets Cancel to true it stays true. If one handler sets true and
				// a later one sets false, cancel ? true : value still yields true, so handlers
				// sharing one args object cannot undo a cancel request.
				cancel = cancel ? true : value ; 
			} 
		}
	}

	/// <summary>
	/// Derives from the progress base, not from TaskEventArgs, so it carries its own task field and
	/// Task property.
	/// </summary>
	public class DownloadTaskProgressEventArgs : BaseDownloadProgressEventArgs
	{
		private DownloadTask task;

		public DownloadTaskProgressEventArgs(long bytesTotal, long bytesTransferred, int filesTotal, int filesTransferred, DownloadTask task) : base(bytesTotal,bytesTransferred, filesTotal, filesTransferred)
		{
			this.task = task;
		}
		public DownloadTask Task
		{
			get
			{
				return task;
			}
		}
	}

	public class DownloadTaskErrorEventArgs : TaskEventArgs
	{
		private Exception exception;

		public DownloadTaskErrorEventArgs(DownloadTask task, Exception exception) : base(task)
		{
			this.exception = exception;
		}

		/// <summary>
		/// Returns the exception related to the error.
		/// </summary>
		public Exception Exception
		{
			get
			{
				return exception;
			}
		}
	}

	#endregion

	#region FileManifest
	/// <summary>
	/// Describes one file to fetch: its source, its target file, its expected hash and, when known,
	/// its length. Every field is set once in a constructor and exposed read-only.
	/// </summary>
	public class FileManifest
	{
		private Uri m_sourceUri;

		private string m_fileHashValue;

		/// <summary>
		/// Kept as the raw string given, and never parsed here.
		/// </summary>
		private String m_fileDeadLine;
	
		private FileInfo m_targetFilename;

		/// <summary>
		/// Nullable, so a manifest can be built without knowing the length.
		/// </summary>
		private long? m_fileLength;

		public FileManifest(Uri sourceUri, FileInfo targetFilename, string hash, long? fileLength)
		{
			m_sourceUri = sourceUri;
			m_fileHashValue = hash;
			m_targetFilename = targetFilename;
			m_fileLength = fileLength;
            m_fileDeadLine = null;
		}

        /// <summary>
        /// Same as the first constructor, but also stores the deadline string.
        /// </summary>
        public FileManifest(Uri sourceUri, FileInfo targetFilename, string hash, long? fileLength, string deadLine)
        {
            m_sourceUri = sourceUri;
            m_fileHashValue = hash;
            m_targetFilename = targetFilename;
            m_fileLength = fileLength;
            m_fileDeadLine = deadLine;
        }

		public Uri SourceUri
		{
			get
			{
				return m_sourceUri;
			}
		}

		public string Hash
		{
			get
			{
				return m_fileHashValue;
			}
		}

		public FileInfo TargetFilename
		{
			get
			{
				return m_targetFilename;
			}
		}

		public long? FileLength
		{
			get
			{
				return m_fileLength;
			}
		}
     
        public string DeadLine
        {
            get
            {
                return m_fileDeadLine;
            }
        }
 
    }
	#endregion
}
