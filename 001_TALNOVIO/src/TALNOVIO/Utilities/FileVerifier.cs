using System;

namespace TALNOVIO.Utilities
{
	#region Imports
	
	using TALNOVIO.Logging;
	using System.IO;

	#endregion

	/// <summary>
	/// Checks a local file against an expected length and hash, either synchronously or as an
	/// asynchronous operation that reports progress through the state chain.
	/// </summary>
	public class FileVerifier : AsyncProgressUpdatingOperation
	{
		#region Constructors

		public FileVerifier(OperationStateChain operationStateChain) : base(operationStateChain)
		{
		}

		#endregion

		#region Public Methods

		/// <summary>Performs an asynchronous verification of an existing file, comparing expected length and hash</summary>
		/// <param name="filename">The filename of a local file to perform verification on</param>
		/// <param name="expectedHash">The expected computed-md5-hash of the local file (May be null; signifying this does not need to be checked)</param>
		/// <returns>An IAsyncResult object, which can be used to retrieve final results via EndVerifyFile(IAsyncResult result)</returns>
		public IAsyncResult BeginVerifyFile(string filename, string expectedHash)
		{
			return BeginVerifyFile(filename, expectedHash, null);
		}

		/// <summary>Performs an asynchronous verification of an existing file, comparing expected length and hash</summary>
		/// <param name="filename">The filename of a local file to perform verification on</param>
		/// <param name="expectedHash">The expected computed-md5-hash of the local file (May be null; signifying this does not need to be checked)</param>
		/// <param name="operationName">An operation name to include in all analysis and messages for this operation</param>
		/// <returns>An IAsyncResult object, which can be used to retrieve final results via EndVerifyFile(IAsyncResult result)</returns>
		public IAsyncResult BeginVerifyFile(string filename, string expectedHash, string operationName)
		{
			return BeginVerifyFile(filename, expectedHash, operationName, -1);
		}

		/// <summary>Performs an asynchronous verification of an existing file, comparing expected length and hash</summary>
		/// <param name="filename">The filename of a local file to perform verification on</param>
		/// <param name="expectedHash">The expected computed-md5-hash of the local file (May be null; signifying this does not need to be checked)</param>
		/// <param name="operationName">An operation name to include in all analysis and messages for this operation</param>
		/// <param name="expectedLength">The expected size of the given file (May be null; signifying this does not need to be checked)</param>
		/// <returns>An IAsyncResult object, which can be used to retrieve final results via EndVerifyFile(IAsyncResult result)</returns>
		public IAsyncResult BeginVerifyFile(string filename, string expectedHash, string operationName, long? expectedLength)
		{
			// The order of the arguments must match the parameters of VerifyFileDelegate, because
			// they are passed positionally.
			return Start(new VerifyFileDelegate(InternalVerifyFile), new object[] { filename, expectedHash, operationName, expectedLength });
		}

		/// <summary>Retrieves the passed/failed result from a previously-begun file-verification operation</summary>
		/// <param name="result">The IAsyncResult object returned from a call to BeginVerifyFile</param>
		/// <returns>Pass/Fail status of the file verification if the operation is complete, otherwise this method will block until the operation is complete</returns>
		public bool EndVerifyFile(IAsyncResult result)
		{
			return (bool)EndAsynchronousCall(result);
		}
		/// <summary>Retrieves the passed/failed result from a previously-begun file-verification operation</summary>
		/// <returns>Pass/Fail status of the file verification if the operation is complete, otherwise this method will block until the operation is complete</returns>
		public bool EndVerifyFile()
		{
			return EndVerifyFile(CurrentlyExecutingAsyncResult);
		}

		/// <summary>Performs a syncrhonous verification of an existing file, comparing expected length and hash</summary>
		/// <param name="filename">The filename of a local file to perform verification on</param>
		/// <param name="expectedHash">The expected computed-md5-hash of the local file (May be null; signifying this does not need to be checked)</param>
		/// <returns>True when both file size and hashes match, otherwise, false</returns>
		public bool VerifyFile(string filename, string expectedHash)
		{
			return VerifyFile(filename, expectedHash, null);
		}

		/// <summary>Performs a syncrhonous verification of an existing file, comparing expected length and hash</summary>
		/// <param name="filename">The filename of a local file to perform verification on</param>
		/// <param name="expectedHash">The expected computed-md5-hash of the local file (May be null; signifying this does not need to be checked)</param>
		/// <param name="operationName">An operation name to include in all analysis and messages for this operation</param>
		/// <returns>True when both file size and hashes match, otherwise, false</returns>
		public bool VerifyFile(string filename, string expectedHash, string operationName)
		{
			return VerifyFile(filename, expectedHash, operationName, -1);
		}

		/// <summary>Performs a syncrhonous verification of an existing file, comparing expected length and hash</summary>
		/// <param name="filename">The filename of a local file to perform verification on</param>
		/// <param name="expectedHash">The expected computed-md5-hash of the local file (May be null; signifying this does not need to be checked)</param>
		/// <param name="operationName">An operation name to include in all analysis and messages for this operation</param>
		/// <param name="expectedLength">The expected size of the given file (May be null; signifying this does not need to be checked)</param>
		/// <returns>True when both file size and hashes match, otherwise, false</returns>
		public bool VerifyFile(string filename, string expectedHash, string operationName, long? expectedLength)
		{
			return (bool)StartSynchronous(new VerifyFileDelegate(InternalVerifyFile), new object[] { filename, expectedHash, operationName, expectedLength });
		}

		/// <summary>Performs a syncrhonous verification of an existing file, comparing expected length and hash</summary>
		/// <param name="stateChain">The dynamic chain of operation states which will be updated to represent progress and state of this operation</param>
		/// <param name="filename">The filename of a local file to perform verification on</param>
		/// <param name="expectedHash">The expected computed-md5-hash of the local file (May be null; signifying this does not need to be checked)</param>
		/// <returns>True when both file size and hashes match, otherwise, false</returns>
		public static bool StaticVerifyFile(OperationStateChain stateChain, string filename, string expectedHash)
		{
			return StaticVerifyFile(stateChain, filename, expectedHash, null);
		}

		/// <summary>Performs a syncrhonous verification of an existing file, comparing expected length and hash</summary>
		/// <param name="stateChain">The dynamic chain of operation states which will be updated to represent progress and state of this operation</param>
		/// <param name="filename">The filename of a local file to perform verification on</param>
		/// <param name="expectedHash">The expected computed-md5-hash of the local file (May be null; signifying this does not need to be checked)</param>
		/// <param name="operationName">An operation name to include in all analysis and messages for this operation</param>
		/// <returns>True when both file size and hashes match, otherwise, false</returns>
		public static bool StaticVerifyFile(OperationStateChain stateChain, string filename, string expectedHash, string operationName)
		{
			return StaticVerifyFile(stateChain, filename, expectedHash, operationName, -1);
		}

		/// <summary>Performs a syncrhonous verification of an existing file, comparing expected length and hash</summary>
		/// <param name="stateChain">The dynamic chain of operation states which will be updated to represent progress and state of this operation</param>
		/// <param name="filename">The filename of a local file to perform verification on</param>
		/// <param name="expectedHash">The expected computed-md5-hash of the local file (May be null; signifying this does not need to be checked)</param>
		/// <param name="operationName">An operation name to include in all analysis and messages for this operation</param>
		/// <param name="expectedLength">The expected size of the given file (May be null; signifying this does not need to be checked)</param>
		/// <returns>True when both file size and hashes match, otherwise, false</returns>
		public static bool StaticVerifyFile(OperationStateChain stateChain, string filename, string expectedHash, string operationName, long? expectedLength)
		{
			FileVerifier verifier = new FileVerifier(stateChain);
			return verifier.VerifyFile(filename, expectedHash, operationName, expectedLength);
		}

		#endregion

		#region Internal Members

		/// <summary>
		/// Any negative or null expectedLength skips the length check, and a null expectedHash
		/// skips the hash. A file that exists with neither check set passes.
		/// </summary>
		protected bool InternalVerifyFile(string filename, string expectedHash, string operationName, long? expectedLength)
		{
			OperationState opState = BeginOperation(new OperationState(OperationType.VerifyFile, operationName, this, TailOperationProgress, null));

			bool success;
			try
			{
				Logger.LogInformation(string.Format("FileVerifier: Verifying: '{0}'  Expected Hash = '{1}'  Expected Length = {2}", 
					filename, expectedHash, expectedLength));

				FileInfo result = new FileInfo(filename);

				// If  file existence fails
				if (result.Exists == false)
				{
					Logger.LogInformation(string.Format("FileVerifier: FAIL: File does not exist: '{0}'", filename));
					// The assignment to success is only for the return value; success is not read
					// in finally.
					return (success = false);
				}
				else
				{
					// If we have a file length, and it isn't -1 (which has special meaning), then test it... Or, if we don't have a length, then test it
					if ((expectedLength != null && expectedLength.Value >= 0 && expectedLength == result.Length) || (expectedLength == null || expectedLength.Value < 0))
					{
						// If we have an expected hash, test it, else pass with just length
						if (expectedHash != null)
						{
							MD5Calculator calc = new MD5Calculator(OperationStateChain);
							// The hash calculation's progress is mapped onto 0-100 of this
							// operation.
							opState.StartMappingProgress(calc, 0, 100);
							string md5 = calc.GetMD5Hash(filename);
							// The comparison ignores case, so upper-case and lower-case hex hashes
							// both match.
							if (string.Equals(md5, expectedHash, StringComparison.OrdinalIgnoreCase))
							{
								Logger.LogInformation(string.Format("FileVerifier: PASS: Length and hash matches."));
								return (success = true);
							}
							else
							{
								Logger.LogInformation(string.Format("FileVerifier: FAIL: Length matches, but the hash does not. Expected Hash = {0}, Actual hash = {1}", expectedHash, md5));
								return (success = false);
							}
						}
						else
						{
							if (expectedLength >= 0 && expectedLength != null)
							{
								Logger.LogInformation(string.Format("FileVerifier: PASS: Length matches, and there is no hash to test against."));
							}
							else
							{
								Logger.LogInformation(string.Format("FileVerifier: PASS: File exists, and there is no hash or length to test against."));
							}
							return (success = true);
						}
					}
					else
					{
						Logger.LogInformation(string.Format("FileVerifier: FAIL: Length mismatch.  Actual Length= {0}", result.Length));
						return (success = false);
					}
				}
			}
			finally
			{
				EndOperation();
			}
		}
	
		protected delegate bool VerifyFileDelegate(string filename, string expectedHash, string operationName, long? expectedLength);

		#endregion

	}
}
