/*
 * Carries a patch check's outcome: the unapplied patches, which can be downloaded, and the
 * interrupted patches, each held as an array behind getter-only properties.
 */
namespace TALNOVIO.Patcher
{
    public class CheckForPatchesResult
    {
        DownloadablePatchApplicationInfo[] m_unappliedPatches;
        ManifestApplicationInfo[] m_interruptedPatches;

        #region Public Properties
        public DownloadablePatchApplicationInfo[] UnappliedPatches
        {
            get { return m_unappliedPatches; }
        }

        public ManifestApplicationInfo[] InterruptedPatches
        {
            get { return m_interruptedPatches; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Stores both arrays as given, without copying or null checks.
        /// </summary>
        public CheckForPatchesResult(DownloadablePatchApplicationInfo[] unappliedPatches, ManifestApplicationInfo[] interruptedPatches)
        {
            m_unappliedPatches = unappliedPatches;
            m_interruptedPatches = interruptedPatches;
        }
        #endregion
    }
}
