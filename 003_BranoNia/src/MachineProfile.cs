/*
 * Builds a "machine" XML document and grafts the DirectX diagnostics onto it. Build creates the
 * root, calls InsertDirectXInfo and hands out the document only when that succeeds.
 * InsertDirectXInfo takes Program's shared Progress object, locks it and waits for its DxDiag
 * gathering to finish.
 */
using System;
using System.Xml;

namespace BranoNia
{
    class MachineProfile
    {
        /// <summary>
        /// Builds this instance.
        /// </summary>
        /// <param name="aDocument">a document.</param>
        /// <returns></returns>
        public bool Build(out XmlDocument aDocument)
        {
            aDocument = null;

            XmlDocument theXmlDocument = new XmlDocument();
            XmlElement theRoot = theXmlDocument.CreateElement("machine");
            theXmlDocument.AppendChild(theRoot);

            if (InsertDirectXInfo(theXmlDocument) == false)
            {
                return false;
            }

            aDocument = theXmlDocument;
            return true;

        }

        /// <summary>
        /// Inserts the direct X info.
        /// </summary>
        /// <param name="aDoc">a doc.</param>
        /// <returns></returns>
        private bool InsertDirectXInfo(XmlDocument aDoc)
        {
            try
            {
                Progress theProgress = Program.GetProgress();

                // The lock is held for the whole wait, so other code locking the same Progress can
                // block for up to the full timeout.
                lock (theProgress)
                {
                    // 20000 ms with 10 ms polls allows at most about 2000 sleeps in GatherEnd.
                    int timeout = 20000; 
                    XmlDocument theDxDiagDocument = null;
                    // If gathering times out, the profile still succeeds, just without a DirectX
                    // section.
                    if (theProgress.theDxDiag.GatherEnd(timeout, out theDxDiagDocument))
                    {
                        // A node from another XmlDocument must be imported before appending. The
                        // deep import copies the dxdiag root with all of its descendants.
                        XmlNode theDxListNode = aDoc.ImportNode(theDxDiagDocument.DocumentElement, true);
                        aDoc.DocumentElement.AppendChild(theDxListNode);
                    }
                }
                
                return true;
            }
            catch(SystemException e)
            {
                Program.Report(e.ToString());
                return false;
            }

        }
    }
}
