/*
 * Holds three values that are set once in the constructor and exposed through read-only
 * properties: whether an interrupted patch was discovered, whether the outcome was successful, and
 * the manifest filenames for that interrupted patch.
 */
namespace TALNOVIO.Patcher
{
    public class InterruptedPatchResult
    {
        bool m_wasInterruptedPatchDiscovered;
        bool m_successful;
        string[] m_interruptedPatchManifestFilenames;

        public bool WasInterruptedPatchDiscovered
        {
            get { return m_wasInterruptedPatchDiscovered; }
        }

        public bool Successful
        {
            get { return m_successful; }
        }

        /// <summary>
        /// The stored array itself is returned, so callers share it with this object, and it is
        /// null if null was passed in.
        /// </summary>
        public string[] InterruptedPatchManifestFilenames
        {
            get { return m_interruptedPatchManifestFilenames; }
        }

        public InterruptedPatchResult(bool wasInterruptedPatchDiscovered, bool successful, string[] interruptedPatchManifestFilenames)
        {
            m_wasInterruptedPatchDiscovered = wasInterruptedPatchDiscovered;
            m_successful = successful;
            m_interruptedPatchManifestFilenames = interruptedPatchManifestFilenames;
        }
    }
}
