using System.Runtime.InteropServices;

namespace SharpBits.Base.Win32
{
    /// <summary>
    /// File enumerator of a job; Next is called with celt 1, so one file comes back per call.
    /// </summary>
    [ComImport, Guid("CA51E165-C365-424C-8D41-24AAA4FF3C40"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IEnumBackgroundCopyFiles
    {
        void Next(uint celt, [MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyFile rgelt, out uint pceltFetched);

        void Skip(uint celt);

        void Reset();

        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumBackgroundCopyFiles ppenum);

        void GetCount(out uint puCount);
    }
}
