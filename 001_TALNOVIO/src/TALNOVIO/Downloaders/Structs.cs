/*
 * Declares sequential native structs for BITS job times, file names, and job, file and reply
 * progress, whose field order and packing must match the native layout exactly.
 */
using System;
using System.Runtime.InteropServices;

namespace TALNOVIO.Downloaders
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    struct _BG_JOB_TIMES
    {
        public _FILETIME CreationTime;
        public _FILETIME ModificationTime;
        public _FILETIME TransferCompletionTime;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    struct _FILETIME
    {
        /// <summary>
        /// The two halves form one 64-bit FILETIME value: the high part shifted left 32 bits, ORed
        /// with the low part.
        /// </summary>
        public uint dwLowDateTime;
        public uint dwHighDateTime;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    struct _BG_FILE_INFO
    {
        /// <summary>
        /// Each name marshals as a pointer to a null-terminated UTF-16 string.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string RemoteName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string LocalName;
    }

    /// <summary>
    /// Pack = 8 keeps the UInt64 counters on 8-byte boundaries; a smaller pack would shift every
    /// later field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    struct _BG_JOB_PROGRESS
    {
        public UInt64 BytesTotal;
        public UInt64 BytesTransferred;
        public uint FilesTotal;
        public uint FilesTransferred;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    struct _BG_FILE_PROGRESS
    {
        public UInt64 BytesTotal;
        public UInt64 BytesTransferred;
        public Int32 Completed;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    struct _BG_JOB_REPLY_PROGRESS
    {
        public UInt64 BytesTotal;
        public UInt64 BytesTransferred;
    }
}
