using System;
using System.Runtime.InteropServices;

namespace SharpBits.Base.Win32
{
    /// <summary>
    /// One BITS job. The slots are declared in native order up to SetNoProgressTimeout, the last
    /// one BitsJob calls; slots it never calls keep their place with plain pointer arguments.
    /// </summary>
    [ComImport, Guid("37668D37-507E-4160-9316-26306D150B12"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IBackgroundCopyJob
    {
        void AddFileSet(uint cFileCount, IntPtr pFileSet);

        void AddFile([MarshalAs(UnmanagedType.LPWStr)] string RemoteUrl, [MarshalAs(UnmanagedType.LPWStr)] string LocalName);

        void EnumFiles([MarshalAs(UnmanagedType.Interface)] out IEnumBackgroundCopyFiles pEnum);

        void Suspend();

        void Resume();

        void Cancel();

        void Complete();

        void GetId(out Guid pVal);

        void GetType(out BG_JOB_TYPE pVal);

        void GetProgress(out BG_JOB_PROGRESS pVal);

        void GetTimes(IntPtr pVal);

        void GetState(out BG_JOB_STATE pVal);

        void GetError([MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyError ppError);

        void GetOwner([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void SetDisplayName([MarshalAs(UnmanagedType.LPWStr)] string Val);

        void GetDisplayName([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void SetDescription([MarshalAs(UnmanagedType.LPWStr)] string Val);

        void GetDescription([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void SetPriority(BG_JOB_PRIORITY Val);

        void GetPriority(out BG_JOB_PRIORITY pVal);

        void SetNotifyFlags(uint Val);

        void GetNotifyFlags(out uint pVal);

        void SetNotifyInterface([MarshalAs(UnmanagedType.IUnknown)] object Val);

        void GetNotifyInterface([MarshalAs(UnmanagedType.IUnknown)] out object pVal);

        void SetMinimumRetryDelay(uint Seconds);

        void GetMinimumRetryDelay(out uint Seconds);

        void SetNoProgressTimeout(uint Seconds);
    }
}
