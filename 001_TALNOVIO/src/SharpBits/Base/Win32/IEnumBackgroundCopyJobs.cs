using System.Runtime.InteropServices;

namespace SharpBits.Base.Win32
{
    /// <summary>
    /// Job enumerator; Next is called with celt 1, so one job comes back per call.
    /// </summary>
    [ComImport, Guid("1AF4F612-3B71-466F-8F58-7B6F73AC57AD"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IEnumBackgroundCopyJobs
    {
        void Next(uint celt, [MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyJob rgelt, out uint pceltFetched);

        void Skip(uint celt);

        void Reset();

        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumBackgroundCopyJobs ppenum);

        void GetCount(out uint puCount);
    }
}
