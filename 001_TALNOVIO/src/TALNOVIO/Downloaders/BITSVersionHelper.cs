using System;
using TALNOVIO.Logging;
using SharpBits.Base;

namespace TALNOVIO.Downloaders
{
    /// <summary>
    /// Helper class for determining the highest BITS version supported by the client machine.
    /// </summary>
    public class BITSVersionHelper
    {
        /// <summary>
        /// Holds the result once the probe has run. Null means no probe yet, and Disabled also
        /// covers a failed probe.
        /// </summary>
        protected static BITSVersion? s_bitsVersion = null;

        /// <summary>
        /// Determines the highest level of BITS we can talk to.  This will also call InitializeSecurity
        /// to set our process COM security to the proper BITS values that the production client will get when run.
        /// BITS may fail with E_ACCESSDENIED if InitializeSecurity has not been called, which
        /// means we must call CoInitializeSecurity before most any other usage.  That means this property must be
        /// accessed before most any other BITS-related calls, including creating BITS specific downloaders via the
        /// DownloaderFactory.  Alternatively, DownloaderFactory.CreateDownloader with useBITS set to false
        /// will instead create a basic downloader.
        /// </summary>
        public static BITSVersion HighestSupportedBITSVersion
        {
            get
            {
                // The probe runs only once per process, so a later change on the machine (BITS
                // starting or being disabled) goes unseen until restart.
                if (s_bitsVersion.HasValue)
                    return s_bitsVersion.Value;

                try
                {
                    // Disabled is stored before any probing, so an exception or a failed security
                    // call leaves Disabled cached instead of null.
                    s_bitsVersion = BITSVersion.Disabled;

                    // This call is critical to operation, because when we're running under the debugger, it
                    // doesn't necessarily get called automatically by .net framework.  If it fails, there's
                    // no reason to continue, because we will never be able to access BITS if we don't.

                    if (!CommonObjectModel.InitializeSecurity())
                        return s_bitsVersion.Value;

                    // This runs only after InitializeSecurity succeeds, because creating BITS
                    // objects before that can fail with access denied.
                    s_bitsVersion = GetBITSVersion();
                }
                catch (SystemException e)
                {
                    // essentially any exception means that there is no BITS

                    Logger.LogInformation(e.ToString());
                }

                return s_bitsVersion.Value;
            }
        }

        private delegate BITSVersion GetBITSVersionThreadDelegate();

        /// <summary>
        /// Takes up to 15 seconds. On timeout the worker keeps running in the background and
        /// Disabled is returned.
        /// </summary>
        private static BITSVersion GetBITSVersion()
        {
            // We want to run this in a different thread because in some cases the call could block for an indeterminate amount of time.
            GetBITSVersionThreadDelegate getBITSVersionThreadDelegate = new GetBITSVersionThreadDelegate(GetBITSVersionThread);

            IAsyncResult result = getBITSVersionThreadDelegate.BeginInvoke(null, null);

            // Waits at most 15 seconds. If EndInvoke is never called, the pending work is
            // abandoned on purpose.
            if (result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(15), false))
            {
                BITSVersion v = getBITSVersionThreadDelegate.EndInvoke(result);
                return v;
            }
            else
            {
                // Thread might be in a permanent infinite loop waiting for COM, and the thread may be left over after exiting the app.  This is
                // fine.  However, we do not want to continue to attempt to use BITS in other parts of the system, because it is in a bad
                // state.

                Logger.LogError("Timed out trying to create test BITS objects.  BITS looks to be in a bad state.  Assuming BITS is not usable.");
                return BITSVersion.Disabled;
            }
        }

        /// <summary>
        /// Versions are tried from newest to oldest, so the first manager class that can be created
        /// gives the highest supported version.
        /// </summary>
        private static BITSVersion GetBITSVersionThread()
        {
            // Test for the highest version first, then go 1 version at a time lower
            if (TestFor<BackgroundCopyManager3_0>())
                return BITSVersion.Version3_0_OrHigher;
            if (TestFor<BackgroundCopyManager2_5>())
                return BITSVersion.Version2_5;
            if (TestFor<BackgroundCopyManager2_0>())
                return BITSVersion.Version2_0;
            if (TestFor<BackgroundCopyManager1_5>())
                return BITSVersion.Version1_5;
            if (TestFor<BackgroundCopyManager1_0>())
                return BITSVersion.Version1_0;

            // We must know there's no BITS if we reach here
            return BITSVersion.Disabled;
        }

        /// <summary>
        /// Any exception from creating the COM class, such as class not registered or access
        /// denied, means that version is absent.
        /// </summary>
        private static bool TestFor<TObject>() where TObject : new()
        {
            try
            {
                TObject manager = new TObject();
                return (manager != null);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
