using System;
using System.IO;
using System.Security.Cryptography;
using System.Collections;
using TALNOVIO.Logging;
using System.Text;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// MD5Calculator provides the ability to asynchronously calculate MD5 hash values for
	/// given files.  It also has a built in hash table of calculated values that can be
	/// used to allieviate the need to re-calculate the MD5s of various files.
	/// 
	/// It is optimized to calculate hash values in a background thread.  Because of this
	/// there are several "calling conventions" for using it.
	/// </summary>
	public class MD5Calculator : AsyncProgressUpdatingOperation
	{
		/// <summary>
		/// This is used below...
		/// </summary>
		protected class CacheEntry
		{
			/// <summary>
			/// TimeStamp and Length together decide whether a cached hash is still valid.
			/// </summary>
			public DateTime TimeStamp;
			public string Hash;
			public long Length;
		}

		
		/// <summary>
		/// The buffer size to be used when creating a FileStream for the file being hashed
		/// </summary>
		protected static int s_file_buffer_size = 16384;		
		/// <summary>
		/// This is static, so it applies to every instance.
		/// </summary>
		public static int FileBufferSize	
		{
			get 
			{
				return s_file_buffer_size;
			}
			set 
			{
				s_file_buffer_size = value;
			}
		}

		/// <summary>
		/// Whether or not to use the internal md5 cache.
		/// If the cache is used, repeated calls to the same file with
		/// the same properties (after the first) will be instaneous.
		/// </summary>
		protected static bool m_use_caching = true;
		public static bool UseCaching	
		{
			get 
			{
				return m_use_caching;
			}
			set 
			{
				m_use_caching = value;
			}
		}

		/// <summary>
		/// m_cache
		///		This is the cache that stuff hashed with this class will live in up until it is 
		///			changed on disk.  
		/// </summary>
		protected static Hashtable m_cache = new Hashtable();

		/// <summary>
		/// Progress is reported through the given chain.
		/// </summary>
		public MD5Calculator(OperationStateChain operationStateChain) : base (operationStateChain)
		{

		}

		#region Public Calling Conventions

		public string GetMD5Hash(string filename) 
		{
			return (string)StartSynchronous(new GetMD5HashDelegate(InternalGetMD5Hash), new object[] {filename});
		}

		public IAsyncResult BeginGetMD5Hash(string filename) 
		{
			return Start(new GetMD5HashDelegate(InternalGetMD5Hash), new object[] {filename});
		}

		public string EndGetMD5Hash(IAsyncResult result) 
		{
			return EndAsynchronousCall(result) as string;
		}

		/// <summary>
		/// Ends whatever call is currently executing, which assumes only one is outstanding.
		/// </summary>
		public string EndGetMD5Hash() 
		{
			return EndGetMD5Hash(this.CurrentlyExecutingAsyncResult);
		}

		public IAsyncResult BeginHashMatches(string filename, string expected_hash) 		
		{
			return Start(new HashMatchesDelegate(InternalHashMatches), new object[] {filename, expected_hash});
		}

		public bool EndHashMatches(IAsyncResult result) 		
		{
			return (bool)EndAsynchronousCall(result);
		}

		public bool HashMatches(string filename, string expected_hash) 		
		{
			return (bool)StartSynchronous(new HashMatchesDelegate(InternalHashMatches), new object[] {filename, expected_hash});
		}

		public bool EndHashMatches() 
		{
			return EndHashMatches(this.CurrentlyExecutingAsyncResult);
		}

		#endregion 

		protected delegate byte[] ComputeHashDelegate(Stream stream);
		protected delegate string GetMD5HashDelegate(string filename);	
		protected delegate bool HashMatchesDelegate(string filename, string expected_hash);	

		/// <summary>
		/// The initial guess before any measurement is 25 MiB/s.
		/// </summary>
		protected static double s_average_bytes_per_second = (100.0*1024.0*1024.0)/4.0;
		protected static int s_total_files_patched = 0;
		
		/// <summary>
		/// Files under 1 MiB are ignored because their timing is too noisy. A zero duration gives
		/// infinity, which is skipped.
		/// </summary>
		protected static void UpdateBytesPerSecond(long bytes_processed, TimeSpan time_taken) 
		{
			// Don't do the calculation if the file is less than 1 mb...
			if (bytes_processed >= (1*1024*1024)) 
			{
				double new_bytes_per_second = bytes_processed * (1.0/time_taken.TotalSeconds);

				if (!Double.IsPositiveInfinity(new_bytes_per_second)) 
				{
					// Implement a running average
					if (s_total_files_patched == 0) 
					{
						s_average_bytes_per_second = new_bytes_per_second;
					} 
					else 
					{
						// Cumulative mean. For example, an average of 20 over 3 files plus a new
						// 40 gives (60+40)/4 = 25.
						s_average_bytes_per_second = ((s_average_bytes_per_second * s_total_files_patched) + new_bytes_per_second) / (s_total_files_patched+1);

						// From the earliest beta of the kernel patcher, we had a bug that was
						// bogusly implementing this running average function - it was causing
						// a division by zero that resulted in bogus estimates.
						if (s_average_bytes_per_second > 999999999) // 999,999,999
						{
							throw new Exception("too high");
						}
					}
					s_total_files_patched++;
				}
			}
		}

		protected static double GetEstimatedTime(long total_bytes) 
		{
			return total_bytes / s_average_bytes_per_second;
		}

		/// <summary>
		/// Returns null when the file does not exist. The cache is checked first, and a hit still
		/// reports full progress.
		/// </summary>
		protected string InternalGetMD5Hash(string filename) 
		{
			ThroughputOperationState md5_operation = (ThroughputOperationState)BeginOperation(
				new ThroughputOperationState(null, this, this.TailOperationProgress, null));
			FileStream file_stream = null;
			
			try 
			{
				// The key is normalized so that differently cased or slashed names share one
				// entry.
				string full_path = PathUtilities.NormalizePath(Path.GetFullPath(filename));
				CacheEntry cache_entry = null;

				// The file itself is opened by its real name; the normalized one is only the key.
				FileInfo file_info = new FileInfo(Path.GetFullPath(filename));

				if (!file_info.Exists) 
				{
					return null;
				}

				long bytes_total = file_info.Length;

				md5_operation.BytesTotal = bytes_total;
			
				bool is_new_cache_entry = false;
				if (UseCaching) 
				{
					cache_entry = (CacheEntry)m_cache[full_path];
				
					if (cache_entry != null) 
					{
						if (IsCacheEntryMatching(cache_entry, file_info)) 
						{
							md5_operation.BytesProcessed = bytes_total;
							return cache_entry.Hash;
						} 
						else 
						{
							// The cache entry was out of date, so we'll update the entry
							// with the current time stamp and length
							cache_entry.Hash = null;
						}
					} 
					else 
					{
						cache_entry = new CacheEntry();
						is_new_cache_entry = true;
					}
					// Stamps are taken before hashing, so a write during hashing leaves a
					// stale-looking entry that is recomputed next time.
					cache_entry.TimeStamp = file_info.LastWriteTime;
					cache_entry.Length = file_info.Length;
				}

				string hash_string = "";
				string temp_string = "";
				
				DateTime open_start_time = DateTime.Now;
				file_stream = GetFileStream(file_info.FullName);
				TimeSpan open_time = DateTime.Now - open_start_time;

				if (open_time.TotalSeconds > 5) 
				{
					Logger.LogWarning("It took " + open_time.TotalSeconds.ToString() + " seconds to open this file: " + full_path + "\n (There is probably virus scanner that is examining files as they're read, which is degrading performance.)");
				}

				// This line guarantees that our calculated hash will have a total
				// estimated seconds, so the code below will try to update the running average
				// bytes per second stuff.
				md5_operation.TotalEstimatedSeconds = Math.Max(0.05, GetEstimatedTime(bytes_total));
				md5_operation.ResetStartTime();   // Hashing should start really, really soon after this

				// Async version, which allows us to update the progress state
				MD5CryptoServiceProvider md5_service_provider = new MD5CryptoServiceProvider();

				ComputeHashDelegate compute_hash_delegate = new ComputeHashDelegate(md5_service_provider.ComputeHash);
				// Hashing runs on a thread-pool delegate, so this thread can poll for cancel and
				// post progress every 250 ms.
				IAsyncResult compute_result = compute_hash_delegate.BeginInvoke(file_stream, null, null);

				do 
				{
					CheckForCancel();

					float percentCalculated = 0.0f;
					if (md5_operation.TotalEstimatedSeconds != null) 
					{
						// Estimated progress is capped at 97% until the real hash finishes.
						percentCalculated = (float)Math.Min(0.97, md5_operation.ElapsedTime.TotalSeconds / md5_operation.TotalEstimatedSeconds.Value);
					}

					float estimatedBytesProcessed = percentCalculated * bytes_total;
					md5_operation.BytesProcessed = (long)estimatedBytesProcessed;
				} while (!compute_result.AsyncWaitHandle.WaitOne(250, true));
				
				// EndInvoke rethrows any exception from hashing.
				byte[] hash = compute_hash_delegate.EndInvoke(compute_result);
				
				md5_operation.BytesProcessed = bytes_total;

				UpdateBytesPerSecond(bytes_total, md5_operation.ElapsedTime);

				// If hashing or cancel throws before this line, the finally block closes the stream.
				file_stream.Close();

				temp_string = BitConverter.ToString(hash);
				// Gives 32 uppercase hex characters with no dashes.
				temp_string = temp_string.Replace("-", "");
				hash_string = temp_string;
				
				if (cache_entry != null) 
				{
					cache_entry.Hash = hash_string;
					
					// An existing stale entry is updated in place; only new entries are inserted.
					if (is_new_cache_entry) 
					{
						m_cache[full_path] = cache_entry;
					}
				}
     
				return hash_string;
			} 
			finally 
			{
				if (file_stream != null) 
				{
					file_stream.Close();
				}
				EndOperation();
			}
		}

		public static void UpdateCache(string filename, string hash) 
		{
			UpdateCache(new FileInfo(filename), hash);
		}
				
		/// <summary>
		/// Records a hash computed elsewhere, stamped with the file's current time and length.
		/// </summary>
		public static void UpdateCache(FileInfo file, string hash)
		{
			ArgumentValidation.CheckForEmptyString(hash, "hash");

			string full_path = PathUtilities.NormalizePath(file.FullName);

			CacheEntry cache_entry = new CacheEntry();
			cache_entry.TimeStamp = file.LastWriteTime;
			cache_entry.Length = file.Length;
			cache_entry.Hash = hash;
			m_cache[full_path] = cache_entry;	
		}


		public static void UpdateCacheAfterCopyOrMove(string sourceFilename, string destFilename) 
		{
			UpdateCacheAfterCopyOrMove(sourceFilename, new FileInfo(destFilename));
		}
		
		/// <summary>
		/// Copies the source's cached hash only when the source entry's length and time match the
		/// destination file.
		/// </summary>
		public static void UpdateCacheAfterCopyOrMove(string sourceFilename, FileInfo destFile) 
		{
			string full_path = PathUtilities.NormalizePath(Path.GetFullPath(sourceFilename));
			CacheEntry cache_entry = m_cache[full_path] as CacheEntry;
			if (IsCacheEntryMatching(cache_entry, destFile)) 
			{
				// Copy over the source cache file into the dest cache file, since the dest is a direct copy
				// of the source, also update the turnaround time estimate since we're not saving that in the cache...

				CacheEntry newCacheEntry = new CacheEntry();
				newCacheEntry.Hash = cache_entry.Hash;
				newCacheEntry.Length = cache_entry.Length;
				newCacheEntry.TimeStamp = destFile.LastWriteTime;
				
				string normalizedDestPath = PathUtilities.NormalizePath(destFile.FullName);
				m_cache[normalizedDestPath] = newCacheEntry;
			}
		}
		
		/// <summary>
		/// An empty or null hash counts as a miss.
		/// </summary>
		private static bool IsCacheEntryMatching(CacheEntry entry, FileInfo file) 
		{
			return entry != null && 
				!String.IsNullOrEmpty(entry.Hash) &&
				entry.Length == file.Length && 
				entry.TimeStamp == file.LastWriteTime;
		}

		/// <summary>
		/// InternalHashMatches 
		///		This function returns if the current file has the same md5sum as the 
		///		expected value.
		///  Parameters:
		///		filename - the file to inspect
		///		expected_hash - hash value to compare against
		///  Return value:
		///		true if they match, otherwise false
		/// </summary>
		protected bool InternalHashMatches(string filename, string expected_hash)
		{
			string returned_hash = InternalGetMD5Hash(filename);

			// The comparison ignores case. A missing file returns null, which matches only a null
			// expected hash.
			if (String.Equals(expected_hash, returned_hash, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			} 
			else 
			{
				return false;
			}
		}


		/// <summary>
		/// ConvertStringToByteArray
		///		this function takes a string and returns the equivalent byte array
		///	Returns:
		///		byte array of the string contents
		///	Parameters:
		///		data - string to be converted
		/// </summary>
		protected static byte[] ConvertStringToByteArray(string data)
		{

			//create an encoding object to ensure that 
			// the byte array generated is of correct type
			UnicodeEncoding encoding = new UnicodeEncoding();

			// use the getBytes method to convert the string to byte array
			return encoding.GetBytes(data);
		}
				
		/// <summary>
		/// <returns>a filestream of positive length.</returns>
		/// </summary>
		protected static FileStream GetFileStream(string filename) 
		{
			// FileShare.Read lets other readers open the file but blocks writers while it is
			// hashed.
			return new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read, FileBufferSize);
		}
	}
}
