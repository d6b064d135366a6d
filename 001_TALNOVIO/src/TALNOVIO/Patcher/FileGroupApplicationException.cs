/*
 * Gathers the per-file failures of a file group into one exception, together with the outcome of
 * any rollback and the exception that rollback raised. The shorter constructor records that no
 * rollback was attempted. The two string methods join every inner exception, one per line, either
 * in full or by message only, and ToString appends the full form after the base text.
 */
using System;
using System.Text;

namespace TALNOVIO.Patcher
{
    /// <summary>
    /// Thrown when one or more file operations of a file group failed.
    /// </summary>
    internal class FileGroupApplicationException : Exception
    {
        /// <summary>
        /// May be null; both string-building methods then return an empty string instead of
        /// throwing.
        /// </summary>
        private FileOperationException[] m_innerExceptions;

        private RollbackResult m_rollbackResult;
        private Exception m_rollbackException;
        
        /// <summary>
        /// Gets the inner exceptions.
        /// </summary>
        public FileOperationException[] InnerExceptions
        {
            get
            {
                return m_innerExceptions;
            }
        }
        
        /// <summary>
        /// Gets the result of rollback, if the patch was set to atomic.
        /// </summary>
        public RollbackResult RollbackResult
        {
            get
            {
                return m_rollbackResult;
            }
        }

        /// <summary>
        /// Gets the exception generated during rollback, if the patch was set to atomic.
        /// </summary>
        public Exception RollbackException
        {
            get
            {
                return m_rollbackException;
            }
        }

        /// <summary>
        /// Chains to the full constructor with RollbackResult.NotAttempted and a null rollback
        /// exception, for failures where no rollback ran.
        /// </summary>
        public FileGroupApplicationException(String message, FileOperationException[] innerExceptions) :
            this(message, innerExceptions, RollbackResult.NotAttempted, null)
        {
        }

        /// <summary>
        /// Passes null as the base inner exception, so the file failures are reachable only through
        /// InnerExceptions, not through Exception.InnerException.
        /// </summary>
        public FileGroupApplicationException(String message, FileOperationException[] innerExceptions, RollbackResult rollbackResult, Exception rollbackException) :
            base(message, null)
        {
            m_innerExceptions = innerExceptions;
            m_rollbackResult = rollbackResult;
            m_rollbackException = rollbackException;
        }

        public override string ToString()
        {
            return base.ToString() + "Inner Exceptions: " + AllInnerExceptionsToString();
        }

        public string AllInnerExceptionsToString()
        {
            StringBuilder b = new StringBuilder();
            
            if (m_innerExceptions != null)
            {
                foreach (FileOperationException e in m_innerExceptions)
                {
                    // Each entry ends with a newline, so two failures give two lines followed by a
                    // trailing newline.
                    b.Append(e.ToString() + "\n");
                }
            }

            return b.ToString();
        }

        public string AllInnerExceptionMessages()
        {
            StringBuilder b = new StringBuilder();
            if (m_innerExceptions != null)
            {
                foreach (FileOperationException e in m_innerExceptions)
                {
                    b.Append(e.Message + "\n");
                }
            }
            return b.ToString();
        }
    }
}
