using System;

namespace TALNOVIO.Patcher
{
    /// <summary>
    /// Thrown after a patch has been applied to the core patcher, but there were non-zero exit codes.
    /// </summary>
    [Serializable]
    public class PatchExecutionException : PatcherLibException
    {
        protected string m_filename;
        protected int m_exitCode;
        protected string m_stdOutput;
        protected string m_stdError;

        /// <summary>
        /// Gets filename.
        /// </summary>
        public string Filename
        {
            get
            {
                return m_filename;
            }
        }

        /// <summary>
        /// Gets exit code.
        /// </summary>
        public int ExitCode
        {
            get
            {
                return m_exitCode;
            }
        }

        /// <summary>
        /// Gets std output.
        /// </summary>
        public string StdOutput
        {
            get
            {
                return m_stdOutput;
            }
        }

        /// <summary>
        /// Gets std error.
        /// </summary>
        public string StdError
        {
            get
            {
                return m_stdError;
            }
        }

        /// <summary>
        /// The message and inner exception default to null.
        /// </summary>
        public PatchExecutionException(string filename, int exitCode, string stdOutput, string stdError) :
            this(filename, exitCode, stdOutput, stdError, null)
        {}

        public PatchExecutionException(string filename, int exitCode, string stdOutput, string stdError, string message) :
            this(filename, exitCode, stdOutput, stdError, message, null)
        {}

        public PatchExecutionException(string filename, int exitCode, string stdOutput, string stdError, string message, Exception innerException) :
            base(message, innerException)
        {
            m_filename = filename;
            m_exitCode = exitCode;
            m_stdOutput = stdOutput;
            m_stdError = stdError;
        }
    }
}
