using System;
using System.Runtime.InteropServices;

namespace BranoNia
{
    // COM interop for the DirectX diagnostics provider, as DxDiagLoader calls it. Windows only: other
    // systems build stubs/DxDiag (same names) instead of this file.

    enum RpcAuthnLevel { Connect = 2 }
    /// <summary>
    /// These values are the COM constants RPC_C_IMP_LEVEL_IMPERSONATE and EOAC_NONE, passed to
    /// CoInitializeSecurity.
    /// </summary>
    enum RpcImpLevel { Impersonate = 3 }
    enum EoAuthnCap { None = 0 }

    /// <summary>
    /// The layout must match the native init structure. dwSize is expected to hold the structure
    /// size before Initialize is called.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct DXDIAG_INIT_PARAMS
    {
        public uint dwSize;
        public uint dwDxDiagHeaderVersion;
        public uint bAllowWHQLChecks;
        public uint pReserved;
    }

    [ComImport, Guid("9C6B4CB0-23F8-49CC-A3ED-45A55000A6A1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IDxDiagProvider
    {
        /// <summary>
        /// With PreserveSig the HRESULT is returned instead of thrown, so the caller must check it.
        /// </summary>
        [PreserveSig]
        IntPtr Initialize(ref DXDIAG_INIT_PARAMS pParams);
        [PreserveSig]
        IntPtr GetRootContainer([MarshalAs(UnmanagedType.IUnknown)] out object ppInstance);
    }

    [ComImport, Guid("7D0F462F-4064-4862-BC7F-933E5058C10F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IDxDiagContainer
    {
        [PreserveSig]
        IntPtr GetNumberOfChildContainers(out uint pdwCount);
        [PreserveSig]
        IntPtr EnumChildContainerNames(uint dwIndex, [MarshalAs(UnmanagedType.LPWStr)] string pwszContainer, uint cchContainer);
        [PreserveSig]
        IntPtr GetChildContainer([MarshalAs(UnmanagedType.LPWStr)] string pwszContainer, [MarshalAs(UnmanagedType.IUnknown)] out object ppInstance);
        [PreserveSig]
        IntPtr GetNumberOfProps(out uint pdwCount);
        [PreserveSig]
        IntPtr EnumPropNames(uint dwIndex, [MarshalAs(UnmanagedType.LPWStr)] string pwszPropName, uint cchPropName);
        [PreserveSig]
        IntPtr GetProp([MarshalAs(UnmanagedType.LPWStr)] string pwszPropName, out object pvarProp);
    }

    /// <summary>
    /// This is a ComImport class, so `new` creates the COM object by this CLSID, which is then cast
    /// to IDxDiagProvider.
    /// </summary>
    [ComImport, Guid("A65B8071-3BFE-4213-9A5B-491DA4461CA7")]
    class DxDiagProvider
    {
    }

    static class UnsafeNativeMethods
    {
        /// <summary>
        /// CoInitializeSecurity takes effect only if called once per process, before COM marshals
        /// any interface. It returns an HRESULT.
        /// </summary>
        [DllImport("ole32.dll")]
        public static extern int CoInitializeSecurity(IntPtr pSecDesc, int cAuthSvc, IntPtr asAuthSvc, IntPtr pReserved1,
            RpcAuthnLevel dwAuthnLevel, RpcImpLevel dwImpLevel, IntPtr pAuthList, EoAuthnCap dwCapabilities, IntPtr pReserved3);
    }
}
