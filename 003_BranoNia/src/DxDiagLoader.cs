/*
 * Walks the DirectX diagnostic provider's COM container tree and mirrors it into XML. Start sets
 * process-wide COM security, then creates and initializes the provider. Build reads the root's
 * child containers into elements under a "dxdiag" root, skipping names in the sorted skip list.
 * FillContainer recurses, writing each container's properties as attributes and its children as
 * nested elements. Most COM results go through CheckHResult, which throws on anything other than
 * zero. Start must run before Build, and Close releases the provider afterwards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;

namespace BranoNia
{
    class DxDiagLoader
    {
        /// <summary>
        /// Every COM result is compared against this zero value, the HRESULT success code.
        /// </summary>
        private static IntPtr s_OK = IntPtr.Zero;
       
        private DxDiagProvider m_baseDxDiagProvider = null;
        /// <summary>
        /// m_maxDepth caps how many top-level containers Build enumerates. m_maxWidth is the
        /// recursion budget handed to FillContainer, which drops by one per level.
        /// </summary>
        private uint m_maxDepth = 100;
        private uint m_maxWidth = 100;
        private List<string> m_skipped = new List<string>();
        private bool m_complete = false;

        public bool Start(uint maxDepth, uint maxWidth)
        {
            m_skipped.Add("DxDiag_DirectMusic");
            m_skipped.Add("DxDiag_SystemDevices");
            m_skipped.Add("DxDiag_DirectShowFilters");
            m_skipped.Add("DxDiag_DirectXFiles");
            m_skipped.Add("DxDiag_DirectPlay");
            m_skipped.Add("DxDiag_DirectInput");
            // For improved performance, m_skipped must always be sorted.
            m_skipped.Sort();

            // CoInitializeSecurity may be called only once
            int securityError = (int)UnsafeNativeMethods.CoInitializeSecurity(IntPtr.Zero, -1, IntPtr.Zero, IntPtr.Zero, RpcAuthnLevel.Connect, RpcImpLevel.Impersonate, IntPtr.Zero, EoAuthnCap.None, IntPtr.Zero);
            // This result means security was already set for the process, so it is treated as
            // success and initialization continues.
            if (securityError == unchecked((int)0x80010119)) // RPC_E_TOO_LATE
            {
                securityError = ((IntPtr)s_OK).ToInt32();
            }
            else if (securityError != ((IntPtr)s_OK).ToInt32())
            {
                // Only this failure throws. Any other failure returns false without a provider,
                // and Build then returns false.
                if (securityError == unchecked((int)0x8001011A))
                {
                    throw new SystemException("RPC_E_NO_GOOD_SECURITY_PACKAGES");
                }
                return false;
            }

            m_maxDepth = maxDepth;
            m_maxWidth = maxWidth;
            m_baseDxDiagProvider = new DxDiagProvider();
            if (m_baseDxDiagProvider != null)
            {
                IDxDiagProvider idp = m_baseDxDiagProvider as IDxDiagProvider;
                if (idp != null)
                {
                    // Initialize the structure using data from the caller.
                    DXDIAG_INIT_PARAMS initParams = new DXDIAG_INIT_PARAMS();
                    // dwSize carries the marshalled size of the structure being passed to
                    // Initialize.
                    initParams.dwSize = (uint)Marshal.SizeOf(initParams);
                    initParams.dwDxDiagHeaderVersion = 111;
                    initParams.bAllowWHQLChecks = (uint)0;
                    initParams.pReserved = 0;

                    return (IntPtr)idp.Initialize(ref initParams) == s_OK;
                }
            }

            return false;
        }

        public bool Build(out XmlDocument aDoc)
        {
            aDoc = null;

            IDxDiagProvider idp = m_baseDxDiagProvider as IDxDiagProvider;
            if (idp == null)
            {
                m_complete = true;
                return false;
            }

            object dxroot;
            IntPtr result = idp.GetRootContainer(out dxroot);
            // A failing result throws a SystemException here, which DxDiag.GatherStart catches and
            // reports.
            CheckHResult(result);
            if (dxroot == null)
            {
                m_complete = true;
                return false;
            }

            IDxDiagContainer iRoot = dxroot as IDxDiagContainer;
            if (iRoot == null)
            {
                m_complete = true;
                return false;
            }

            uint numOfChildren;
            result = iRoot.GetNumberOfChildContainers(out numOfChildren);
            CheckHResult(result);

            XmlDocument xmldiag = new XmlDocument();
            xmldiag.AppendChild(xmldiag.CreateElement("dxdiag"));

            // The loop stops at whichever bound is smaller. With 12 root children and a cap of
            // 100, it runs 12 times.
            for (uint i = 0; i < m_maxDepth && i < numOfChildren; i++)
            {
                // The name comes back in this space-filled 256-character string. The length passed
                // is 255, one less than the buffer, and EncodeName later trims the padding and
                // anything from the first NUL.
                string containerName = new string(' ', 256);

                result = iRoot.EnumChildContainerNames(i, containerName, (uint)(containerName.Length - 1));
                CheckHResult(result);

                string containerElementName = EncodeName(containerName);
                // BinarySearch returns a negative index when the name is absent, and it depends on
                // the list being sorted in Start. The comparison uses the encoded name.
                if (m_skipped.BinarySearch(containerElementName) < 0)
                {
                    object dxChild;
                    result = iRoot.GetChildContainer(containerName, out dxChild);
                    CheckHResult(result);
                    if (dxChild != null)
                    {
                        XmlElement thisElem = xmldiag.CreateElement(containerElementName);
                        FillContainer(xmldiag, thisElem, dxChild as IDxDiagContainer, m_maxWidth);
                        xmldiag.DocumentElement.AppendChild(thisElem);
                    }
                }
            }

            aDoc = xmldiag;
            // m_complete is set on every path that returns, but not when CheckHResult throws.
            m_complete = true;
            return true;
        }

        private void FillContainer(XmlDocument aDoc, XmlElement aElem, IDxDiagContainer aCnt, uint width)
        {
            // Because width is unsigned, stopping at zero keeps width - 1 below from wrapping
            // around to a huge value.
            if (aDoc == null || aCnt == null || width < 1)
            {
                return;
            }

            uint numOfProps;
            IntPtr result = aCnt.GetNumberOfProps(out numOfProps);
            CheckHResult(result);
            for (uint p = 0; p < numOfProps; p++)
            {
                string propName = new string(' ', 256);
                result = aCnt.EnumPropNames(p, propName, (uint)(propName.Length - 1));
                CheckHResult(result);

                object aValue = null;
                result = aCnt.GetProp(propName, out aValue);
                CheckHResult(result);

                // Convert.ToString turns a null property into an empty string, so every enumerated
                // property becomes an attribute.
                aElem.SetAttribute(EncodeName(propName), Convert.ToString(aValue));
            }

            uint numOfChildren;
            result = aCnt.GetNumberOfChildContainers(out numOfChildren);
            CheckHResult(result);

            for (uint c = 0; c < numOfChildren; c++)
            {
                string containerName = new string(' ', 256);

                result = aCnt.EnumChildContainerNames(c, containerName, (uint)(containerName.Length - 1));
                CheckHResult(result);

                object dxChild;
                result = aCnt.GetChildContainer(containerName, out dxChild);

                if (dxChild != null)
                {
                    XmlElement thisElem = aDoc.CreateElement(EncodeName(containerName));
                    // Each nesting level consumes one unit of width. Starting from 100, containers
                    // more than 100 levels below the root element are left empty.
                    FillContainer(aDoc, thisElem, dxChild as IDxDiagContainer, width - 1);
                    aElem.AppendChild(thisElem);
                }
            }
        }

        private void CheckHResult(IntPtr aHR)
        {
            if (aHR != s_OK)
            {
                throw new SystemException(Resources.SR.HRFailed(aHR.ToString()));
            }
        }

        /// <summary>
        /// Cleans a raw name into a valid XML name. For example, "Name\0" padded with spaces is
        /// trimmed and cut to "Name". XmlConvert.EncodeName then escapes characters not allowed in
        /// XML names, so a space becomes _x0020_.
        /// </summary>
        private string EncodeName(string name)
        {
            name = name.Trim();
            int i = name.IndexOf('\0');
            if (i > 0)
            {
                name = name.Substring(0, i);
            }

            string newname = XmlConvert.EncodeName(name);
            return newname;
        }

        public bool Close()
        {
            if (m_baseDxDiagProvider != null)
            {
                // The COM object is released immediately instead of waiting for finalization (off
                // Windows the provider is the plain stand-in, which Marshal refuses to release);
                // Close returns false if there was nothing to release.
                if (System.Runtime.InteropServices.Marshal.IsComObject(m_baseDxDiagProvider))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_baseDxDiagProvider);
                // Clearing the reference makes a second Close return false and makes a later Build
                // return false.
                m_baseDxDiagProvider = null;

                return true;
            }

            return false;
        }

        public bool IsFinished
        {
            get { return m_complete; }
        }
    }
}
