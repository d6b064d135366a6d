using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using TALNOVIO.Logging;
using TALNOVIO.Patcher.Resources;
using TALNOVIO.Utilities;
using UnRarNet;
using UnRarWrapper;

namespace TALNOVIO.Patcher.PatchUtilities
{
	#region PatchLoader class

	/// <summary>
	/// Class for loading a patch from either an exe or a folder.
	/// </summary>
	internal class PatchLoader : AsyncProgressUpdatingOperation
	{
		#region Private fields

		private PatchInfo m_info;
		private System.Reflection.Assembly m_patchAssembly = null;

		private RarProcessor m_rarProcessor;

		#endregion

		#region Properties

		/// <summary>
		/// Get the PatchInfo for the loaded patch.
		/// </summary>
		public PatchInfo Info
		{
			get { return m_info; }
		}

		#endregion

		#region Construction and destruction

		/// <summary>
		/// Initialize a new PatchLoader.
		/// </summary>
		public PatchLoader(string patchFilename)
			: this(patchFilename, null)
		{
		}

		/// <summary>
		/// Initialize a new PatchLoader.
		/// </summary>
		public PatchLoader(string patchFilename, OperationStateChain stateChain)
			: base(stateChain)
		{
			// Loading happens eagerly, so a bad patch file fails at construction.
			Load(patchFilename);
		}

		#endregion

		#region Loading

		/// <summary>
		/// Load the patch from the specified filename.
		/// </summary>
		/// <param name="filename"></param>
		protected void Load(string filename)
		{
				m_info = new PatchInfo(filename);

				if (m_info.Type == PatchType.SelfExecutable)
				{
					Logger.LogWarning(String.Format("Loading a self-executable patch ({0}).  Self-executable patches are deprecated.  This file will be locked until the Launcher is shut down.", filename));
					// The reflection-only context cannot run code from the file, but its embedded
					// resources can still be read.
					m_patchAssembly = Assembly.ReflectionOnlyLoadFrom(filename); // Only option as this assembly will later be used to create the main form to consume all progress updates.
				}

				// Created for every patch type, because manifest retrieval and extraction both go
				// through it.
				m_rarProcessor = new RarProcessor(OperationStateChain);
		}

		#endregion

		#region Extraction

		/// <summary>
		/// Extract the product names from this patch's manifest.
		/// </summary>
		/// <returns></returns>
		public PatcherProductID ExtractProductNames()
		{
			OperationState op = BeginOperation();

			try
			{
				// Child operations report over the whole 0–100 range; the mapping is always
				// stopped in the finally block.
				op.MapNextChildOperationProgress(0, 100);
				// The temporary manifest is disposed only after the product names have been parsed
				// from it, because return runs before the using block's disposal.
				using (TemporaryFile tempfile = new TemporaryFile())
				{
					RetrieveManifest(tempfile.Name);

					return PatchHelper.ExtractProductNameFromManifest(tempfile.Name);
				}
			}
			finally
			{
				op.StopMappingProgress();
				EndOperation();
			}
		}

		/// <summary>
		/// Extract all of this patch's files.
		/// </summary>
		/// <param name="targetDirectory">The directory the contents of the patch will be extracted to.</param>
		/// <param name="patchRootDirectory">The root directory the contents of the patch were extracted to.</param>
		/// <returns></returns>
		public void ExtractAllFiles(string targetDirectory, out string patchRootDirectory)
		{
			OperationState op = BeginOperation(SR.OperationExtractingPatchFiles);

			try
			{
				using (Stream rarStream = GetRarStream())
				{
					op.StartMappingProgress(m_rarProcessor, 0, 100);
					List<string> filenames = m_rarProcessor.ExtractAllFiles(rarStream,
						targetDirectory);

					// All of the files in the patch are expected to be in the same subdirectory, which 
					// should be the name of the patchfile.
					string firstFilename = filenames[0];
					int rootDirectoryIndex = firstFilename.IndexOf(Path.DirectorySeparatorChar);
					if (rootDirectoryIndex == -1)
					{
						throw new UserFriendlyException(ErrorTypeId.InvalidPatchFormat,
							SR.UFExceptionInvalidPatchFormat(m_info.Filename),
							new Exception("Every patch is expected to be compressed so that its files are in a subdirectory that is the name of the patch."));
					}

					// For a first entry "MyPatch\data\a.pak" this yields "MyPatch".
					patchRootDirectory = firstFilename.Substring(0, rootDirectoryIndex);
				}
			}
			finally
			{
				EndOperation();
			}
		}

		/// <summary>
		/// Inspects only the first entry's header. Returns null if the archive has no entries or
		/// that entry sits at the archive root.
		/// </summary>
		private static string GetRootDirectory(Stream rarStream)
		{
			RarFile firstFileTest = new RarFile(rarStream);
			firstFileTest.Open(OpenMode.FileList);

			string expectedRootDirectory = null;

			if (firstFileTest.ReadHeader())
			{
				int rootDirectoryIndex = firstFileTest.CurrentFile.FileName.IndexOf(Path.DirectorySeparatorChar);
				if (rootDirectoryIndex != -1)
				{
					expectedRootDirectory = firstFileTest.CurrentFile.FileName.Substring(0, rootDirectoryIndex);
				}
			}

			firstFileTest.Close();

			// Rewind so the caller can pass this same stream on to extraction, which reads the
			// archive from its start. This needs a seekable stream.
			rarStream.Seek(0, SeekOrigin.Begin);

			return expectedRootDirectory;
		}

		/// <summary>
		/// Retrieve this patch's manifest.
		/// </summary>
		/// <param name="targetFilename">The filename to store the manifest at.</param>
		public void RetrieveManifest(string targetFilename)
		{
			OperationState op = BeginOperation(SR.OperationExtractingPatchManifest);

			try
			{
				switch (m_info.Type)
				{
					case PatchType.SelfExecutable:
						// For any other exe version no manifest is written and no exception is
						// raised.
						switch (m_info.ExeVersion)
						{
							case PatchExeVersion.Version1:
								using (Stream rarStream = GetRarStream())
								{
									string expectedRootDirectory = GetRootDirectory(rarStream);

									if (expectedRootDirectory == null)
									{
										throw new UserFriendlyException(ErrorTypeId.InvalidPatchFormat,
											SR.UFExceptionInvalidPatchFormat(m_info.Filename),
											new Exception("Every patch is expected to be compressed so that its files are in a subdirectory that is the name of the patch."));
									}

									op.StartMappingProgress(m_rarProcessor, 0, 100);
									m_rarProcessor.ExtractFile(rarStream,
										string.Concat(expectedRootDirectory, @"\PatchManifest.xml"),
										targetFilename);
								}
								break;
							case PatchExeVersion.Version2:
								using (Stream manifestStream = GetManifestStream())
								{
									StreamUtilities.CopyStreamToFile(manifestStream, targetFilename);
								}
								break;
						}
						break;
					case PatchType.Raw:
						using (Stream rarStream = GetRarStream())
						{
							string expectedRootDirectory = GetRootDirectory(rarStream);

							op.StartMappingProgress(m_rarProcessor, 0, 100);
							m_rarProcessor.ExtractFile(rarStream,
								expectedRootDirectory + @"\PatchManifest.xml",
								targetFilename);
						}
						break;
				}
			}
			finally
			{
				EndOperation();
			}
		}

		private Stream GetRarStream()
		{
			// m_patchAssembly is set only for self-executable patches, so raw patches are read
			// straight from the file on disk.
			if (m_patchAssembly != null)
			{
				const string rarName = "Patch.rar";
				Stream rarStream = m_patchAssembly.GetManifestResourceStream(rarName);
				if (rarStream == null)
				{
					throw new UserFriendlyException(ErrorTypeId.InvalidPatchFormat, SR.UFExceptionInvalidPatchFormat(m_info.Filename),
						new ArgumentException(SR.ExceptionInvalidPatchFormat(m_info.Filename), m_info.Filename));
				}

				return rarStream;
			}
			else
			{
				return File.OpenRead(m_info.Filename);
			}
		}

		/// <summary>
		/// Valid only for self-executable patches; for raw patches m_patchAssembly is null.
		/// </summary>
		private Stream GetManifestStream()
		{
			const string manifestName = "PatchManifest.xml";
			return m_patchAssembly.GetManifestResourceStream(manifestName);
		}

		#endregion
	}
	#endregion
}
