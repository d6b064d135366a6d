/*
 * Describes what is to be applied to a product. A base class holds the product ID and two
 * corruption-handling choices, and subclasses add a local patch file, a downloaded patch record,
 * or a local manifest. Each class chains its constructors so that omitted choices default to
 * AttemptRepair for target corruption and FailFileOperation for patch corruption. Only the two
 * corruption settings and the manifest filename can change after construction.
 */
namespace TALNOVIO.Patcher
{
    /// <summary>
    /// Abstract, so instances come only from subclasses that add the file to apply.
    /// </summary>
    public abstract class ApplicationInfo
    {
        PatcherProductID m_productID;
        CorruptionHandling m_targetCorruptionHandling, m_patchCorruptionHandling;

        public PatcherProductID ProductID { get { return m_productID; } }
        public CorruptionHandling TargetCorruptionHandling { get { return m_targetCorruptionHandling; } set { m_targetCorruptionHandling = value; } }
        public CorruptionHandling PatchCorruptionHandling { get { return m_patchCorruptionHandling; } set { m_patchCorruptionHandling = value; } }

        /// <summary>
        /// Example: new ManifestApplicationInfo(id, path) reaches this chain with target handling
        /// AttemptRepair and patch handling FailFileOperation.
        /// </summary>
        public ApplicationInfo(PatcherProductID productID) : this(productID, CorruptionHandling.AttemptRepair)
        {
        }

        public ApplicationInfo(PatcherProductID productID, CorruptionHandling targetCorruptionHandling) : this(productID, targetCorruptionHandling, CorruptionHandling.FailFileOperation)
        {
        }

        public ApplicationInfo(PatcherProductID productID, CorruptionHandling targetCorruptionHandling, CorruptionHandling patchCorruptionHandling)
        {
            m_productID = productID;
            m_patchCorruptionHandling = patchCorruptionHandling;
            m_targetCorruptionHandling = targetCorruptionHandling;
        }
    }

    public class PatchApplicationInfo : ApplicationInfo
    {
        string m_localPatchFilename;

        public string LocalPatchFilename { get { return m_localPatchFilename; } }

        /// <summary>
        /// Uses the same defaults as the base class, with the patch filename stored alongside them.
        /// </summary>
        public PatchApplicationInfo(PatcherProductID productID, string patchFilename) : this(productID, patchFilename, CorruptionHandling.AttemptRepair)
        {
        }

        public PatchApplicationInfo(PatcherProductID productID, string patchFilename, CorruptionHandling targetCorruptionHandling) : this(productID, patchFilename, targetCorruptionHandling, CorruptionHandling.FailFileOperation)
        {
        }

        public PatchApplicationInfo(PatcherProductID productID, string patchFilename, CorruptionHandling targetCorruptionHandling, CorruptionHandling patchCorruptionHandling) : base(productID, targetCorruptionHandling, patchCorruptionHandling)
        {
            m_localPatchFilename = patchFilename;
        }
    }

    /// <summary>
    /// Adds the downloaded patch record, while the local filename is stored by
    /// PatchApplicationInfo.
    /// </summary>
    public class DownloadablePatchApplicationInfo : PatchApplicationInfo
    {
        private Data.Client.PatchType m_downloadedPatchInfo;

        public Data.Client.PatchType DownloadedPatchInfo { get { return m_downloadedPatchInfo; } }

        public DownloadablePatchApplicationInfo(PatcherProductID productID, Data.Client.PatchType downloadedPatchInfo, string localPatchFilename) : this(productID, downloadedPatchInfo, localPatchFilename, CorruptionHandling.AttemptRepair)
        {
        }

        public DownloadablePatchApplicationInfo(PatcherProductID productID, Data.Client.PatchType downloadedPatchInfo, string localPatchFilename, CorruptionHandling targetCorruptionHandling) : this(productID, downloadedPatchInfo, localPatchFilename, targetCorruptionHandling, CorruptionHandling.FailFileOperation)
        {
        }

        public DownloadablePatchApplicationInfo(PatcherProductID productID, Data.Client.PatchType downloadedPatchInfo, string localPatchFilename, CorruptionHandling targetCorruptionHandling, CorruptionHandling patchCorruptionHandling) : base(productID, localPatchFilename, targetCorruptionHandling, patchCorruptionHandling)
        {
            m_downloadedPatchInfo = downloadedPatchInfo;
        }
    }

    /// <summary>
    /// Applies from a manifest rather than a patch file, so it derives from ApplicationInfo
    /// directly and has no patch filename.
    /// </summary>
    public class ManifestApplicationInfo : ApplicationInfo
    {
        private string m_localManifestFilename;

        public string LocalManifestFilename { get { return m_localManifestFilename; } set { m_localManifestFilename = value;  } }

        public ManifestApplicationInfo(PatcherProductID productID, string manifestFilename) : this(productID, manifestFilename, CorruptionHandling.AttemptRepair)
        {
        }

        public ManifestApplicationInfo(PatcherProductID productID, string manifestFilename, CorruptionHandling targetCorruptionHandling) : this(productID, manifestFilename, targetCorruptionHandling, CorruptionHandling.FailFileOperation)
        {
        }

        public ManifestApplicationInfo(PatcherProductID productID, string manifestFilename, CorruptionHandling targetCorruptionHandling, CorruptionHandling patchCorruptionHandling) : base(productID, targetCorruptionHandling, patchCorruptionHandling)
        {
            m_localManifestFilename = manifestFilename;
        }
    }
}
