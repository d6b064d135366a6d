using System.Runtime.InteropServices;

namespace SharpBits.Base.Win32
{
    /// <summary>
    /// One file of a BITS job; slots in native order.
    /// </summary>
    [ComImport, Guid("01B7BD23-FB88-4A77-8490-5891D3E4653A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IBackgroundCopyFile
    {
        void GetRemoteName([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void GetLocalName([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void GetProgress(out BG_FILE_PROGRESS pVal);
    }
}
