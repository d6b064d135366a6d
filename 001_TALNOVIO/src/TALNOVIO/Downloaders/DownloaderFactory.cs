using TALNOVIO.Downloaders.Resources;
using TALNOVIO.Utilities;
using TALNOVIO.Logging;
using System;
using System.Net;

namespace TALNOVIO.Downloaders
{
	/// <summary>
	/// Simple factory for building asynchronous download objects of the proper format to work
	/// the given url protocol (file, http or https).  A BITS implementation is used when BITS is
	/// usable, otherwise a basic implementation is used.
	/// </summary>
	public class DownloaderFactory
	{
		/// <summary>
		/// Created lazily with double-checked locking on s_syncObject, so concurrent first access
		/// builds only one instance.
		/// </summary>
		protected static DownloaderFactory s_instance;
        private static object s_syncObject = new object();

        /// <summary>
        /// This is a per-instance switch that can turn BITS off even when the machine supports it.
        /// It is checked on every CreateDownloader call.
        /// </summary>
        private bool m_allowBITSDownloading = true;

        public bool AllowBITSDownloading
        {
            get
            {
                return m_allowBITSDownloading;
            }
            set
            {
                m_allowBITSDownloading = value; 
            }
        }


        /// <summary>
        /// Null means the test has not run or could not reach the test URL. True or false is the
        /// cached result of RunBITSTest, shared by all callers.
        /// </summary>
        private static bool? s_isBITSUsable;
        public static bool? IsBITSUsable
        {
            get
            {
                return s_isBITSUsable;
            }
            protected set
            {
                s_isBITSUsable = value;
            }
        }

        public static DownloaderFactory Instance
		{
			get
			{
                if (s_instance == null)
                {
                    lock (s_syncObject)
                    {
                        if (s_instance == null)
                            s_instance = new DownloaderFactory();
                    }
                }

				return s_instance;
			}
		}

        // we test against this URL because BITS can run in a mode where only downloads from
        // MS supported URLs are allowed.
        private static Uri s_bitsTestURL = new Uri("http://launcher.patcher.example/NCLauncher/Main/Manifests/CurrentVersion.xml");

        /// <summary>
        /// Setting this only changes future tests. A result already cached in IsBITSUsable is not
        /// reset.
        /// </summary>
        public static Uri BITSTestURL
        {
            get { return s_bitsTestURL; }
            set { s_bitsTestURL = value; }
        }

        /// <summary>
        /// Returns null when the plain HTTP request fails. That leaves the question open, so the
        /// next CreateDownloader call runs the test again.
        /// </summary>
        public static bool? RunBITSTest()
        {
            try
            {
                Logger.LogInformation("BITS Test: Starting...");

                bool downloadedWithHTTPWebRequest = false;


                // First use an HTTPWebRequest to try to download and make sure that the URL is usable in the first place.

                try
                {
                    Logger.LogInformation("BITS Test: Downloading using an HTTPWebRequest...");
                    WebRequest webRequest = WebRequest.Create(BITSTestURL);
                    // Caching is turned off so the request really reaches the server instead of
                    // being answered from a local cache.
                    webRequest.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);

                    if (webRequest is HttpWebRequest)
                    {
                        HttpWebRequest httpWebRequest = (HttpWebRequest) webRequest;
                        httpWebRequest.Accept = "*/*";

                    }

                    // 30000 ms. Any failure here is logged and swallowed, and BITS is not blamed
                    // for it.
                    webRequest.Timeout = (int)TimeSpan.FromSeconds(30).TotalMilliseconds;

                    // The response is not disposed here. Only reaching this line without an
                    // exception matters.
                    webRequest.GetResponse();

                    downloadedWithHTTPWebRequest = true;

                    Logger.LogInformation("BITS Test: Success downloading with a HTTPWebRequest...");
                }
                catch (Exception e)
                {
                    Logger.LogAndSwallowException("BITS Test: found that the URL couldn't even be downloaded by the WebClient...\n Will try again later.", e);
                }

                // BITS is tested only after the URL is known to be reachable, so a network outage
                // does not mark BITS as unusable.
                if (downloadedWithHTTPWebRequest)
                {
                    // A null state chain is passed because this test download reports progress to
                    // no one.
                    BasicBitsDownloader bitsDownloader = new BasicBitsDownloader(null);

                    using (TemporaryFile tempFile = new TemporaryFile())
                    {
                        Logger.LogInformation("BITS Test: Downloading in foreground...");

                        FileManifest file = new FileManifest(BITSTestURL, new System.IO.FileInfo(tempFile.Name), null, null);

                        // The transient lifetime and the temporary file mean nothing from the test
                        // is kept after the using block ends.
                        DownloadTask testTask = new
                            DownloadTask(new FileManifest[] { file }, null, DownloadLifetime.Transient, null, true, null);

                        // make sure it is a foreground download
                        testTask.Priority = DownloadPriority.Foreground;
                        // Transient errors are not tolerated, so a BITS job that stalls or retries
                        // fails within the test window instead of waiting.
                        testTask.TolerateTransientErrors = false;
                        testTask.NoProgressTimeout = TimeSpan.FromSeconds(30);

                        IAsyncResult asyncResult = bitsDownloader.BeginDownload(testTask);

                        // The wait is one second longer than the 30-second no-progress timeout, so
                        // BITS can report its own timeout first.
                        if (asyncResult.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(31), false))
                        {
                            // EndDownload can throw a download error, and the outer catch then
                            // records that BITS is not usable.
                            bitsDownloader.EndDownload(asyncResult);
                            IsBITSUsable = true;
                            Logger.LogInformation("BITS Test: BITS is usable");
                        }
                        else
                        {
                            IsBITSUsable = false;
                            Logger.LogInformation("BITS Test timeout: BITS is not usable.");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from BITS itself is cached as false, so later downloads go
                // straight to the basic downloader.
                IsBITSUsable = false;
                Logger.LogAndSwallowException("BITS Test: Found that BITS was not actually usable:", e);
            }

            return IsBITSUsable;
        }

		private DownloaderFactory()
		{
		}

        /// <summary>
        /// See CreateDownloader(OperationStateChain, FileManifest[], bool)
        /// </summary>
        public AsyncDownloader CreateDownloader(OperationStateChain operationStateChain, FileManifest[] manifests)
        {
            return CreateDownloader (operationStateChain, manifests, true);
        }

        /// <summary>
        /// Simply creates an AsyncDownloader from the given FileManifests, using the scheme from the SourceURI.
        /// </summary>
        /// <param name="operationStateChain">Operations chain with which the downloader should connect.</param>
        /// <param name="manifests">Set of manifests containing the URIs from which the schemes will be taken.</param>
        /// <returns>A BITS downloader if BITS is usable, otherwise a basic downloader.</returns>
        public AsyncDownloader CreateDownloader(OperationStateChain operationStateChain, FileManifest[] manifests, bool useBITS)
        {
            // Only the scheme of each manifest is used. A null SourceUri throws
            // NullReferenceException.
            string[] schemes = new string[manifests.Length];

            for (int i = 0; i < manifests.Length; i++)
                schemes[i] = manifests[i].SourceUri.Scheme;

            return CreateDownloader(operationStateChain, schemes, useBITS);
        }

        /// <summary>
        /// Simply creates an AsyncDownloader from the given Uri.
        /// </summary>
        /// <param name="operationStateChain">Operations chain with which the downloader should connect.</param>
        /// <param name="uri">Uri from which the scheme will be taken.</param>
        /// <returns>A BITS downloader if BITS is usable, otherwise a basic downloader.</returns>
        public AsyncDownloader CreateDownloader(OperationStateChain operationStateChain, Uri uri)
        {
            return CreateDownloader(operationStateChain, uri, true);
        }

        /// <summary>
        /// Simply creates an AsyncDownloader from the given Uri.
        /// </summary>
        /// <param name="operationStateChain">Operations chain with which the downloader should connect.</param>
        /// <param name="uri">Uri from which the scheme will be taken.</param>
        /// <param name="useBITS">If true (and the system supports it), a BITS downloader will be used.  Otherwise, a basic downloader will be used.</param>
        /// <returns>A BITS downloader if BITS is usable, otherwise a basic downloader.</returns>
        public AsyncDownloader CreateDownloader(OperationStateChain operationStateChain, Uri uri, bool useBITS)
        {
            return CreateDownloader (operationStateChain, uri.Scheme, useBITS);
        }

        /// <summary>
        /// Simply creates an AsyncDownloader from the given scheme.  
        /// </summary>
        /// <param name="operationStateChain">Operations chain with which the downloader should connect.</param>
        /// <param name="scheme">Scheme to use to construct the downloader (usually file, http or https).</param>
        /// <returns>A BITS downloader if BITS is usable, otherwise a basic downloader.</returns>
        public AsyncDownloader CreateDownloader(OperationStateChain operationStateChain, string scheme)
        {
            return CreateDownloader(operationStateChain, scheme, true);
        }

        /// <summary>
        /// Simply creates an AsyncDownloader from the given scheme.  
        /// </summary>
        /// <param name="operationStateChain">Operations chain with which the downloader should connect.</param>
        /// <param name="scheme">Scheme to use to construct the downloader (usually file, http or https).</param>
        /// <param name="useBITS">If true (and the system supports it), a BITS downloader will be used.  Otherwise, a basic downloader will be used.</param>
        /// <returns>A BITS downloader if BITS is usable, otherwise a basic downloader.</returns>
        public AsyncDownloader CreateDownloader(OperationStateChain operationStateChain, string scheme, bool useBITS)
        {
            return CreateDownloader(operationStateChain, new string[] { scheme }, useBITS);
        }

        /// <summary>
        /// Simply creates an AsyncDownloader supporting the given array of Uris to be downloaded independently.
        /// </summary>
        /// <param name="operationStateChain">Operations chain with which the downloader should connect.</param>
        /// <param name="uris">Uris from which the schemes will be taken.</param>
        /// <returns>A BITS downloader if BITS is usable, otherwise a basic downloader.</returns>
        public AsyncDownloader CreateDownloader(OperationStateChain operationStateChain, Uri[] uris)
        {
            return CreateDownloader(operationStateChain, uris, true);
        }

        /// <summary>
        /// Simply creates an AsyncDownloader supporting the given array of Uris to be downloaded independently.
        /// </summary>
        /// <param name="operationStateChain">Operations chain with which the downloader should connect.</param>
        /// <param name="uris">Uris from which the schemes will be taken.</param>
        /// <param name="useBITS">If true (and the system supports it), a BITS downloader will be used.  Otherwise, a basic downloader will be used.</param>
        /// <returns>A BITS downloader if BITS is usable, otherwise a basic downloader.</returns>
        public AsyncDownloader CreateDownloader(OperationStateChain operationStateChain, Uri[] uris, bool useBITS)
        {
            string[] schemes = new string[uris.Length];

            for (int i = 0; i < uris.Length; i++)
                schemes[i] = uris[i].Scheme;

            return CreateDownloader(operationStateChain, schemes, useBITS);
        }

        /// <summary>
        /// Simply creates an AsyncDownloader supporting the given schemes to be downloaded independently.
        /// </summary>
        /// <param name="operationStateChain">Operations chain with which the downloader should connect.</param>
        /// <param name="schemes">Schemes to use to construct the downloader (usually file, http or https).</param>
        /// <returns>A BITS downloader if BITS is usable, otherwise a basic downloader.</returns>
        public AsyncDownloader CreateDownloader(OperationStateChain operationStateChain, string[] schemes)
        {
            return CreateDownloader(operationStateChain, schemes, true);
        }

        /// <summary>
        /// Simply creates an AsyncDownloader supporting the given schemes to be downloaded independently.
        /// </summary>
        /// <param name="operationStateChain">Operations chain with which the downloader should connect.</param>
        /// <param name="schemes">Schemes to use to construct the downloader (usually file, http or https).</param>
        /// <param name="useBITS">If true (and the system supports it), a BITS downloader will be used.  Otherwise, a basic downloader will be used.</param>
        /// <returns>A BITS downloader if BITS is usable, otherwise a basic downloader.</returns>
        public AsyncDownloader CreateDownloader(OperationStateChain operationStateChain, string[] schemes, bool useBITS)
        {
            // we will instantiate a BITS downloader dependent upon the system being able to work with BITS.
            // The first time, we will test to see if it is really usable (make sure group policy isn't disabling BITS
            // resumption in untrusted contexts).

            foreach (string scheme in schemes)
            {
                // Every scheme is checked before any BITS probing, so an unsupported scheme throws
                // even when BITS would not be used.
                if (!(scheme == Uri.UriSchemeFile || scheme == Uri.UriSchemeHttp || scheme == Uri.UriSchemeHttps))
                    throw new ArgumentException(SR.ExceptionInvalidDownloadProtocolScheme(scheme));
            }

            // BITS below 2.0 is treated like no BITS. Reading HighestSupportedBITSVersion also
            // sets COM security, so it must come before any BITS object is created.
            if (useBITS && AllowBITSDownloading && BITSVersionHelper.HighestSupportedBITSVersion >= BITSVersion.Version2_0)
            {
                // The test runs here without holding any lock, so concurrent first calls may each
                // run it.
                if (DownloaderFactory.s_isBITSUsable == null)
                {
                    RunBITSTest();
                }

                // After a test that returned null, the check is != false, so BITS is still chosen
                // even though it is unverified.
                if (DownloaderFactory.s_isBITSUsable != false)
                {
                    return new BasicBitsDownloader(operationStateChain);
                }
                else
                {
                    Logger.LogInformation("Using BasicDownloader since BITS doesn't work.");
                }
            }

            return new BasicDownloader(operationStateChain);
            
        }
    }
}
