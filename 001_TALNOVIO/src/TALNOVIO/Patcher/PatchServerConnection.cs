/*
 * Defines the abstract contract for talking to a patch server: each operation (authenticate, get
 * the current version, get the patch list manifest, get a patch path) comes as a blocking call
 * plus a Begin/End asynchronous pair. Callers obtain an instance through Create, which checks the
 * schemes of the three configured URIs and returns a flat-file implementation only when all of
 * them are supported. Disposal follows the standard finalizer pattern but only records that it
 * happened.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using TALNOVIO.Utilities;
using TALNOVIO.Downloaders;
using TALNOVIO.Patcher.Data.Client;
using TALNOVIO.PatchShared;
using TALNOVIO.Patcher.Resources;

namespace TALNOVIO.Patcher
{
	/// <summary>
	/// This class is the base class for 1 flat file scheme patch server connectivity classes.
	/// </summary>
	public abstract class PatchServerConnection : AsyncProgressUpdatingOperation, IDisposable
	{
        public enum Task
        {
            Authenticate,
            GetCurrentVersion,
            GetPatchListManifest
        }

        #region Data
        /// <summary>
        /// Set once by Dispose and never reset, so later Dispose calls do nothing.
        /// </summary>
        protected bool m_isDisposed = false;
        #endregion

        public abstract bool IsAuthenticated { get; }

        public abstract bool Authenticate();
        public abstract IAsyncResult BeginAuthenticate();
        public abstract bool EndAuthenticate(IAsyncResult result);
        public abstract bool EndAuthenticate();

        public abstract string GetCurrentVersion();
        public abstract IAsyncResult BeginGetCurrentVersion();
        public abstract string EndGetCurrentVersion(IAsyncResult result);
        public abstract string EndGetCurrentVersion();

        public abstract NCPatchServerResponsePatchListManifest GetPatchListManifest();
        public abstract IAsyncResult BeginGetPatchListManifest();
        public abstract NCPatchServerResponsePatchListManifest EndGetPatchListManifest(IAsyncResult result);
        public abstract NCPatchServerResponsePatchListManifest EndGetPatchListManifest();

        public abstract PatchType[] GetPatchPath(PatcherProductID productID, Version fromVersion, Version targetVersion, PatchTypes patchType);
        public abstract IAsyncResult BeginGetPatchPath(PatcherProductID productID, Version fromVersion, Version targetVersion, PatchTypes patchType);
        public abstract PatchType[] EndGetPatchPath(IAsyncResult result);
        public abstract PatchType[] EndGetPatchPath();

        protected static bool IsSupportedScheme(string scheme)
        {
            return (scheme == Uri.UriSchemeHttp || scheme == Uri.UriSchemeHttps || scheme == Uri.UriSchemeFile);
        }

        public static PatchServerConnection Create(ProductServerSettings serverSettings, IDownloadManager downloadManager, OperationStateChain operationStateChain)
        {
            // All three URIs must pass; for example https authenticate, http version and ftp
            // manifest falls through to the exception branch.
            if (IsSupportedScheme(serverSettings.AuthenticateUri.Scheme) &&
                IsSupportedScheme(serverSettings.CurrentVersionUri.Scheme) &&
                IsSupportedScheme(serverSettings.PatchListManifestUri.Scheme))
            {
                return new PatchServerConnectionFlatFile(serverSettings, downloadManager, operationStateChain);
            }
            else
            {
                string unsupportedSchemeString = null;
                // Tests run in the same order as the condition above, so the message names the
                // first failing URI's scheme; with ftp for both authenticate and manifest, the
                // authenticate scheme is reported.
                if (IsSupportedScheme(serverSettings.AuthenticateUri.Scheme) == false)
                {
                    unsupportedSchemeString = serverSettings.AuthenticateUri.Scheme;
                }
                else if (IsSupportedScheme(serverSettings.CurrentVersionUri.Scheme) == false)
                {
                    unsupportedSchemeString = serverSettings.CurrentVersionUri.Scheme;
                }
                else
                {
                    unsupportedSchemeString = serverSettings.PatchListManifestUri.Scheme;
                }

                // The outer exception carries the user-facing text, while the inner
                // ArgumentException holds the technical message for the same scheme.
                throw new UserFriendlyException(ErrorTypeId.InvalidPatchServerProtocolScheme, SR.UFExceptionInvalidPatchServerProtocolScheme(unsupportedSchemeString), new ArgumentException(SR.ExceptionInvalidPatchServerProtocolScheme(unsupportedSchemeString)));
            }
        }

        public PatchServerConnection(OperationStateChain operationStateChain) : base(operationStateChain)
        {}

        ~PatchServerConnection()
        {
            // Runs only if Dispose was never called, because Dispose suppresses finalization.
            Dispose(false);
        }

		public void Dispose()
		{
			Dispose(true);
			// Called after cleanup so the finalizer does not run a second pass on an object
			// already disposed.
			GC.SuppressFinalize(this);
		}

        /// <summary>
        /// Both the explicit and the finalizer path only set the flag; being private, subclasses
        /// cannot extend this cleanup through it.
        /// </summary>
        private void Dispose(bool isDisposing)
		{
            if (!m_isDisposed)
            {
                m_isDisposed = true;
            }
		}
	}
}
