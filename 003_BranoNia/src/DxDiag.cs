/*
 * Gathers a DirectX diagnostics XML document through DxDiagLoader and hands it out with a bounded
 * wait. GatherStart runs the loader's Start, Build and Close in turn, and it sets the completion
 * flag only if none of them threw. GatherEnd polls that flag.
 */
using System;
using System.Xml;

namespace BranoNia
{
    class DxDiag
    {
        private XmlDocument m_XmlDocument = null;
        private bool m_isComplete = false;

        public bool IsComplete
        {
            get { return m_isComplete; }
        }

        public bool GatherStart()
        {
            try
            {
                DxDiagLoader theLoader = new DxDiagLoader();

                theLoader.Start(100, 100);
                theLoader.Build(out m_XmlDocument);
                theLoader.Close();

                m_isComplete = true;
            }
            catch (SystemException e)
            {
                Program.Report(e.ToString());
            }

            return true;
        }

        public bool GatherEnd(int timeOutMS, out XmlDocument aDoc)
        {
            // The flag is polled every 10 ms until it is set or the budget is spent. For example,
            // a timeout of 25 gives three sleeps (25, 15, 5, then -5), about 30 ms in all.
            while (!m_isComplete && timeOutMS > 0)
            {
                int pollingTimeMS = 10;
                System.Threading.Thread.Sleep(pollingTimeMS);
                timeOutMS -= pollingTimeMS;
            }

            if (m_isComplete)
            {
                aDoc = m_XmlDocument;
                return true;
            }

            aDoc = null;
            return false;
        }
    }
}
