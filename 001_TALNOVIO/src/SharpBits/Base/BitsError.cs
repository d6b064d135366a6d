using System;
using System.Runtime.InteropServices;
using SharpBits.Base.Win32;

namespace SharpBits.Base
{
    /// <summary>
    /// Represents an error encountered during job processing.
    /// </summary>
    public class BitsError
    {
        #region Constructors.

        IBackgroundCopyError error;
        BitsJob job;
        /// <summary>
        /// error must not be null. job is not checked, but every failure path below calls
        /// job.PublishException, so job must be non-null too.
        /// </summary>
        internal BitsError(BitsJob job, IBackgroundCopyError error)
        {
            if (error == null)
                throw new ArgumentNullException("IBackgroundCopyError");

            this.error = error;
            this.job = job;
        }

        #endregion

        #region Properties.

        /// <summary>
        /// Contains a description of the error.
        /// </summary>
        public string Description
        {
            // The text is asked for in the current thread's UI culture first, then in the
            // installed UI culture. If both calls fail, the first exception is published and the
            // string returned is whatever description holds, starting from string.Empty.
            get 
            {
                string description = string.Empty;
                try { error.GetErrorDescription(Convert.ToUInt32(System.Threading.Thread.CurrentThread.CurrentUICulture.LCID), out description); }
                catch (COMException ex) 
                {
                    try { error.GetErrorDescription(Convert.ToUInt32(System.Globalization.CultureInfo.InstalledUICulture.LCID), out description); }
                    catch (COMException) 
                    {
                        job.PublishException(ex);
                    }
                }
                return description;
            }
        }
        

        public string ContextDescription
        {
            get
            {
                // This uses the same two-culture fallback as Description.
                string contextDescription = string.Empty;
                try { error.GetErrorContextDescription(Convert.ToUInt32(System.Threading.Thread.CurrentThread.CurrentUICulture.LCID), out contextDescription); }
                catch (COMException ex)
                {
                    try { error.GetErrorContextDescription(Convert.ToUInt32(System.Globalization.CultureInfo.InstalledUICulture.LCID), out contextDescription); }
                    catch (COMException)
                    {
                        job.PublishException(ex);
                    }
                }
                return contextDescription;
            }

        }
        

        /// <summary>
        /// Gets the protocol of the transfer being reported.
        /// </summary>
        public string Protocol
        {
            get
            {
                string errorProtocol = string.Empty;
                try
                {
                    // A successful call returns here. After a published failure, the final return
                    // gives errorProtocol as it stands.
                    error.GetProtocol(out errorProtocol);
                    return errorProtocol;
                }
                catch (COMException ex)
                {
                    job.PublishException(ex);
                }
                return errorProtocol;
            }

        }

        /// <summary>
        /// A new BitsFile is built on each read, and null is returned when the file cannot be
        /// fetched.
        /// </summary>
        public BitsFile File
        {
            get 
            { 
                try
                {
                    IBackgroundCopyFile file;
                    error.GetFile(out file);
                    return new BitsFile(job, file);
                }
                catch (COMException ex)
                {
                    job.PublishException(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// The raw context is cast straight to ErrorContext. UnknownError is returned only when
        /// GetError throws.
        /// </summary>
        public ErrorContext ErrorContext
        {
            get
            {
                try
                {
                    BG_ERROR_CONTEXT context;
                    int code;
                    error.GetError(out context, out code);
                    return (ErrorContext)context;
                }
                catch (COMException ex)
                {
                    job.PublishException(ex);
                }
                return ErrorContext.UnknownError;
            }
        }

        /// <summary>
        /// GetError is called again rather than sharing a result with ErrorContext. 0 is returned
        /// when the call throws.
        /// </summary>
        public int ErrorCode
        {
            get
            {
                int errorCode = 0;
                try
                {
                    BG_ERROR_CONTEXT context;
                    error.GetError(out context, out errorCode);
                    return errorCode;
                }
                catch (COMException ex)
                {
                    job.PublishException(ex);
                }
                return errorCode;
            }
        }
        #endregion
    }
}
