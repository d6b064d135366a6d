/*
 * Downloads the files listed in a DownloadTask through BITS, using the SharpBits wrapper, and
 * reports progress through nested operation states. BeginDownload and Download hand
 * InternalDownload to the base class's async or synchronous machinery. InternalDownload checks URI
 * schemes, fills in unknown lengths with HEAD requests, totals the expected bytes, opens a
 * BitsManager and calls DownloadFile once per file. DownloadFile skips files already on disk with
 * a matching hash, reuses or cancels matching BITS jobs or creates a new one, then polls the job
 * every 250 ms while BITS event handlers update byte progress and wake the loop. When a manifest
 * carries a deadline, IncrementTest spreads the transfer over the remaining days and suspends the
 * job once the day's share is reached, keeping a small data file beside the target; the instance
 * fields hold this per-download state between those methods.
 */
namespace TALNOVIO.Downloaders
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Net.Cache;

    using System.Threading;
    using TALNOVIO.Logging;
    using TALNOVIO.Utilities;
    using TALNOVIO.Downloaders.Resources;
    using System.Runtime.InteropServices;
    using SharpBits.Base;

    public class BasicBitsDownloader : AsyncDownloader
    {
		/// <summary>
		/// Written into each new job's Description; the static constructor cancels only jobs whose
		/// description starts with TransientTag, so persistent jobs survive into later sessions and
		/// can be picked up again by FindActiveBITSJobs.
		/// </summary>
		protected const string TransientTag = ":Transient:";
		protected const string PersistentTag = ":Persistent:";

        /// <summary>
        /// HRESULT form of the Win32 disk-full error; unchecked is needed because the value exceeds
        /// int.MaxValue. In the poll loop this error ends the wait even when the task tolerates
        /// transient errors.
        /// </summary>
        protected const int NotEnoughDiskSpaceErrorCode = unchecked((int)0x80070070);

		protected Exception m_thrownException = null;
        protected bool m_executing = false;
        /// <summary>
        /// File name of the running module; new job titles begin with it, and the static
        /// constructor matches leftover jobs on the same prefix.
        /// </summary>
        protected readonly string BitsJobPrefix = Path.GetFileName(SystemUtilities.GetModuleName());

		/// <summary>
		/// Exists only while InternalDownload runs; FindActiveBITSJobs and job creation in
		/// DownloadFile depend on it being set.
		/// </summary>
		private BitsManager m_bitsManager;
		/// <summary>
		/// Stamped by bitsJob_OnJobModified for events from the current job and read by
		/// IsProgressUpdateDue.
		/// </summary>
		private DateTime m_lastProgressUpdate = DateTime.MinValue;
        /// <summary>
        /// Serves both as the poll loop's wait timeout and as the minimum spacing checked by
        /// IsProgressUpdateDue.
        /// </summary>
        private const int MSBetweenUpdates = 250;
        /// <summary>
        /// Recreated for every file; set by the transferred and error handlers, and on cancellation
        /// in the modified handler, so the poll loop wakes before its 250 ms timeout.
        /// </summary>
        private ManualResetEvent m_currentJobDoneResetEvent;
        /// <summary>
        /// The job being driven for the current file; the event handlers read it under lock(this),
        /// and DownloadFile's finally clears it under the same lock so late events from that job
        /// are ignored.
        /// </summary>
        private BitsJob m_currentJob;
		/// <summary>
		/// Serializes the read-compute-write of byte counts in bitsJob_OnJobModified so two
		/// notifications cannot both apply the same delta.
		/// </summary>
		private object m_progressUpdateLock = new object();
		protected DownloadTask m_currentTask;
		/// <summary>
		/// Reset per new job selection; lets bitsJob_OnJobModified apply the task's real priority
		/// once, the first time bytes are seen moving.
		/// </summary>
		private bool m_hasSetActualJobPriorityYet;
        /// <summary>
        /// True when the current file has a deadline; turns on IncrementTest scheduling and makes
        /// m_currentTask_PropertyChanged ignore priority changes.
        /// </summary>
        private bool m_Increment = false;
        /// <summary>
        /// Set by IncrementTest when it suspends the job for the day; the poll loop then exits and
        /// DownloadFile leaves the job suspended without verifying or cleaning up.
        /// </summary>
        private bool m_bEnd = false;
        /// <summary>
        /// Makes IncrementTest run its one-time setup (days remaining, data file, first target
        /// percent) once per file.
        /// </summary>
        private bool m_bBytesConfigured = false;

        /// <summary>
        /// Deadline parsed from the manifest, or the current time if parsing fails.
        /// </summary>
        private DateTime m_dFinishBy = new DateTime();

        /// <summary>
        /// Whole days left until the deadline, counting the current one; IncrementTest keeps it at
        /// least 1 after setup.
        /// </summary>
        private long m_lDays = 0;
        /// <summary>
        /// Percent complete at which the current day's share ends and IncrementTest suspends the
        /// job.
        /// </summary>
        private double? m_expectedEndPercent = 0;
        /// <summary>
        /// Percent complete when IncrementTest last set its baseline; a lower reading later causes
        /// the baseline and target to be recomputed.
        /// </summary>
        private double? m_StartingPercent = 0;
        /// <summary>
        /// Path of the data file holding the seconds-since-1970 time at which the current
        /// incremental run started; deleted once the file completes.
        /// </summary>
        private string m_IncDataPath = null;

        /// <summary>
        /// Runs once per process before the type is first used, enumerating every BITS job the
        /// manager can see and cancelling leftovers that are transient jobs from this module.
        /// </summary>
        static BasicBitsDownloader()
        {
            // On startup we cancel all old jobs left over from previous sessions (the user choosing to update her computer without cancelling us)
            using (BitsManager bitsManager = new BitsManager())
            {
                string moduleName = SystemUtilities.GetModuleName();
                moduleName = Path.GetFileName(moduleName);
                bitsManager.EnumJobs();
                foreach (BitsJob bitsJob in bitsManager.Jobs.Values)
                {
                    string bitsJobDisplayName = bitsJob.DisplayName;

                    // Titles are built as prefix_count_uri, so the display-name prefix identifies
                    // jobs from this module; the name test ignores case while the tag test is
                    // ordinal.
                    if (bitsJobDisplayName.StartsWith(moduleName, StringComparison.OrdinalIgnoreCase) &&
						(bitsJob.Description.StartsWith(TransientTag, StringComparison.Ordinal)) )
                    {
                        // An existing job has left around a transient job whose owner process is no longer running.
                        bitsJob.Cancel();
                    }
                }
            }
        }

        /// <summary>
        /// Passes the state chain to the base class, which owns the operation-progress stack used
        /// by BeginOperation and EndOperation.
        /// </summary>
        public BasicBitsDownloader(OperationStateChain stateChain)
            :
            base(stateChain)
        {
        }

        /// <summary>
        /// InternalDownload runs through the base class's Start; the returned IAsyncResult is what
        /// EndDownload waits on and where any exception it raised is surfaced.
        /// </summary>
        public override IAsyncResult BeginDownload(DownloadTask task)
        {
            return this.Start(new DownloadDelegate(this.InternalDownload), task);
        }

        public override void EndDownload(IAsyncResult result)
        {
            this.EndAsynchronousCall(result);
        }

        // Allow EndDownload to be called without any parameters.  We'll use the last
        // asynchronous call to BeginDownload.
        public override void EndDownload()
        {
            this.EndDownload(this.CurrentlyExecutingAsyncResult);
        }

        /// <summary>
        /// Runs the same InternalDownload body on the calling thread through the base class's
        /// StartSynchronous.
        /// </summary>
        public override void Download(DownloadTask task)
        {
            this.StartSynchronous(new DownloadDelegate(this.InternalDownload), task);
        }

        /// <summary>
        /// Signature that lets InternalDownload be handed to the base class's Start and
        /// StartSynchronous.
        /// </summary>
        protected delegate void DownloadDelegate(DownloadTask task);

        /// <summary>
        /// Drives the whole task: validate schemes, resolve unknown lengths, compute the byte
        /// total, then download each file in order through a single BitsManager. An exception from
        /// any file stops the remaining files and propagates after the finally blocks close the
        /// manager, detach from the task and end the overall operation.
        /// </summary>
        protected void InternalDownload(DownloadTask task)
        {
            FileManifest[] files = task.FilesToDownload;

            // Opens the overall operation beneath the current tail progress; the outer finally's
            // EndOperation closes it, and DownloadFile nests each per-file operation under it.
            DownloadOperationState overallProgress = (DownloadOperationState)BeginOperation(
                new DownloadOperationState(
                    OperationType.OverallDownloadProgress,
                    SR.OperationDownloadingFiles(files.Length),
                    this,
                    TailOperationProgress,
                    null));

            try
            {
                this.m_currentTask = task;
                // Lets priority changes made on the task while a file is transferring reach the
                // active BITS job; removed in the outer finally.
                this.m_currentTask.PropertyChanged += this.m_currentTask_PropertyChanged;

                // Throws before any request is made if a file uses a scheme other than http, https
                // or file.
                EnsureCanHandleUris(files);

                // Notifications are held so FilesTotal and BytesTotal reach listeners as one
                // change when ResumeChangeNotifications runs below.
                overallProgress.SuspendChangeNotifications();
                overallProgress.FilesTotal = files.Length;

                UriInfo[] uriInfos = new UriInfo[files.Length];
                FileManifest[] filesToDownload = new FileManifest[files.Length];

                for (int index = 0; index < files.Length; index++)
                {
                    FileManifest fileToDownload = files[index];

                    long? fileLength = fileToDownload.FileLength;

                    // A HEAD request is made only when the manifest gives a negative (unknown)
                    // length and the task allows header requests; null lengths are left as they
                    // are. The UriInfo is kept in uriInfos so IsFileAlreadyDownloaded can reuse it
                    // instead of asking again.
                    if (fileLength < 0 && fileLength != null && !task.MinimizeHeaderRequests)
                    {
                        UriInfo uriInfo = GetUriInfo(fileToDownload.SourceUri);
                        uriInfos[index] = uriInfo;

                        if (uriInfo.ContentLength >= 0)
                        {
                            // Example: a manifest length of -1 with a server reporting 5000 yields
                            // a copy carrying 5000; the copy goes into filesToDownload and the
                            // task's own array is not touched.
                            fileToDownload = new FileManifest(
                                                    fileToDownload.SourceUri,
                                                    fileToDownload.TargetFilename,
                                                    fileToDownload.Hash,
                                                    uriInfo.ContentLength,
                                                    fileToDownload.DeadLine);
                        }
                    }

                    filesToDownload[index] = fileToDownload;
                }

                // Sums the lengths; any file whose length is null, zero or negative makes the
                // total null (unknown) and stops the sum. Example: lengths 100 and 200 give 300,
                // while 100 and -1 give null.
                overallProgress.BytesTotal = 0;

                foreach (FileManifest fileToDownload in filesToDownload)
                {
                    if (fileToDownload.FileLength > 0 && fileToDownload.FileLength != null)
                    {
                        overallProgress.BytesTotal = overallProgress.BytesTotal + fileToDownload.FileLength;
                    }
                    else
                    {
                        overallProgress.BytesTotal = null;
                        break;
                    }
                }

                Logger.LogInformation(string.Format("BasicBitsDownloader: Downloading {0} files for a total of : {1} bytes.", overallProgress.FilesTotal, overallProgress.BytesTotal));
                overallProgress.ResumeChangeNotifications();

                try
                {
                    // One manager per call; the InterfaceError handler is attached here and both
                    // are released in the finally below.
                    this.m_bitsManager = new BitsManager();
                    this.m_bitsManager.InterfaceError += this.BITSManagerInterfaceErrorHandler;

                    for (int fileIndex = 0; fileIndex < filesToDownload.Length; fileIndex++)
                    {
                        // uriInfos holds null for files that got no HEAD request. FilesProcessed
                        // rises only after DownloadFile returns, so a throwing file is not
                        // counted.
                        DownloadFile(task, overallProgress, uriInfos[fileIndex], filesToDownload, fileIndex);
                        overallProgress.FilesProcessed++;
                    }
                }
                finally
                {
                    if (this.m_bitsManager != null)
                    {
                        this.m_bitsManager.InterfaceError -= this.BITSManagerInterfaceErrorHandler;
                        this.m_bitsManager.Dispose();
                        this.m_bitsManager = null;
                    }
                }
            }
            finally
            {
                // Detaching before clearing m_currentTask keeps the priority handler from firing
                // against a null task.
                this.m_currentTask.PropertyChanged -= this.m_currentTask_PropertyChanged;
                this.m_currentTask = null;
                EndOperation();
            }
        }

        private void BITSManagerInterfaceErrorHandler(object sender, BitsInterfaceNotificationEventArgs args)
        {
            // Ignore this error...it also fires when the network interfaces change, which does not reflect a failure
            // to communicate, so we want to keep trying.
            return;
        }

        /// <summary>
        /// Reacts only to "Priority", casting the task's value straight to JobPriority. In deadline
        /// mode the change is ignored; otherwise the current job is read under lock(this) because
        /// DownloadFile may be clearing it on another thread.
        /// </summary>
        void m_currentTask_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Priority":
                    if (!m_Increment)
                    {
                        BitsJob currentJob;

                        lock (this)
                        {
                            currentJob = this.m_currentJob;
                        }
                        if (currentJob != null)
                        {
                            // The asynchronous setter keeps this handler from blocking the thread
                            // that raised the property change.
                            currentJob.SetPriorityAsync((JobPriority)this.m_currentTask.Priority);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Downloads one manifest entry: report progress, set up deadline scheduling, skip if
        /// already present, choose or create a BITS job, poll it to an end state, then complete,
        /// verify and clean up. Throws BitsException, OperationCanceledException,
        /// InvalidOperationException or DownloadFileCorruptionException when the file cannot be
        /// finished; returns quietly when deadline mode paused the job for the day.
        /// </summary>
        private void DownloadFile(DownloadTask overallTask, DownloadOperationState overallProgress, UriInfo uriInfo, FileManifest[] internalFileList, int fileIndex)
        {
            FileManifest fileToDownload = internalFileList[fileIndex];
            // Refresh makes Exists and Length reflect the disk now rather than when the FileInfo
            // was created.
            fileToDownload.TargetFilename.Refresh();
            DirectoryUtilities.GuaranteeDirectoryExists(fileToDownload.TargetFilename.Directory.FullName);

            Logger.LogInformation(string.Format("BasicBitsDownloader: Downloading (Pri:{0}) from \"{1}\" to \"{2}\".", overallTask.Priority.ToString(), fileToDownload.SourceUri.ToString(), fileToDownload.TargetFilename.FullName));

            // Per-file operation nested under the overall one; the finally near the end of this
            // method ends it whatever happens.
            DownloadOperationState fileProgress = (DownloadOperationState)BeginOperation(new DownloadOperationState(
                    OperationType.IndividualDownloadProgress,
                    fileToDownload.TargetFilename.Name,
                    SR.OperationDownloadingFile(Path.GetFileName(fileToDownload.SourceUri.ToString()), fileIndex + 1, internalFileList.Length),
                    this,
                    overallProgress,
                    null));

            // These flags are instance fields shared by all files of the task, so each file starts
            // them from a clean state.
            m_bEnd = false;
            m_bBytesConfigured = false;
            m_Increment = false;

            string sDeadLine;

            // The deadline string is read as eight digits month-day-year: inserting "/" at 4 first
            // and then at 2 gives MM/DD/YYYY without the second insert shifting the first, parsed
            // with en-US rules.
            if (fileToDownload.DeadLine != null)
            {
                try
                {
                    sDeadLine = fileToDownload.DeadLine.Insert(4, "/");
                    sDeadLine = sDeadLine.Insert(2, "/");

                    m_dFinishBy = DateTime.Parse(sDeadLine, CultureInfo.GetCultureInfo("en-US"));
                }
                catch
                {
                    // An unparsable deadline becomes the current time, which IncrementTest turns
                    // into a single day, so the file downloads with no daily pauses.
                    m_dFinishBy = DateTime.Now;
                }

                // Deadline mode is turned on whenever a deadline string is present, even if it
                // failed to parse.
                m_Increment = true;
            }

            long? fileLength = fileToDownload.FileLength;
            
            // BytesTotal is left unset for unknown or null lengths, so the per-file progress has
            // no total.
            if (fileLength >= 0 && fileLength != null)
            {
                fileProgress.BytesTotal = fileToDownload.FileLength;
            }

            try
            {
				Int64 firstByteIndexToDownload = 0;
				// Returns true only when the existing file matches both the length and the hash;
				// along the way it may delete a mismatched file so BITS starts clean.
				bool isFileAlreadyDownloaded = IsFileAlreadyDownloaded(overallTask.SupportResume, uriInfo, fileToDownload, ref firstByteIndexToDownload);

				if (!isFileAlreadyDownloaded)
				{
                    // Get everything set to start a new job or do a resume

                    this.m_hasSetActualJobPriorityYet = false;
                    // Candidates are BITS jobs with exactly one file whose remote and local names
                    // match this manifest entry.
                    List<BitsJob> bitsJobs = FindActiveBITSJobs(fileToDownload);

                    // Look for an existing job to use
                    foreach (BitsJob job in bitsJobs)
                    {
                        // Each candidate becomes the current job in turn; the cases below set it
                        // back to null to reject a job that cannot be reused.
                        this.m_currentJob = job;
                        switch (this.m_currentJob.State)
                        {
                            case JobState.Suspended:
                                // BITS jobs will auto-suspend when outside of a window of active hours
                                // Need to check to see if we can resume and if not then cancel this job and start a new one.	
                                if (!this.m_Increment || (!m_bEnd && !IncrementTest(job)))
                                {
                                    // Reached when not in deadline mode, or when IncrementTest
                                    // finds the day's share not yet done. If IncrementTest instead
                                    // suspends for the day, the job is kept as current but left
                                    // suspended, and the poll loop exits at once on m_bEnd.
                                    HRESULT hr = this.m_currentJob.Resume();

                                    // Resume returns an HRESULT object on failure and null on
                                    // success; a job still suspended, errored or cancelled
                                    // afterwards is rejected too.
                                    if (hr != null)
                                    {
                                        this.m_currentJob = null;
                                    }
                                    else
                                    {
                                        switch (this.m_currentJob.State)
                                        {
                                            case JobState.Suspended:
                                            case JobState.Error:
                                            case JobState.Cancelled:
                                                this.m_currentJob = null;
                                                break;
                                        }
                                    }
                                }
                                break;
                            case JobState.Transferred:
                                // Have to try to complete the job because the job must be completed before the file will appear.
                                try
                                {
                                    // Complete moves the file into place; the file is then
                                    // verified against the hash and length, and a mismatch or
                                    // failed completion rejects the job so a fresh one downloads
                                    // the file again.
                                    HRESULT hr = this.m_currentJob.Complete();

                                    if (hr == null)
                                    {
                                        // A job kept here has been completed, so the poll loop
                                        // sees Acknowledged on its first pass, the final switch
                                        // does nothing, and the file is verified again before
                                        // returning.
                                        if (!FileVerifier.StaticVerifyFile(this.OperationStateChain, fileToDownload.TargetFilename.FullName, fileToDownload.Hash, SR.OperationExaminingDownloadedFile(fileToDownload.TargetFilename.Name), fileToDownload.FileLength))
                                        {
                                            this.m_currentJob = null;
                                        }
                                    }
                                    else
                                    {
                                        this.m_currentJob = null;
                                    }
                                }
                                catch (FileNotFoundException)
                                {
                                    // Older versions of BITS had a bug in which they would sometimes delete the output file
                                    // before we were really done with it, so we try to repair things if this happens.
                                    Logger.LogInformation("Tried to complete a BITS job but the BITS file wasn't there anymore. Will try to download again: " + fileToDownload.TargetFilename.FullName);
                                    this.m_currentJob = null;
                                }

                                break;
                            case JobState.TransientError:
								// I cannot find a way to clear a transient error...I think BITS is way too sensitive about retrying too quickly
								// when transient errors are being triggered (e.g., by a web server that is overloaded).  6 seconds on 4 sequential
								// retries is not enough to allow for a web server to recover, and then there isn't any way to force BITS to let go
								// of the error with API calls.  So we aren't going to try to repair the download here.  Instead we're going 
								// to let the error get thrown as a TranslientError to our code which will then have a chance to suspend this job
								// and implement delayed retries.
								m_currentJob.MinimumRetryDelay = 1;		// Reset this back to one second, each time that we try.  (6 sec is too long sometimes)
								// 1024 * 1024 is one mebibyte (1,048,576 bytes); a job that has
								// moved at least that much is kept and reused despite its
								// transient error.
								if (this.m_currentJob.Progress.BytesTransferred < 1024 * 1024)	// Only throw the error out if we do not think that there was
																								// evidence that part of the file had already been tranfsferred.
								{
									this.m_currentJob = null;	// Setting this to null allows a new job to be created that will try again.
								}
								break;
                            case JobState.Error:
                                // A job in the permanent Error state is never reused; it is
                                // cancelled with the other redundant jobs below.
                                this.m_currentJob = null;
                                break;
                            case JobState.Queued:
                            case JobState.Connecting:
                            case JobState.Transferring:
                                // This job is fine.
                                break;
                        }

                        // Stop at the first usable job.
                        if (this.m_currentJob != null)
                        {
                            break;
                        }
                    }

                    // Whether we found a job to use or not, we want to remove all other jobs for this same file, otherwise we could get one of the other ones later
                    foreach (BitsJob job in bitsJobs)
                    {
                        // Every matching job other than the chosen one is cancelled, including
                        // those rejected above; a failed cancel is logged and the loop goes on.
                        if (this.m_currentJob != job)
                        {
                            // Kill old jobs that were redundant
                            try
                            {
                                Logger.LogInformation("Cancelling redundant BITS job:" + job.DisplayName);
                                job.Cancel();
                            }
                            catch (System.Exception e)
                            {
                                TALNOVIO.Logging.Logger.LogAndSwallowException("Error while canceling job", e);
                            }
                        }
                    }

                    if (this.m_currentJob == null)
                    {
						// No reusable job found, need to create a new job
                        string title = String.Format("{0}_{1}_{2}", this.BitsJobPrefix, (bitsJobs.Count + 1).ToString(), fileToDownload.SourceUri.AbsoluteUri);

                        this.m_currentJob = this.m_bitsManager.CreateJob(title, JobType.Download);

                        int noProgressTimeoutSeconds = 0;
                        // Transient jobs take the task's no-progress timeout, rounded to whole
                        // seconds; persistent jobs get 14 days, which is 1,209,600 seconds.
                        if (overallTask.Lifetime == DownloadLifetime.Transient)
                        {
                            this.m_currentJob.Description = TransientTag;

                            noProgressTimeoutSeconds = (int)Math.Round(overallTask.NoProgressTimeout.TotalSeconds);
                        }
                        else
                        {
                            this.m_currentJob.Description = PersistentTag;

                            // Persistent jobs get a 14 day timeout.
                            noProgressTimeoutSeconds = (int)TimeSpan.FromDays(14).TotalSeconds;
                        }

                        this.m_currentJob.MinimumRetryDelay = 0;				// Units are seconds.
                        // A negative timeout would wrap to a huge value when cast to UInt32, so it
                        // is rejected instead.
                        if (noProgressTimeoutSeconds < 0)
                        {
                            throw new ArgumentException();
                        }
                        this.m_currentJob.NoProgressTimeout = (UInt32)noProgressTimeoutSeconds;	// Units are seconds.

                        // Starts at foreground priority; the task's own priority is applied by
                        // bitsJob_OnJobModified once the job shows transferred bytes.
                        this.m_currentJob.SetPriority(JobPriority.ForeGround);

                        // AddFile reports failure by returning the COMException rather than
                        // throwing, so it is checked and turned into a logged exception here.
                        COMException ex = this.m_currentJob.AddFile(fileToDownload.SourceUri.AbsoluteUri, fileToDownload.TargetFilename.FullName);
                        if (ex != null)
                        {
                            // This failure would be reported a little later, when we detect it...so we throw an
                            // exception a little more gracefully if we see this problem here.
                            Logger.LogAndThrowException(string.Format("Could not add file to the BITS job.\n{0}\n{1}", fileToDownload.SourceUri.AbsoluteUri.ToString(), fileToDownload.TargetFilename.FullName), ex);
                        }

                        this.m_bBytesConfigured = false;
                        // BITS creates jobs suspended, so Resume starts the transfer. In deadline
                        // mode the job is suspended again at once and resumed only if
                        // IncrementTest finds the day's share not yet reached.
                        this.m_currentJob.Resume();

                        if (this.m_Increment)
                        {
                            this.m_currentJob.Suspend();
                            if (!IncrementTest(this.m_currentJob))
                            {
                                this.m_currentJob.Resume();
                            }
                        }
                    }

                    // We have a job regardless.

                    try
                    {
                        // A fresh unsignalled event per file, so a signal left over from the
                        // previous file cannot end this file's wait.
                        this.m_currentJobDoneResetEvent = new ManualResetEvent(false);

                        this.m_currentJob.OnJobError += this.bitsJob_OnJobError;
                        this.m_currentJob.OnJobModified += this.bitsJob_OnJobModified;
                        this.m_currentJob.OnJobTransferred += this.bitsJob_OnJobTransferred;

                        // Without these flags BITS would not raise the transferred, error and
                        // modified callbacks the handlers rely on.
                        this.m_currentJob.NotificationFlags = NotificationFlags.JobTransferred |
                            NotificationFlags.JobErrorOccured |
                            NotificationFlags.JobModified;

                        bool exitDownloadLoop = false;

                        // Each pass waits up to 250 ms for the event; the loop ends when the event
                        // is set, when a case sets exitDownloadLoop, or on the break below.
                        while (!exitDownloadLoop && !this.m_currentJobDoneResetEvent.WaitOne(MSBetweenUpdates, true))
                        {
                            JobState currentJobState = this.m_currentJob.State;

                            setFileDownloadStatus(currentJobState);

                            // Deadline pauses and cancellation leave at once; the state after the
                            // loop decides what follows.
                            if (this.m_bEnd || this.CancelRequested)
                            {
                                break;
                            }
                            switch (currentJobState)
                            {
                                // A suspended job is resumed only if the task currently allows
                                // downloading at the job's background or foreground level; if not,
                                // it stays suspended and the loop keeps polling. A failed resume
                                // ends the loop, and the final switch then throws.
                                case JobState.Suspended:
                                    bool tryStart = false;
									if (!m_bEnd)
									{
										if (this.m_currentJob.IsBackground)
										{
											tryStart = m_currentTask.CanBackgroundDownload;
										}
										else
										{
											tryStart = m_currentTask.CanForegroundDownload;
										}

										if (tryStart)
										{
											// The job may have been suspended because we told it to be.  Or because it ran out of hours.
											// If we can resume it, then resume.  If not, then this worker needs to exit.
											HRESULT resumeResult = this.m_currentJob.Resume();
											if (resumeResult != null)
											{	// No great way to tell if this was based at the job level or the file.
												exitDownloadLoop = true;
											}
										}
									}
                                    break;
                                // End states stop polling; the final switch sorts out success,
                                // error or cancellation.
                                case JobState.Error:
                                case JobState.Transferred:
                                case JobState.Acknowledged:	// this gets set when we call Complete()/Delete()
                                case JobState.Cancelled:
                                    {
                                        exitDownloadLoop = true;
                                    }
                                    break;
                                // Tolerated transient errors keep the loop waiting for BITS to
                                // retry, except for a full disk; untolerated ones end the loop at
                                // once.
                                case JobState.TransientError:
                                    if (overallTask.TolerateTransientErrors)
                                    {
                                        BitsError error = this.m_currentJob.Error;
                                        if (error.ErrorCode == NotEnoughDiskSpaceErrorCode)
                                        {
                                            exitDownloadLoop = true;
                                        }
                                    }
                                    else
                                    {
                                        exitDownloadLoop = true;
                                    }
                                    break;
                                // If the task withdraws permission for the job's priority level,
                                // the job is suspended and the next pass handles it in the
                                // Suspended case.
                                case JobState.Queued:
                                case JobState.Connecting:
                                case JobState.Transferring:
									bool canDownload = true;
									if (this.m_currentJob.IsBackground)
									{
										canDownload = m_currentTask.CanBackgroundDownload;
									}
									else
									{
										canDownload = m_currentTask.CanForegroundDownload;
									}
									if (!canDownload)
									{
										this.m_currentJob.Suspend();
									}
                                    break;
                            }
                        }

                        // The state read here, after the loop, decides the outcome; it may have
                        // moved on since the last pass.
                        JobState jobState = this.m_currentJob.State;

                        switch (jobState)
                        {
                            case JobState.Error:
                            case JobState.TransientError:
                                BitsError err = this.m_currentJob.Error;    // We get this value before we cancel/suspend because we are told that doing so may cause it's value to change.

                                // Permanent errors and untolerated transient errors cancel the
                                // job. A tolerated transient error keeps a persistent job
                                // suspended for later reuse and cancels a transient one. Either
                                // way an exception follows, a cancel request taking precedence
                                // over the BITS error.
                                if (jobState == JobState.Error || !overallTask.TolerateTransientErrors)
                                {
                                    // We don't want to leave problem jobs around. Kill them all.
                                    // Critical errors are always killed.
                                    try
                                    {
                                        this.m_currentJob.Cancel();
                                    }
                                    catch (Exception e)
                                    {
                                        Logger.LogAndSwallowException("Error while cancelling Bits job", e);
                                    }
                                }
                                else
                                {
                                    if (overallTask.Lifetime == DownloadLifetime.Persistent)
                                    {
                                        this.m_currentJob.Suspend();
                                    }
                                    else
                                    {
                                        this.m_currentJob.Cancel();
                                    }
                                }

                                if (!CancelRequested)
                                {
                                    throw new BitsException(err);
                                }
                                else
                                {
                                    Logger.LogAndSwallowException("There was an error in transferring, but we've been canceled, and that takes priority.", new BitsException(err));
                                    throw new OperationCanceledException();
                                }
                            case JobState.Queued:
                            case JobState.Connecting:
                            case JobState.Transferring:
                            case JobState.Suspended:
                            case JobState.Cancelled:
                                {
                                    // Ending in one of these states without a deadline pause means
                                    // the loop was left by cancellation or by a failed resume, so
                                    // the job is parked or cancelled by lifetime and an exception
                                    // is thrown. With m_bEnd set the job is left suspended for the
                                    // next day.
                                    if (!this.m_bEnd)
                                    {
                                        // We don't want to leave problem jobs around. Kill them all.
                                        if (overallTask.Lifetime == DownloadLifetime.Persistent)
                                        {
											if (jobState != JobState.Cancelled)	// When we ask for a cancel then we get notified of it through OnJobModified.  A call to Suspend() would throw in that case.
											{
												this.m_currentJob.Suspend();
											}
                                        }
                                        else
                                        {
											this.m_currentJob.Cancel();
                                        }

                                        // A cancel request gives OperationCanceledException;
                                        // anything else is treated as an unexpected state.
                                        if (CancelRequested)
                                        {
                                            throw new OperationCanceledException();
                                        }
                                        else
                                        {
                                            throw new InvalidOperationException("A BITS job was discovered in an unexpected state:" + jobState.ToString());
                                        }
                                    }
                                    break;
                                }
                            // Complete makes BITS move the downloaded file to its target path;
                            // until then the file does not appear there.
                            case JobState.Transferred:
                                this.m_currentJob.Complete();
                                break;
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // Someone canceled this operation/download while we were busy with it...pass this information to the BITS job...
                        try
                        {
                            // The job is still current here because the finally below has not yet
                            // run; the same lifetime rule as above decides between suspend and
                            // cancel.
                            if (this.m_currentJob != null)
                            {
                                if (overallTask.Lifetime == DownloadLifetime.Persistent)
                                {
                                    // When we ask for a cancel then we get notified of it through OnJobModified.  A call to Suspend() would throw in that case.
                                    if (this.m_currentJob.State != JobState.Cancelled)
                                    {
                                        this.m_currentJob.Suspend();
                                    }
                                }
                                else
                                {
                                    this.m_currentJob.Cancel();
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.LogAndSwallowException("Error while cancelling Bits job", e);
                        }

                        // Rethrown so callers see the cancellation after the job has been parked
                        // or cancelled.
                        throw;
                    }
                    catch (Exception e)
                    {
                        // Every other exception is logged and then passed on unchanged.
                        Logger.LogAndSwallowException(e);
                        throw;
                    }
                    finally
                    {
                        // Done under lock(this) so the handlers, which compare against
                        // m_currentJob under the same lock, stop matching this job before it is
                        // cleared.
                        lock (this)
                        {
                            // Un-register from events.
                            this.m_currentJob.OnJobError -= this.bitsJob_OnJobError;
                            this.m_currentJob.OnJobModified -= this.bitsJob_OnJobModified;
                            this.m_currentJob.OnJobTransferred -= this.bitsJob_OnJobTransferred;

                            this.m_currentJob = null;
                        }
                    }

                    // Checked again after cleanup so a cancel that arrived late is not hidden by a
                    // normal return.
                    if (this.CancelRequested)
                    {
                        throw new OperationCanceledException();
                    }

                    // Skipped when deadline mode paused the job, since the target file is not
                    // complete yet.
                    if (!this.m_bEnd)
                    {
						// If an incremental data file exists, delete it.
						if (null != m_IncDataPath && File.Exists(m_IncDataPath))
						{
							File.Delete(m_IncDataPath);
							m_IncDataPath = null;
						}

						// Touching sets the last-write time so it reflects when the download
						// finished.
						FileUtilities.TryTouchFile(fileToDownload.TargetFilename.FullName);	// Win7 does not seem to update the last-write-time of file that was transferred by BITS.  Jobs have a .Times struct with useless data.
                        fileToDownload.TargetFilename.Refresh();
                        Logger.LogInformation(String.Format("BasicBitsDownloader: File size of downloaded file: {0}", fileToDownload.TargetFilename.Length));
                        // Final check of the completed file against the manifest's hash and
                        // length; a mismatch throws the corruption exception.
                        if (!FileVerifier.StaticVerifyFile(this.OperationStateChain, fileToDownload.TargetFilename.FullName, fileToDownload.Hash, SR.OperationExaminingDownloadedFile(fileToDownload.TargetFilename.Name), fileToDownload.FileLength))
                        {
                            throw new DownloadFileCorruptionException(fileToDownload);
                        }
                    }
                }
				else
				{
					// A file already on disk is credited in full to the overall byte count so
					// overall progress still reaches its total.
					overallProgress.BytesProcessed += ((fileProgress.BytesTotal.HasValue) ? fileProgress.BytesTotal.Value : 0);
				}
            }
            finally
            {
                // Closes the per-file operation whether the file succeeded, was skipped or threw.
                EndOperation();
            }

            if (CancelRequested)
            {
                throw new OperationCanceledException();
            }
        }

        /// <summary>
        /// Publishes the job state on the innermost progress object; the cast relies on
        /// BITSDownloadStatus using the same numbers as JobState.
        /// </summary>
        void setFileDownloadStatus(JobState jobState)
        {
			DownloadOperationState fileProgress = (DownloadOperationState)this.BottomOperationProgress;
			fileProgress.CurrentStatus = (DownloadOperationState.BITSDownloadStatus)jobState;			
        
        }

        /// <summary>
        /// Handles BITS progress callbacks. Only the current job counts: it records the time,
        /// applies the task priority once, and turns the job's cumulative byte count into a delta
        /// for the overall total. In deadline mode it also runs IncrementTest on every callback,
        /// which may suspend the job. An OperationCanceledException here cancels the operation and
        /// wakes the poll loop.
        /// </summary>
        void bitsJob_OnJobModified(object sender, JobNotificationEventArgs e)
        {
            try
            {
                DownloadOperationState overallProgress = null;
                DownloadOperationState fileProgress = null;

                BitsJob job = sender as BitsJob;

                lock (this)
                {
                    // Events from other jobs, or after the job has been cleared, match nothing and
                    // are ignored.
                    if (object.ReferenceEquals(job, this.m_currentJob))
                    {
                        this.m_lastProgressUpdate = DateTime.Now;
                        overallProgress = (DownloadOperationState)this.TopOperationProgress;
                        fileProgress = (DownloadOperationState)this.BottomOperationProgress;

                        // Runs once per job selection, the first time bytes have moved, and only
                        // while the transferred count does not exceed the reported total.
                        if (!this.m_hasSetActualJobPriorityYet && job.Progress.BytesTransferred > 0)
                        {
                            this.m_hasSetActualJobPriorityYet = true;
                            if (job.Progress.BytesTransferred <= job.Progress.BytesTotal)
                            {
                                // There appears to be a race between the BITS job getting created and it's priority getting set.
                                // This is an attempt to bump it back into the right priority the first time it appears to have actually downloaded something, as
                                // I suspect that's the last time it would be appropriate to do so (but there may be no harm in doing it more often than that...).
                                this.m_currentJob.SetPriority((JobPriority)this.m_currentTask.Priority);
                            }
                        }
                    }
                }

                if (overallProgress != null)
                {
                    lock (this.m_progressUpdateLock)
                    {

                        // Example: if the file's progress shows 300 bytes and the job now reports
                        // 1000, the delta is 700; the file is set to 1000 and 700 is added to the
                        // overall count.
                        long currentBytesProcessed = (long)job.Progress.BytesTransferred;
                        // BytesProcessed will be the difference between what we knew last time and what we've downloaded now
                        long bytesProcessedDelta = currentBytesProcessed - fileProgress.BytesProcessed;

                        // Update the progress for this file only:
                        fileProgress.BytesProcessed = currentBytesProcessed;

                        // Update the progress for the whole download
                        overallProgress.BytesProcessed += bytesProcessedDelta;

                        // Called for its side effect; when it returns true it has suspended the
                        // job and set m_bEnd, and the poll loop exits on its next pass.
                        if (m_Increment)
                        {
                            IncrementTest(job);
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Marks the operation cancelled and sets the event so the poll loop notices
                // without waiting out its timeout.
                this.Cancel();
                this.m_currentJobDoneResetEvent.Set();
            }
        }

        /// <summary>
        /// Decides whether the daily share of a deadline download is done; returns true only when
        /// it has suspended the job and set m_bEnd. A zero byte total means nothing is known yet,
        /// so the job is allowed to run.
        /// </summary>
        private bool IncrementTest(BitsJob job)
        {
            if (job.Progress.BytesTotal == 0)
            {
                return false;
            }
            // The percent is truncated to a whole number by integer division before becoming a
            // double. Example: 250 of 1000 bytes gives 25.
            double percentDone = ((long)(job.Progress.BytesTransferred * 100)) / (long)job.Progress.BytesTotal;

            try
            {
                // A reading lower than the baseline rebases the schedule from the current percent.
                if (percentDone < m_StartingPercent)
                {
                    m_StartingPercent = percentDone;

					// Each day gets an equal share of what remains, rounded down. Example: 40
					// percent done with 3 days left gives floor(60 / 3) = 20, so the target is 60.
					double? env = (100 - percentDone) / m_lDays;
					env = Math.Floor((double)env);
					m_expectedEndPercent = (percentDone + env);
                }

                // One-time setup per file: fetch the current time, work out the days left, and
                // create or check the data file.
                if (!m_bBytesConfigured)
                {
                    m_bBytesConfigured = true;
					string epochString = "0";
					bool bIncrementalSearch = true;
					// Returns the current time and, through the out string, the same moment as
					// seconds since 1970 for storing in the data file.
					DateTime dtLocalTime = GetLocalTime(out epochString);
					TimeSpan tsFinishBy = (m_dFinishBy - dtLocalTime);

                    m_expectedEndPercent = 0;
                    // The data file goes beside the first file of the task, whichever file is
                    // being downloaded.
                    m_IncDataPath = m_currentTask.FilesToDownload[0].TargetFilename.DirectoryName;
                    m_IncDataPath += "\\ncinc.dat";
                    m_StartingPercent = percentDone;

                    // Counts days left including the current partial one. Example: 2.3 days gives
                    // ceil(1.3) + 1 = 3, and 0.5 days gives ceil(-0.5) + 1 = 1.
                    m_lDays = (long)Math.Ceiling(tsFinishBy.TotalDays - 1) + 1;

                    if (m_lDays <= 0)
                    {
                        m_lDays = 1;
                    }

                    // A fresh start, or no data file yet, records the current time and plans a
                    // normal daily share.
                    if (percentDone == 0 || !File.Exists(m_IncDataPath))
                    {
						StreamWriter sw = File.CreateText(m_IncDataPath);
						sw.WriteLine(epochString);
						sw.Close();
						sw.Dispose();
                    }
                    else
                    {
						// There's an existing data file.
						// Prep a fresh new download if the last idle incremental time was too long ago.
						string sTime = "0";
						// The stored value is read back as seconds since 1970 and compared with
						// now; iWhen is the number of whole days since it was written.
						StreamReader sr = File.OpenText(m_IncDataPath);
						sTime = sr.ReadLine();
						sr.Close();
						sr.Dispose();

						DateTime dtLastInc = new System.DateTime(1970, 1, 1, 0, 0, 0);
						dtLastInc = dtLastInc.AddSeconds(Double.Parse(sTime));

						TimeSpan tsWhen = dtLocalTime - dtLastInc;

						int iWhen = (int)Math.Floor(tsWhen.TotalDays);

						// Less than a full day since the stored start, with more than one day
						// left, means the day's share has already begun, so the job is paused
						// right away. Example: stored 5 hours ago gives about 0.21 days, floored
						// to 0, so the job pauses.
						if (iWhen <= 0 && m_lDays > 1)
						{
							// Can incremental search
							bIncrementalSearch = false;
						}
						else
						{
							// Nix, too long. Start idling incremental search anew.
							if (File.Exists(m_IncDataPath)) 
							{
								File.Delete(m_IncDataPath);
							}
							
							StreamWriter sw = File.CreateText(m_IncDataPath);
							sw.WriteLine(epochString);
							sw.Close();
							sw.Dispose();
						}
                    }


                    // Sets the day's target percent using the same equal-share rule as above.
                    if (bIncrementalSearch)
                    {
						double? env = (100 - percentDone) / m_lDays;
						env = Math.Floor((double)env);
						m_expectedEndPercent = (percentDone + env);
                    }
                    else
                    {
                        // Both the current job and the passed job are suspended; they may be the
                        // same object.
                        m_currentJob.Suspend();
                        job.Suspend();

                        m_bEnd = true;
                        return true;
                    }
                }

                // A finished transfer is never suspended.
                if (job.Progress.BytesTransferred == job.Progress.BytesTotal)
                {
                    return false;
                }

                // On the last remaining day no target is enforced, so the job runs to completion.
                if (m_lDays > 1)
                {
                    if (m_expectedEndPercent <= percentDone)
                    {
                        m_currentJob.Suspend();
                        job.Suspend();

                        m_bEnd = true;
                        return true;
                    }
                }

            }
            catch
            {
            }

            // Any exception in the checks above, such as an unparsable stored time, ends up here
            // as false, which lets the job keep running.
            return false;
        }

        /// <summary>
        /// Reads one line from a time service as seconds since 1970 and returns that moment. On any
        /// failure it falls back to the local clock and builds the seconds string from it.
        /// </summary>
        private DateTime GetLocalTime(out string oEpoche)
        {
            // This time server URL just returns the time as a long integer (epoch time)

            try
            {
                System.Net.WebClient wc = new System.Net.WebClient();

                System.IO.Stream responseStream = wc.OpenRead("http://timeserver.example/global/includes/php/time/serverTime.php");
                System.IO.StreamReader responseStreamReader = new System.IO.StreamReader(responseStream);

                string localSecsString = null;
                // Only the first line of the response is read; it must parse as a number for the
                // service time to be used.
                localSecsString = responseStreamReader.ReadLine();

                responseStreamReader.Close();
                responseStreamReader.Dispose();
                responseStream.Close();
                responseStream.Dispose();

				// The raw text is passed out unchanged, so the data file stores what the service
				// returned.
				oEpoche = localSecsString;

				DateTime epochTime = new System.DateTime(1970, 1, 1, 0, 0, 0);
				epochTime = epochTime.AddSeconds(Double.Parse(localSecsString)); 

				return epochTime;
            }
            catch
            {
				// The fallback string is the seconds from 1970 to now by the local clock, which
				// IncrementTest stores and later parses.
				DateTime epochTime = new System.DateTime(1970, 1, 1, 0, 0, 0);
				TimeSpan timeSpan = DateTime.Now - epochTime;

				oEpoche = timeSpan.TotalSeconds.ToString();

                return System.DateTime.Now;
            }
        }

        /// <summary>
        /// True before the first progress callback, or once 250 ms have passed since the last one.
        /// </summary>
        protected bool IsProgressUpdateDue()
		{
            return (this.m_lastProgressUpdate == DateTime.MinValue ||
                    (DateTime.Now - this.m_lastProgressUpdate) >= TimeSpan.FromMilliseconds(MSBetweenUpdates));
		}

        /// <summary>
        /// Wakes the poll loop at once; the loop then reads the Transferred state and ends.
        /// </summary>
        void bitsJob_OnJobTransferred(object sender, JobNotificationEventArgs e)
        {
			this.m_currentJobDoneResetEvent.Set();
        }

        /// <summary>
        /// Wakes the poll loop so it reads the error state without waiting out the timeout.
        /// </summary>
        void bitsJob_OnJobError(object sender, JobErrorNotificationEventArgs e)
        {
			this.m_currentJobDoneResetEvent.Set();
        }

        /// <summary>
        /// Returns jobs that are not cancelled or acknowledged and hold exactly one file whose
        /// remote URL equals the manifest URI, ignoring case, and whose local path is equivalent to
        /// the target path.
        /// </summary>
        List<BitsJob> FindActiveBITSJobs(FileManifest fileToDownload)
        {
            List<BitsJob> result = new List<BitsJob>();
            BitsJobs jobs = this.m_bitsManager.EnumJobs();

            BitsJob[] tmpArray;

            // The job values are copied under a lock on the collection so the loop below works on
            // a fixed snapshot.
            lock (jobs)
            {
                tmpArray = new BitsJob[jobs.Values.Count];
                jobs.Values.CopyTo(tmpArray, 0);
            }

            foreach (BitsJob job in tmpArray)
            {
                // Cancelled and acknowledged jobs are finished and cannot be reused.
                switch (job.State)
                {
                    case JobState.Acknowledged:
                    case JobState.Cancelled:
                        continue;
                }

                // EnumFiles loads the file list that job.Files returns.
                job.EnumFiles();
                using (BitsFiles files = job.Files)
                {
                    // Jobs with more than one file are not matched, even if one of their files
                    // fits.
                    if (files != null && files.Count == 1)
                    {
                        BitsFile file = files[0];
                        if (string.Equals(file.RemoteName, fileToDownload.SourceUri.AbsoluteUri, StringComparison.OrdinalIgnoreCase) &&
                            PathUtilities.PathsAreEquivalent(file.LocalName, fileToDownload.TargetFilename.FullName))
                        {
                            result.Add(job);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>Assumes a file can't be resumed if you don't know how big it should be..</summary>
        /// <param name="uriInfo">An optional UriInfo object.  If it's null, it'll get one if needed.</param>
        /// <returns>true means the file can be assumed to have already been downloaded.</returns>
        bool IsFileAlreadyDownloaded(bool supportResume, UriInfo uriInfo, FileManifest fileToDownload, ref Int64 firstByteIndexToDownload)
        {
            // Does nothing and returns false when the target file does not exist. Otherwise a
            // matching length and hash mean already downloaded; a shorter file is kept as a resume
            // point only if the task and the server both support resume; any other existing
            // non-empty file is force-deleted.
            bool isFileAlreadyDownloaded = false;

            if (fileToDownload.TargetFilename.Exists)
            {
                OperationState verifyFileProgress = this.BeginOperation(
                    new OperationState(
                        OperationType.VerifyFile,
                        SR.OperationExaminingExistingFile(fileToDownload.TargetFilename.Name),
                        this,
                        TailOperationProgress,
                        null));
                try
                {
                    long? fileLength = fileToDownload.FileLength; ;
                    bool supportsResume = false;

                    // We'll let the verification show up for the first 5% of the progress bar
                    this.UpdateOperationProgress(verifyFileProgress, null, 5);

                    // A null or negative expected length is unknown, and the existing file cannot
                    // be trusted.
                    if (fileLength != null && fileLength >= 0)
                    {
                        // Only an exact length match goes on to hashing, which saves reading files
                        // of the wrong size.
                        if (fileToDownload.TargetFilename.Length == fileLength)
                        {
                            // Without an expected hash a file of the right length is still not
                            // trusted and is deleted below.
                            if (fileToDownload.Hash != null)
                            {
                                MD5Calculator md5Calc = new MD5Calculator(this.OperationStateChain);

                                // For the rest of the progress bar, we want MD5 calculation to take over and show that progress
                                verifyFileProgress.StartMappingProgress(md5Calc, 5, 100);

                                string fileHash = md5Calc.GetMD5Hash(fileToDownload.TargetFilename.FullName);

                                if (string.Equals(fileHash, fileToDownload.Hash, StringComparison.OrdinalIgnoreCase))
                                {
                                    isFileAlreadyDownloaded = true;
                                    Logger.LogInformation("BasicBitsDownloader: File hash and length match.  This file has already been downloaded.");
                                }
                                else
                                {
                                    // The second comparison also ignores surrounding whitespace in
                                    // either hash string.
                                    if (fileHash.ToLower().Trim() == fileToDownload.Hash.ToLower().Trim())
                                    {
                                        isFileAlreadyDownloaded = true;
                                        Logger.LogInformation("BasicBitsDownloader: File hash and length match.  This file has already been downloaded.");
                                    }
                                    else
                                    {
                                        Logger.LogInformation(String.Format("BasicBitsDownloader: File length matches, but the hash does not.  This file will be deleted and redownloaded. (Actual Hash = {0})", fileHash));
                                    }
                                }
                            }
                            else
                            {
                                Logger.LogInformation("BasicBitsDownloader: The file length matches, but the expected hash is unknown.  We can't assume it's right. This file will be deleted and redownloaded.");
                            }
                        }
                        else if (fileToDownload.TargetFilename.Length < fileLength)
                        {
                            Logger.LogInformation(String.Format("BasicBitsDownloader: The file is too short, but we'll assume it's right so far, so now we'll see if we can resume. (Actual Length ={0})", fileToDownload.TargetFilename.Length));
                            if (supportResume)
                            {
                                // A HEAD request is made here only if InternalDownload did not
                                // already make one for this file.
                                if (uriInfo == null)
                                {
                                    uriInfo = this.GetUriInfo(fileToDownload.SourceUri);
                                }

                                supportsResume = uriInfo.SupportsResume;
                            }
                            string uriInfoSupportsResume = "unknown";
                            if (uriInfo != null)
                            {
                                uriInfoSupportsResume = uriInfo.SupportsResume.ToString();
                            }
                            Logger.LogInformation(String.Format("BasicBitsDownloader: This task supports resume: '{0}'.  This uri supports resume: '{1}'", supportResume.ToString(), uriInfoSupportsResume));
                        }
                        else
                        {
                            Logger.LogInformation(String.Format("BasicBitsDownloader: The file is too long, so it will be deleted and redownloaded. (Actual Length ={0})", fileToDownload.TargetFilename.Length));
                        }
                    }
                    else
                    {
                        Logger.LogInformation(String.Format("BasicBitsDownloader: It is unknown how long this file should be, so we will delete and re-download it. (Actual Length={0})", fileToDownload.TargetFilename.Length));
                    }

                    if (!isFileAlreadyDownloaded)
                    {
                        // If we have to download this file, we don't want the verification of the handful of bytes we're downloading to show progress...
                        verifyFileProgress.ProgressPercent = 95;

                        // We will sometimes report a negative file length, which means "unknown", so we need to check here or we'll think
                        // we can resume from the middle of the file.
                        if (supportsResume)
                        {
                            // The resume point is the current length, raised only when non-zero so
                            // a larger value already set is not lowered.
                            if (fileToDownload.TargetFilename.Length > 0)
                            {
                                firstByteIndexToDownload = fileToDownload.TargetFilename.Length;  // Cannot assume I should set it back to zero here. May have already been set higher.
                            }
                        }
                        else if (fileToDownload.TargetFilename.Length != 0)
                        {
                            // A non-resumable, non-empty file is removed; an empty one is left as
                            // it is.
                            FileUtilities.ForceDelete(fileToDownload.TargetFilename);
                        }
                    }
                    else
                    {
                        Logger.LogInformation(
                            string.Format("BasicBitsDownloader: File already downloaded: \"{0}\" ",
                                fileToDownload.SourceUri.ToString()));
                    }
                }
                finally
                {
                    this.EndOperation();
                }
            }

            return isFileAlreadyDownloaded;
        }

        /// <summary>
        /// Example: an ftp URI throws here before any request is made.
        /// </summary>
        protected void EnsureCanHandleUris(FileManifest[] files)
        {
            foreach (FileManifest file in files)
            {
                // The allowed schemes are http, https and file.
                if (file.SourceUri.Scheme != Uri.UriSchemeHttp &&
                    file.SourceUri.Scheme != Uri.UriSchemeHttps &&
                    file.SourceUri.Scheme != Uri.UriSchemeFile)
                {
                    throw new InvalidOperationException(SR.ExceptionInvalidDownloadProtocolScheme(file.SourceUri.Scheme));
                }
            }
        }

        /// <summary>
        /// Builds an uncached request whose timeout comes from the current task, so it needs
        /// m_currentTask set and works only during InternalDownload. The UriInfo constructor makes
        /// the HEAD request at once, and network failures propagate from there.
        /// </summary>
        protected UriInfo GetUriInfo(Uri uri)
        {
            WebRequest request = System.Net.HttpWebRequest.Create(uri);

            request.CachePolicy = new System.Net.Cache.RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
            // The task's connection timeout is rounded to whole milliseconds for the request.
            request.Timeout = (int)Math.Round(this.m_currentTask.InitialConnectionTimeout.TotalMilliseconds);

            return new UriInfo(request); ;
        }

        /// <summary>
        /// Holds what a single HEAD request revealed about a URI: its content length and whether it
        /// accepts byte ranges.
        /// </summary>
        protected class UriInfo
        {
            protected Uri m_uri;
            protected bool m_supportsResume;
            /// <summary>
            /// Stays -1, meaning unknown, if the response reports no length.
            /// </summary>
            protected long m_contentLength = -1;
            protected WebHeaderCollection m_headers;

            public Uri Uri
            {
                get { return this.m_uri; }
            }
            public bool SupportsResume
            {
                get { return this.m_supportsResume; }
            }
            public long ContentLength
            {
                get { return this.m_contentLength; }
            }
            public WebHeaderCollection Headers
            {
                get { return this.m_headers; }
            }

            /// <summary>
            /// 10 KiB for file URIs and 1 KiB for every other scheme.
            /// </summary>
            public static Int32 GetIdealBufferSize(Uri uri)
            {
                if (uri.Scheme == Uri.UriSchemeFile)
                {
                    return 10 * 1024;
                }

                return 1024;
            }

            /// <summary>
            /// Sends a HEAD request and reads the length and range support from the response.
            /// </summary>
            public UriInfo(WebRequest request)
            {
                this.m_uri = request.RequestUri;

                // HEAD asks for the headers only, so no file content is transferred.
                request.Method = "HEAD";
                using (WebResponse response = request.GetResponse())
                {
                    try
                    {
                        // WebResponse reports -1 when the server gives no Content-Length, which
                        // callers read as unknown.
                        this.m_contentLength = response.ContentLength;

                        // See http://www.ietf.org/rfc/rfc2616.txt 
                        {
                            HttpWebRequest httpRequest = request as HttpWebRequest;

                            if (httpRequest != null)
                            {
                                string rangesHeader = response.Headers["Accept-Ranges"];

                                // Resume support requires the header to equal "bytes" exactly; a
                                // missing header or "none" leaves it false, and non-HTTP requests
                                // never set it.
                                if (rangesHeader == "bytes")
                                {
                                    m_supportsResume = true;
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Closes the response explicitly as well; the using block disposes it
                        // again afterwards.
                        response.Close();
                    }
                }
            }
        }
    }
}
