using System.Runtime.InteropServices;

namespace SharpBits.Base
{
    // The BITS manager coclasses, one per BITS version. Creating one asks COM for that version of
    // the service; where it (or COM itself) is absent, construction throws, which Factory and
    // BITSVersionHelper read as "this version is not there".

    [ComImport, Guid("4991D34B-80A1-4291-83B6-3328366B9097")]
    internal class BackgroundCopyManager1_0
    {
    }

    [ComImport, Guid("F087771F-D74F-4C1A-BB8A-E16ACA9124EA")]
    internal class BackgroundCopyManager1_5
    {
    }

    [ComImport, Guid("6D18AD12-BDE3-4393-B311-099C346E6DF9")]
    internal class BackgroundCopyManager2_0
    {
    }

    [ComImport, Guid("03CA98D6-FF5D-49B8-ABC6-03DD84127020")]
    internal class BackgroundCopyManager2_5
    {
    }

    [ComImport, Guid("659CDEA7-489E-11D9-A9CD-000D56965251")]
    internal class BackgroundCopyManager3_0
    {
    }
}
