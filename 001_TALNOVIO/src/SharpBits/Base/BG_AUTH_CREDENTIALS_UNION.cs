using System.Runtime.InteropServices;

namespace SharpBits.Base
{
    /// <summary>
    /// The native union holds only the basic (user name and password) form.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 4)]
    internal struct BG_AUTH_CREDENTIALS_UNION
    {
        [FieldOffset(0)]
        public BG_BASIC_CREDENTIALS Basic;
    }

    /// <summary>
    /// Both strings travel as native wide-character pointers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct BG_BASIC_CREDENTIALS
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string UserName;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string Password;
    }
}
