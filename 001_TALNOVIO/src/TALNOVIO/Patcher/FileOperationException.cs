/*
 * Reports one failed file operation as a user-facing error, keeping the operation that failed
 * alongside the error type, message and cause.
 */
using System;

namespace TALNOVIO.Patcher
{
    /// <summary>
    /// Thrown when a single file operation failed.
    /// </summary>
    internal class FileOperationException : UserFriendlyException
    {
        private FileOperation m_fileOperation;

        /// <summary>
        /// Settable after construction, so a caller can attach or replace the operation that
        /// failed.
        /// </summary>
        public FileOperation SourceFileOperation
        {
            get 
            { 
                return m_fileOperation; 
            }
            set 
            { 
                m_fileOperation = value; 
            }
        }
        
        public FileOperationException(ErrorTypeId errorType, FileOperation fileOperation, String message, Exception innerException) :
            base(errorType, message, innerException)
        {
            m_fileOperation = fileOperation;	
        }
    }
}
