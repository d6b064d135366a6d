using System;
using System.Runtime.InteropServices;
using TALNOVIO.Logging;

namespace TALNOVIO.Downloaders
{

    /// <summary>
    /// Helps initialize BITS/COM security.  We need to call CoInitializeSecurity because there are instances in which
    /// Windows fails to call it for us.  For example, if we are launching the application the first time since a reboot, the COM objects
    /// get CoInitializeSecurity() called on them by the system before our app gets a chance to run.  However, if BITS is not already
    /// running, the BITS COM objects don't automatically call CoInitializeSecurity because BITS provides a whitelisting mechanism in 
    /// which the actual list of clients that can connect to BITS are whitelisted to call CoInitializeSecurity.
    /// http://msdn.microsoft.com/en-us/library/ms691310.aspx
    /// </summary>
    internal static class CommonObjectModel
    {
        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/ms692657.aspx
        /// </summary>
        [DllImport("ole32.dll")]
        private static extern Int32 CoInitializeSecurity(IntPtr pVoid, Int32 cAuthSvc, IntPtr asAuthSvc, IntPtr pReserved1, RpcAuthnLevel level, RpcImpLevel impers, IntPtr pAuthList, EoAuthnCap dwCapabilities, IntPtr pReserved3);

        /// <summary>
        /// Only one level is passed at a time, so the Flags attribute has no effect on the values
        /// sent.
        /// </summary>
        [Flags]
        private enum RpcAuthnLevel
        {
            Default = 0,
            None = 1,
            Connect = 2,
            Call = 3,
            Pkt = 4,
            PktIntegrity = 5,
            PktPrivacy = 6
        }

        /// <summary>
        /// The capability values are single bits and could be combined, but only None is passed.
        /// </summary>
        private enum EoAuthnCap
        {
            None = 0,
            MutualAuth = 1,
            StaticCloaking = 0x20,
            DynamicCloaking = 0x40,
            AnyAuthority = 0x80,
            MakeFullSIC = 0x100,
            Default = 0x800,
            SecureRefs = 0x2,
            AccessControl = 0x4,
            AppID = 0x8,
            Dynamic = 0x10,
            RequireFullSIC = 0x200,
            AutoImpersonate = 0x400,
            NoCustomMarshal = 0x2000,
            DisableAAA = 0x1000
        }

        private enum RpcImpLevel
        {
            Default = 0,
            Anonymous = 1,
            Identify = 2,
            Impersonate = 3,
            Delegate = 4
        }

        /// <summary>
        /// Initializes security to be appropriate for BITS.  This is already done by .net when the application runs normally,
        /// but if the application is run in debug mode from within visual studio, .net will not call CoInitializeSecurity
        /// for us.   Additionally, if BITS returns the E_ACCESSDENIED error, it is probably because BITS is not whitelisted
        /// to be called by our application because the application is not trusted or doesn't have the right OID.
        /// http://msdn.microsoft.com/en-us/library/aa362776(VS.71).aspx
        /// </summary>
        public static bool InitializeSecurity()
        {
            // rpcAuthnLevel.Connect is generally what BITS calls, except for BG_JOB_ENUM I believe which uses RPC_C_AUTHN_LEVEL_CALL.
            int result = CoInitializeSecurity (IntPtr.Zero, -1, IntPtr.Zero, IntPtr.Zero, RpcAuthnLevel.Connect, 
                RpcImpLevel.Impersonate, IntPtr.Zero, EoAuthnCap.None, IntPtr.Zero);

            // These are the HRESULTs RPC_E_TOO_LATE and RPC_E_NO_GOOD_SECURITY_PACKAGES written as
            // signed 32-bit values, matching the Int32 return type of the import.
            const int RPC_E_TOO_LATE = -2147417831;
            const int RPC_E_NO_GOOD_SECURITY_PACKAGES = -2147417830;

            // CoInitializeSecurity may run only once per process, so "too late" means security is
            // already set, and BITS calls can still go ahead.
            if (result == RPC_E_TOO_LATE)
            {
                Logger.LogInformation("CoInitializeSecurity has already been called, as expected.");
                return true; // this is okay ... if the C runtime already called CoInitializeSecurity, we are good to go.
            }
            else if (result == 0)
            {
                // we successfully or already called CoInitializeSecurity, so we should be good to go.
                return true;
            }
            else if (result == RPC_E_NO_GOOD_SECURITY_PACKAGES)
            {
                // We were unable to find a proper security protocol, so there is something really wrong with the computer.
                Logger.LogWarning("RPC_E_NO_GOOD_SECURITY_PACKAGES");
            }

            // Any other failure code, and the no-packages case, counts as BITS being unreachable
            // for this process.
            return false;
        }
    }
}
