/*
 * Extends a throughput operation state with a BITS-style transfer status and an optional file
 * name. Setting the status stores it and then calls RefreshCalculatedValues, so each status change
 * is reflected in the base class's calculated values.
 */
using TALNOVIO.Utilities;

namespace TALNOVIO.Downloaders
{
    public class DownloadOperationState : ThroughputOperationState
    {
        public enum BITSDownloadStatus
        {
#pragma warning disable 1591
            Queued,
            Connecting,
            Transferring,
            Suspended,
            Error,
            TransientError,
            Transferred,
            Acknowledged,
            Cancelled,
            /// <summary>
            /// This is the starting value until a status is assigned.
            /// </summary>
            None
#pragma warning restore 1591
        }
        
        /// <summary>
        /// This overload leaves FileName null. Here childOperation is optional, but the file-name
        /// overload requires it.
        /// </summary>
        public DownloadOperationState(OperationType operationType, string operationName, AsyncProgressUpdatingOperation ownerAsyncOperation, OperationState parentOperation, OperationState childOperation = null)
		: base(operationType, operationName, ownerAsyncOperation, parentOperation, childOperation)
        {
        }

        public DownloadOperationState(OperationType operationType, string filename,string operationName, AsyncProgressUpdatingOperation ownerAsyncOperation, OperationState parentOperation, OperationState childOperation)
            : base(operationType, operationName, ownerAsyncOperation, parentOperation, childOperation)
        {
            m_fileName = filename;
        }

        private string m_fileName;

        private BITSDownloadStatus m_downloadStatus = BITSDownloadStatus.None;

        public BITSDownloadStatus CurrentStatus
        {
            get
            {
                return m_downloadStatus;
            }
            set
            {
                // The status is stored before the refresh so that the recalculation sees the new
                // value.
                m_downloadStatus = value;        
                RefreshCalculatedValues();
            }
        }

        public string FileName
        {
            get
            {
                return m_fileName;
            }
            set
            {
                m_fileName = value;
            }
        }
    }
}
