using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Net;
using System.Threading;

using TALNOVIO.Logging;
using TALNOVIO.Utilities;
using TALNOVIO.Downloaders.Resources;

namespace TALNOVIO.Downloaders
{
	#region Basic Downloader

	/// <summary>
	/// Provides an implementation of asynchronous downloading using the WebRequest class.
	/// </summary>
	public class BasicDownloader : AsyncDownloader
	{
		#region Private Variables

		/// <summary>
		/// Specifies the length of time that must elapse between progress updates (in milliseconds).
		/// </summary>
		private const int MSBetweenUpdates = 250;

		/// <summary>
		/// An exception that was thrown while attempting to download a file.
		/// </summary>
		protected Exception m_thrownException;
		protected readonly TimeSpan DefaultTimeout = TimeSpan.FromSeconds(60);
		protected bool m_executing = false;

		private DateTime m_lastProgressUpdate = DateTime.MinValue;

		/// <summary>
		/// Number of bytes read since the last time progress was updated.
		/// </summary>
		private int m_bytesReadSinceLastUpdate = 0;

		// <summary>
		// Gets or sets the string to use as the user-agent string for the download.
		// </summary>
		private static string s_userAgentString = null;
		/// <summary>
		/// This is static and applies to every instance. A null or empty value leaves the
		/// framework's default User-Agent in place.
		/// </summary>
		public static string UserAgentString
		{
			get { return s_userAgentString; }
			set { s_userAgentString = value; }
		}

		#endregion Private Variables

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the BasicDownloader class.
		/// </summary>
		public BasicDownloader(OperationStateChain stateChain)
			: base(stateChain)
		{

		}

		#endregion Constructors
		
		#region AsyncDownloader Implementation

		/// <summary>
		/// Begins an asynchronous Download operation.
		/// </summary>
		/// <param name="task">The download task.</param>
		/// <returns>The IAsyncResult that represents the Download operation.</returns>
		public override IAsyncResult BeginDownload(DownloadTask task)
		{
			return Start(new DownloadDelegate(InternalDownload), new object[] { task });
		}

		/// <summary>
		/// Ends the asynchronous Download operation.
		/// </summary>
		/// <param name="result">The IAsyncResult instance returned by the BeginDownload call.</param>
		public override void EndDownload(IAsyncResult result)
		{
			EndAsynchronousCall(result);
		}

		/// <summary>
		/// Ends the asynchronous Download operation.
		/// </summary>
		public override void EndDownload()
		{
			EndDownload(CurrentlyExecutingAsyncResult);
		}
		
		/// <summary>
		/// Synchronously downloads the specified files.
		/// </summary>
		/// <param name="task">The download task.</param>
		public override void Download(DownloadTask task)
		{
			StartSynchronous(new DownloadDelegate(InternalDownload), new object[] { task });
		}

		#endregion AsyncDownloader Implementation
		
		#region Downloading

		/// <summary>
		/// Does the downloading by making http requests
		/// to download each URI using the request state
		/// created from the destination path.
		/// </summary>
		/// <param name="task">The download task holding the file manifests for files to download.</param>
		protected void InternalDownload(DownloadTask task)
		{
			FileManifest[] originalFileList = task.FilesToDownload;

			// TailOperationProgress becomes the parent of the overall operation, so this download
			// nests under whatever operation is already running.
			DownloadOperationState overallProgress = (DownloadOperationState)BeginOperation(
				new DownloadOperationState(OperationType.OverallDownloadProgress,
				Resources.SR.OperationDownloadingFiles(originalFileList.Length), this, TailOperationProgress));			
			
			try
			{
				// The schemes are checked up front so that an unsupported URI fails before any
				// request is sent or any file is touched.
				EnsureCanHandleUris(originalFileList);

				// Notifications are held back while FilesTotal and BytesTotal are filled in, so
				// listeners never see a half-built total. They are resumed before any byte is
				// downloaded.
				overallProgress.SuspendChangeNotifications();
				overallProgress.FilesTotal = originalFileList.Length;

				UriInfo[] uriInfos = new UriInfo[originalFileList.Length];
				FileManifest[] internalFileList = new FileManifest[originalFileList.Length];

				// Determine the file sizes.
				for (int i = 0; i < originalFileList.Length; i++)
				{
					FileManifest currentFile = originalFileList[i];

					// A negative FileLength means the size is unknown. With MinimizeHeaderRequests
					// set, no HEAD request is sent, so the file keeps an unknown length and the
					// overall total becomes null.
					if (currentFile.FileLength < 0 && !task.MinimizeHeaderRequests)
					{
						// We don't know the file size - figure out the size now.
						// Cache the UriInfo so we don't have to hit the URL twice.
						UriInfo uriInfo = GetUriInfo(currentFile.SourceUri);
						// This is cached by index so that IsFileAlreadyDownloaded can reuse it
						// instead of sending a second HEAD request for the same URI.
						uriInfos[i] = uriInfo;
						
						if (uriInfo.ContentLength >= 0)
						{
							// The caller's array is left untouched; the updated length lives only
							// in internalFileList.
							FileManifest mod = new FileManifest(currentFile.SourceUri, currentFile.TargetFilename, currentFile.Hash, uriInfo.ContentLength, currentFile.DeadLine);
							currentFile = mod;					
						}
					}

					internalFileList[i] = currentFile;
				}

				// Accumulate the total download size, and validate that we can download everything.
				overallProgress.BytesTotal = 0;
				foreach (FileManifest currentFile in internalFileList)
				{
					// One file of unknown or zero length makes the overall total unknown (null),
					// and the loop stops there. For example, lengths 100, 200 and -1 give null,
					// not 300.
					if (currentFile.FileLength > 0 && currentFile.FileLength != null)
					{
						overallProgress.BytesTotal += currentFile.FileLength;
					}
					else
					{
						overallProgress.BytesTotal = null;
						break;
					}
				}

				Logger.LogInformation(String.Format(
					"BasicDownloader: Downloading {0} files for a total of : {1} bytes.",
					overallProgress.FilesTotal, overallProgress.BytesTotal));

				overallProgress.ResumeChangeNotifications();

				// Now we can actually go perform the download for each file...
				for (int fileIndex = 0; fileIndex < internalFileList.Length; fileIndex++)
				{
					DownloadFile(task.SupportResume, overallProgress, uriInfos, internalFileList, fileIndex);

					// A file is counted only after DownloadFile returns. Any exception stops the
					// loop, so the count never includes a failed file.
					overallProgress.FilesProcessed++;
				}
			}
			finally
			{
				EndOperation();
			}
		}

		/// <summary>
		/// Downloads a single file from the list of files to download.
		/// </summary>
		/// <param name="overallProgress">The overall download progress.</param>
		/// <param name="uriInfos">the cached uri info for any downloaded URIs.</param>
		/// <param name="internalFileList">The list of files to download</param>
		/// <param name="fileIndex">The index to the file to download in internalFileList.</param>
		private void DownloadFile(bool supportResume, ThroughputOperationState overallProgress, UriInfo[] uriInfos, FileManifest[] internalFileList, int fileIndex)
		{
			FileManifest currentFile = internalFileList[fileIndex];

			// Make sure the file information is up to date.  Our cached target file object is likely out of date.
			currentFile.TargetFilename.Refresh();
			
			Logger.LogInformation(String.Format(
				"BasicDownloader: Downloading from \"{0}\" to \"{1}\".",
				currentFile.SourceUri,
				currentFile.TargetFilename.FullName));

			DownloadOperationState fileProgress = (DownloadOperationState)BeginOperation(
				new DownloadOperationState(OperationType.IndividualDownloadProgress, currentFile.TargetFilename.Name,
				Resources.SR.OperationDownloadingFile(Path.GetFileName(currentFile.SourceUri.ToString()), fileIndex + 1, internalFileList.Length), this, overallProgress, null));
			
			if (currentFile.FileLength >= 0 && currentFile.FileLength != null)
			{
				fileProgress.BytesTotal = currentFile.FileLength;

				// Helpful debug information
				fileProgress.FileName = Path.GetFileName(currentFile.SourceUri.ToString());
			}
		
			try
			{
				// See if we actually need to download this file.
				// This method also verifies that the existing file version is valid.
				long firstByteIndexToDownload = 0;
				bool alreadyDownloaded = IsFileAlreadyDownloaded(supportResume, uriInfos[fileIndex], currentFile, ref firstByteIndexToDownload);
				if (!alreadyDownloaded)
				{
					// By default the cache policy for this request will be to
					// satisfy it from the cache if possible, and otherwise
					// downloaded it.  We actually don't want to do this, we
					// always want to download it because some files - generally
					// updates to the launcher - may be at a constant URL but
					// are different binaries.  This causes the cache to present
					// us with a bad version of the launcher to run.
					WebRequest webRequest = WebRequest.Create(currentFile.SourceUri);
					webRequest.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);

					HttpWebRequest httpWebRequest = webRequest as System.Net.HttpWebRequest;
					if (httpWebRequest != null)
					{
						httpWebRequest.Accept = "*/*";
						if (!String.IsNullOrEmpty(UserAgentString))
							httpWebRequest.UserAgent = UserAgentString;
					}

					RequestState requestState = new RequestState(UriInfo.GetIdealBufferSize(currentFile.SourceUri));
					requestState.Request = webRequest;

					// Wrap this in a try
					try 
					{
						DirectoryUtilities.GuaranteeDirectoryExists(currentFile.TargetFilename.DirectoryName);
						// OpenWrite does not truncate the file. A partial file kept for resuming
						// therefore stays intact, and any non-resumable partial file has already
						// been deleted by IsFileAlreadyDownloaded.
						requestState.OutputStream = currentFile.TargetFilename.OpenWrite();
						
						// Account for any bytes we've already received - i.e. if we need to resume downloading.
						if (firstByteIndexToDownload != 0)
						{
							Logger.LogInformation(String.Format(
								"BasicDownloader: Resuming download of \"{0}\" from byte {1}",
								currentFile.SourceUri,
								firstByteIndexToDownload));

							if (currentFile.FileLength >= 0 && currentFile.FileLength != null)
							{
								// Progress is credited only when the full length is known, so that
								// a null BytesTotal is never compared against a partial count.
								overallProgress.BytesProcessed += (firstByteIndexToDownload+1);
								fileProgress.BytesProcessed = (firstByteIndexToDownload+1);
							}

							HttpWebRequest httpRequest = webRequest as HttpWebRequest;
							if (httpRequest != null)
							{
								// AddRange takes an int here, so the start offset is cast. The
								// output stream is then moved to the same offset so the remaining
								// bytes are appended after the part already on disk.
								httpRequest.AddRange((int)firstByteIndexToDownload);
								requestState.OutputStream.Seek(firstByteIndexToDownload, SeekOrigin.Begin);
							}
						}

						// The 60-second timeout covers GetResponse only. The asynchronous reads
						// that follow are not bounded by it.
						webRequest.Timeout = Convert.ToInt32(DefaultTimeout.TotalMilliseconds);
						WebResponse response = webRequest.GetResponse();
						requestState.Response = response;

						// Write the DNS resolved IPs out to the log in case we're trying to troubleshoot a download issue.
						try
						{
							// This lookup is for logging only; its exceptions are swallowed so
							// that a DNS problem cannot fail a download that has already
							// succeeded.
							IPAddress[] ips = Dns.GetHostAddresses(requestState.Response.ResponseUri.Host);
							uint count = 0;

							foreach (IPAddress ip in ips)
							{
								Logger.LogInformation(String.Format("BasicDownloader: Response Host \"{0}\" IP {1} = {2}",
									requestState.Response.ResponseUri.Host, count++, ip));
							}
						}
						catch(Exception)
						{
							// We don't care here BUT we should be able to DNS resolve the host.
						}

						requestState.ResponseStream = response.GetResponseStream();

						// This counter is shared across files because one instance downloads them
						// in sequence. Resetting it here keeps bytes left over from the previous
						// file from being credited to this one.
						m_bytesReadSinceLastUpdate = 0;
						m_thrownException = null;
						requestState.ResponseStream.BeginRead(
							requestState.BufferRead,
							0,
							requestState.BufferRead.Length,
							new AsyncCallback(ReadCallBack),
							requestState);

						// This blocks the download thread until ReadCallBack signals either end of
						// stream or a failure. The read chain itself runs on I/O callback threads.
						requestState.Done.WaitOne();

						// ReadCallBack cannot throw to this thread, so it stores the exception.
						// The stack trace is restored before rethrowing so that it still points at
						// the read that failed.
						if (m_thrownException != null)
						{
							ExceptionUtilities.RestoreStackTraceForDelayedRethrow(m_thrownException);
							throw m_thrownException;
						}

						Logger.LogInformation(String.Format(
							"BasicDownloader: Download of \"{0}\" completed successfully.",
							currentFile.SourceUri));
					}
					catch (Exception ex)
					{
						Logger.LogAndSwallowException(String.Format(
							"BasicDownloader: Error while downloading file: \"{0}\"",
							currentFile.SourceUri), ex);

						throw;
					}
					finally
					{
						// Release our output stream before we try to verify what we just downloaded
						if (requestState.OutputStream != null)
						{
							requestState.OutputStream.Close();
						}

						if (requestState.Response != null)
						{
							requestState.Response.Close();
						}
					}

					// Verify the hash of what we just downloaded - we might catch transmission problems!
					if (!FileVerifier.StaticVerifyFile(OperationStateChain, currentFile.TargetFilename.FullName, currentFile.Hash, Resources.SR.OperationExaminingDownloadedFile(currentFile.TargetFilename.Name), currentFile.FileLength))
					{
						throw new DownloadFileCorruptionException(currentFile);
					}
				}
				else
				{
					// The file has been previously downloaded.
					overallProgress.BytesProcessed += (fileProgress.BytesTotal != null) ? fileProgress.BytesTotal.Value : 0;
				}
			}
			finally
			{
				EndOperation();
			}
		}

		/// <summary>
		/// Checks if we've already downloaded the file to the target location - if so, returns true.
		/// If we've partially downloaded it, we figure out which byte we need to resume from if the
		/// server supports it.
		/// </summary>
		/// <param name="uriInfo">
		/// The cached UriInfo for this download URI - we ask the server to download this, so if this object is
		/// null, we will query information about the uri and its supported actions.
		/// </param>
		/// <param name="fileToDownload">The file being downloaded.</param>
		/// <param name="firstByteIndexToDownload">
		/// Upon return, if we've already downloaded part of the file, this will contain the index of the
		/// first byte that we need to download to complete the file.
		/// </param>
		/// <returns>True if the file has already been downloaded.</returns>
		private bool IsFileAlreadyDownloaded(bool supportResume, UriInfo uriInfo, FileManifest fileToDownload, ref long firstByteIndexToDownload)
		{
			bool downloadComplete = false;
			
			// If the file to download exists - we may have already downloaded it!
			// See how much of it we've downloaded, and if we can find the start of it.
			// If we can find the start of it, don't download anything twice!
			if (fileToDownload.TargetFilename.Exists)
			{
				OperationState checkExistingFileProgress = BeginOperation(Resources.SR.OperationExaminingExistingFile(fileToDownload.TargetFilename.Name));

				try
				{
					long? fileLengthToVerify = fileToDownload.FileLength;
					bool mayResume = false;

					// Examining the file is reported as 5%, hashing as 5–100%, and the resume
					// decision is set to 95%.
					UpdateOperationProgress(checkExistingFileProgress, null, 5);

					if (fileLengthToVerify >= 0 && fileLengthToVerify != null)
					{
						// A file whose length matches but which has no hash to check is not
						// treated as complete. It falls through and is deleted and downloaded
						// again.
						if (fileToDownload.TargetFilename.Length == fileLengthToVerify)
						{
							if (fileToDownload.Hash != null)
							{
								// Verify the hash to see if this is actually a fully downloaded file.
								MD5Calculator md5Calculator = new MD5Calculator(OperationStateChain);
								checkExistingFileProgress.StartMappingProgress(md5Calculator, 5, 100);

								if (md5Calculator.HashMatches(fileToDownload.TargetFilename.FullName, fileToDownload.Hash))
									downloadComplete = true;
							}
						}
						else if (fileToDownload.TargetFilename.Length < fileLengthToVerify)
						{
							// We don't have the full file - try checking if they support resume.
							if (supportResume)
							{
								if (uriInfo == null)
								{
									uriInfo = GetUriInfo(fileToDownload.SourceUri);
								}
								
								// Resuming requires both the caller's permission and the server
								// advertising byte ranges. Without either, the partial file is
								// removed.
								mayResume = uriInfo.SupportsResume;
							}
						}
					}
					
					// If we need to download it - figure out what to do about a partial file.
					if (!downloadComplete)
					{
						checkExistingFileProgress.ProgressPercent = 95;

						if (mayResume)
						{
							// Continue from where they left off.
							if (fileToDownload.TargetFilename.Length > 0)
							{
								// The existing length becomes the next byte index to request. For
								// example, 4096 bytes on disk resume from byte 4096.
								firstByteIndexToDownload = fileToDownload.TargetFilename.Length;
							}
						}
						else if (fileToDownload.TargetFilename.Length != 0)
						{
							// Nuke it - delete the file, and re-download from scratch.
							FileUtilities.ForceDelete(fileToDownload.TargetFilename);
						}
					}
					else
					{
						Logger.LogInformation(String.Format(
							"BasicDownloader: File already downloaded: \"{0}\" ",
							fileToDownload.SourceUri));
					}
				}
				finally
				{
					EndOperation();
				}
			}

			return downloadComplete;
		}
		#endregion Downloading

		#region Private Downloading Utilities

		/// <summary>
		/// Throws an exception if we can't handle downloading from one or more of the uris in the list.
		/// </summary>
		protected static void EnsureCanHandleUris(FileManifest[] files)
		{
			foreach (FileManifest file in files)
			{
				// Only http, https and file are accepted, which are the schemes WebRequest.Create
				// is expected to handle here.
				if (file.SourceUri.Scheme != Uri.UriSchemeHttp &&
					file.SourceUri.Scheme != Uri.UriSchemeHttps &&
                    file.SourceUri.Scheme != Uri.UriSchemeFile)

					throw new InvalidOperationException(
						Resources.SR.ExceptionInvalidDownloadProtocolScheme(file.SourceUri.Scheme));
			}
		}

		/// <summary>
		/// Performs a HEAD operation on the specified URI to get data about
		/// the size of content and whether or not it supports partial downloads.
		/// </summary>
		/// <param name="uri">The URI to perform the HEAD operation on.</param>
		/// <returns>A UriInfo that represents information about the URI.</returns>
		protected UriInfo GetUriInfo(Uri uri)
		{
			WebRequest request = WebRequest.Create(uri);
			request.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
			request.Timeout = (int)DefaultTimeout.TotalMilliseconds;

			HttpWebRequest httpWebRequest = request as HttpWebRequest;
			if (httpWebRequest != null)
			{
				httpWebRequest.Accept = "*/*";
				if (!String.IsNullOrEmpty(UserAgentString))
					httpWebRequest.UserAgent = UserAgentString;
			}
			return new UriInfo(request);
		}
		#endregion Private Downloading Utilities

		#region Async Callbacks
		/// <summary>
		/// Handles an asynchronous read event.
		/// </summary>
		private void ReadCallBack(IAsyncResult asyncResult)
		{
			try
			{
				RequestState requestState = (RequestState) asyncResult.AsyncState;
				Stream responseStream = requestState.ResponseStream;
				int read = responseStream.EndRead(asyncResult);
				if (read > 0)
				{
					m_bytesReadSinceLastUpdate += read;
					requestState.OutputStream.Write(requestState.BufferRead, 0, read);
						
					// Progress is flushed at most once every MSBetweenUpdates ms. Bytes read in
					// between are accumulated, so no count is lost, only delayed.
					if (m_lastProgressUpdate == DateTime.MinValue ||
						DateTime.Now - m_lastProgressUpdate >= TimeSpan.FromMilliseconds(MSBetweenUpdates))
					{
						m_lastProgressUpdate = DateTime.Now;
						
						// This assumes the chain holds the overall operation at the top and the
						// current file's operation at the bottom, as set up by InternalDownload
						// and DownloadFile.
						DownloadOperationState overallProgress = (DownloadOperationState)TopOperationProgress;
						DownloadOperationState fileProgress = (DownloadOperationState)BottomOperationProgress;

						overallProgress.BytesProcessed += m_bytesReadSinceLastUpdate;
						fileProgress.BytesProcessed += m_bytesReadSinceLastUpdate;
						m_bytesReadSinceLastUpdate = 0;
					}

					// The next read is issued only after the buffer has been written, so there is
					// only ever one read in flight and the shared buffer is never overwritten
					// while in use.
					responseStream.BeginRead(
						requestState.BufferRead,
						0,
						requestState.BufferRead.Length,
						new AsyncCallback(ReadCallBack),
						requestState);
				}
				else
				{
					// A zero-byte read marks the end of the stream and wakes the waiting download
					// thread.
					requestState.Done.Set();
				}
			}
			catch(Exception e)
			{
				// Any failure, including a failed write or cast, is handed to the waiting thread.
				// Done must be set on every path, otherwise WaitOne would block for ever.
				m_thrownException = e;
				RequestState requestState = (RequestState) asyncResult.AsyncState;
				requestState.Done.Set();
			}
		}
		#endregion Async Callbacks

		#region RequestState

		/// <summary>
		/// Holds information for a WebRequest execution state.
		/// </summary>
		protected class RequestState
		{
			/// <summary>
			/// A buffer for our data being read.
			/// </summary>
			public byte[] BufferRead;

			/// <summary>
			/// The wait handle on which to wait for the work to complete.
			/// </summary>
			public ManualResetEvent Done = new ManualResetEvent(false);

			// The stream containing the file to download!
			public WebRequest Request;
			public WebResponse Response;
			public Stream ResponseStream;

			// The stream to which we are downloading
			public Stream OutputStream;

			/// <summary>
			/// Initializes a new instance of the RequestState class.
			/// </summary>
			public RequestState(int bufferSize)
			{
				BufferRead = new byte[bufferSize];
				Request = null;
				ResponseStream = null;
			}
		}

		#endregion RequestState

		#region UriInfo

		/// <summary>
		/// A UriInfo represents information about a URI that can be
		/// obtained when making a request for it.
		/// </summary>
		protected class UriInfo
		{
			/// <summary>
			/// The Uri that this class represents.
			/// </summary>
			protected Uri m_uri;

			/// <summary>
			/// The content-length header returned by the request.
			/// </summary>
			protected long m_contentLength = -1;

			/// <summary>
			/// True if the resource identified by this Uri supports resume.
			/// </summary>
			protected bool m_supportsResume;

			/// <summary>
			/// The response headers returned by the request.
			/// </summary>
			protected WebHeaderCollection m_headers;

			/// <summary>
			/// Gets the Uri that this class represents.
			/// </summary>
			public Uri Uri { get { return m_uri; } }

			/// <summary>
			/// Gets if the resource supports resume.
			/// </summary>
			public bool SupportsResume { get { return m_supportsResume; } }

			/// <summary>
			/// Gets the content length returned by the request.
			/// </summary>
			public long ContentLength { get { return m_contentLength; } }

			/// <summary>
			/// Gets the headers returned by the request.
			/// </summary>
			public WebHeaderCollection Headers { get { return m_headers; } }

			public static int GetIdealBufferSize(Uri uri)
			{
				if (uri.Scheme == Uri.UriSchemeFile)
					return 10 << 10;
				else
					return 1 << 10;
			}
			/// <summary>
			/// Initializes a new instance of the UriInfo class.
			/// </summary>
			/// <param name="request">The request on which to perform the HEAD method on to determine the UriInfo.</param>
			public UriInfo(WebRequest request)
			{
				m_uri = request.RequestUri;
				// Setting HEAD before GetResponse means only headers are fetched. ContentLength
				// stays as reported by the response, and -1 means unknown.
				request.Method = "HEAD";

				using (WebResponse response = request.GetResponse())
				{
					try
					{
						m_contentLength = response.ContentLength;

						HttpWebRequest httpWebRequest = request as HttpWebRequest;
						if (httpWebRequest != null)
						{
							string acceptRangesHeaderValue = response.Headers["Accept-Ranges"];

							// Resume is assumed only for HTTP with an exact "bytes" Accept-Ranges
							// value. A "none" value or a missing header leaves it false.
							if (acceptRangesHeaderValue == "bytes")
								m_supportsResume = true;
						}
					}
					finally
					{
						response.Close();
					}
				}
			}
		}
		#endregion UriInfo

		// This is the delegate used for downloading on a seperate
		// thread in order to not block the main, processing thread.
		protected delegate void DownloadDelegate(DownloadTask task);
	}
	#endregion Basic Downloader

}
