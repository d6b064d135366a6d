using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using TALNOVIO.Downloaders.Resources;

namespace TALNOVIO.Downloaders
{
    /// <summary>
    /// This exception provides more information about which manifest experienced the corruption error.
    /// This allows downstream error reporting mechanisms to provide more diagnostics about the specific
    /// request that failed.
    /// </summary>
    [Serializable]
    public class DownloadFileCorruptionException : Exception
    {
        private FileManifest m_file;

        /// <summary>
        /// Passing a null message lets the base Exception supply its default text.
        /// </summary>
        internal DownloadFileCorruptionException(FileManifest file)
            : this(file, null)
		{
		}

        internal DownloadFileCorruptionException(FileManifest file, string message)
            : base(message)
        {
            this.m_file = file;
        }

        public FileManifest File
        {
            get
            {
                return this.m_file;
            }
        }

        #region Serialization

        /// <summary>
        /// This deserialization constructor restores only m_file. It does not call the base
        /// constructor that takes info and context, so the base message and other state come back
        /// as defaults.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand)]
        protected DownloadFileCorruptionException(SerializationInfo info, StreamingContext context)
        {
            this.m_file = (FileManifest)info.GetValue("m_file", typeof(FileManifest));
        }

        /// <summary>
        /// GetObjectData writes only m_file and does not call base.GetObjectData, so the base
        /// exception data is not written out. The deserialization constructor above relies on the
        /// same key name.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_file", m_file);
        }

        #endregion
    }
}
