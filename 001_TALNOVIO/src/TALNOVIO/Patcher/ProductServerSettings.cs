using System;
using TALNOVIO.Patcher.Data.Client;

namespace TALNOVIO.Patcher
{
    /// <summary>
    /// Server endpoints for one product: login, current version, patch list, patch download root
    /// and an optional repair root. Any of them may be null.
    /// </summary>
    public class ProductServerSettings : ICloneable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductServerSettings"/> class.
        /// </summary>
        /// <param name="serversNode">The servers node.</param>
        public ProductServerSettings(ServersType serversNode)
            : this(serversNode.Authenticate,
                serversNode.CurrentVersion,
                serversNode.PatchListManifest,
                serversNode.DownloadGate,
                serversNode.PatchDownloadRoot,
                serversNode.RepairServerRoot)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductServerSettings"/> class.
        /// </summary>
        /// <param name="authenticateUri">The authenticate URI.</param>
        /// <param name="currentVersionUri">The current version URI.</param>
        /// <param name="patchListManifestUri">The patch list manifest URI.</param>
        /// <param name="downloadGateUri">The download gate URI (unused).</param>
        /// <param name="patchDownloadRootUri">The patch download root URI.</param>
        /// <param name="repairServerRootUri">The repair server root URI.</param>
        public ProductServerSettings(string authenticateUri,
            string currentVersionUri,
            string patchListManifestUri,
            string downloadGateUri,
            string patchDownloadRootUri,
            string repairServerRootUri)
        {
            // Values that are empty or cannot be parsed become null instead of throwing, so a bad
            // entry in the configuration only leaves that endpoint unset.
            Init(MakeUriIfValid(authenticateUri),
                MakeUriIfValid(currentVersionUri),
                MakeUriIfValid(patchListManifestUri),
                MakeUriIfValid(patchDownloadRootUri),
                MakeUriIfValid(repairServerRootUri));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductServerSettings"/> class.
        /// </summary>
        /// <param name="authenticateUri">The authenticate URI.</param>
        /// <param name="currentVersionUri">The current version URI.</param>
        /// <param name="patchListManifestUri">The patch list manifest URI.</param>
        /// <param name="downloadGateUri">The download gate URI (unused).</param>
        /// <param name="patchDownloadRootUri">The patch download root URI.</param>
        /// <param name="repairServerRootUri">The repair server root URI.</param>
        public ProductServerSettings(Uri authenticateUri,
            Uri currentVersionUri,
            Uri patchListManifestUri,
            Uri downloadGateUri,
            Uri patchDownloadRootUri,
            Uri repairServerRootUri)
        {
            Init(authenticateUri, currentVersionUri, patchListManifestUri,
                patchDownloadRootUri, repairServerRootUri);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductServerSettings"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        public ProductServerSettings(ProductServerSettings settings)
        {
            // A null source leaves every endpoint null and does not throw; such a copy reports
            // SupportsRepair as false.
            if (settings != null)
            {
                Init(settings.AuthenticateUri,
                    settings.CurrentVersionUri,
                    settings.PatchListManifestUri,
                    settings.PatchDownloadRootUri,
                    settings.RepairServerRootUri);
            }
        }

        /// <summary>
        /// Used for testing, develop the URIs based on a known directory layout.
        /// </summary>
        /// <param name="baseUrl">The base URL.</param>
        /// <param name="supportsRepair">if set to <c>true</c> [supports repair].</param>
        public ProductServerSettings(string baseUrl, bool supportsRepair)
        {
            // Unlike the other string overload, an unparseable base here is an error, because
            // every endpoint is derived from it.
            Uri uri = MakeUriIfValid(baseUrl);

            if (uri == null)
                throw new ArgumentException("Invalid Url: " + baseUrl, "baseUrl");

            Uri authenticateUri = Utilities.UriUtilities.Combine(uri, "Manifests/Authenticate.xml");
            Uri currentVersionUri = Utilities.UriUtilities.Combine(uri, "Manifests/CurrentVersion.xml");
            Uri patchListManifestUri = Utilities.UriUtilities.Combine(uri, "Manifests/PatchListManifest.xml");
            Uri patchDownloadRootUri = Utilities.UriUtilities.Combine(uri, "Patches/");

            Uri repairServerRootUri = null;

            // Repair support is expressed only by whether this root is set; see SupportsRepair.
            if (supportsRepair)
            {
                repairServerRootUri = Utilities.UriUtilities.Combine(uri, "Repair/");
            }

            Init(authenticateUri,
                currentVersionUri, 
                patchListManifestUri,
                patchDownloadRootUri,
                repairServerRootUri);
        }

        #endregion


        #region Accessors

        /// <summary>
        /// Gets or sets the authenticate URI.
        /// </summary>
        /// <value>The authenticate URI.</value>
        public Uri AuthenticateUri
        {
            get { return m_authenticateUri; }
            set { m_authenticateUri = value; }
        }

        /// <summary>
        /// Gets or sets the current version URI.
        /// </summary>
        /// <value>The current version URI.</value>
        public Uri CurrentVersionUri
        {
            get { return m_currentVersionUri; }
            set { m_currentVersionUri = value; }
        }

        /// <summary>
        /// Gets or sets the patch list manifest URI.
        /// </summary>
        /// <value>The patch list manifest URI.</value>
        public Uri PatchListManifestUri
        {
            get { return m_patchListManifestUri; }
            set { m_patchListManifestUri = value; }
        }

        /// <summary>
        /// Gets or sets the patch download root URI.
        /// </summary>
        /// <value>The patch download root URI.</value>
        public Uri PatchDownloadRootUri
        {
            get { return m_patchDownloadRootUri; }
            set { m_patchDownloadRootUri = value; }
        }

        /// <summary>
        /// Gets or sets the repair server root URI.
        /// </summary>
        /// <value>The repair server root URI.</value>
        public Uri RepairServerRootUri
        {
            get { return m_repairServerRootUri; }
            set { m_repairServerRootUri = value; }
        }

        /// <summary>
        /// Gets a value indicating whether [supports repair].  This simply checks to see if the
        /// repair server root URI has a non-null value.
        /// </summary>
        /// <value><c>true</c> if [supports repair]; otherwise, <c>false</c>.</value>
        public bool SupportsRepair
        {
            // Derived from the repair root, so setting RepairServerRootUri to null turns repair
            // off.
            get { return (RepairServerRootUri != null); }
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// The only place the fields are assigned during construction. Callers pass endpoints in
        /// this order: authenticate, current version, patch list, download root, repair root.
        /// </summary>
        private void Init(
            Uri authenticateUri,
            Uri currentVersionUri,
            Uri patchListManifestUri,
            Uri patchDownloadRootUri,
            Uri repairServerRootUri)
        {
            m_authenticateUri = authenticateUri;
            m_currentVersionUri = currentVersionUri;
            m_patchListManifestUri = patchListManifestUri;
            m_patchDownloadRootUri = patchDownloadRootUri;
            m_repairServerRootUri = repairServerRootUri;
        }



        /// <summary>
        /// Makes the URI if valid.  Returns null otherwise...
        /// </summary>
        /// <param name="uri">The URI.</param>
        private static Uri MakeUriIfValid(string uri)
        {
            // Null or empty input gives null, which callers treat as "endpoint not configured".
            if (string.IsNullOrEmpty(uri) == false)
            {
                try
                {
                    return new Uri(uri);
                }
                catch (Exception)
                {
                    try
                    {
                        uri = System.IO.Path.GetFullPath(uri);
                        uri = Uri.UriSchemeFile + Uri.SchemeDelimiter + uri;
                        return new Uri(uri);
                    }
                    catch (Exception)
                    {
                        // Any failure in the fallback also gives null, so this method never
                        // throws.
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }
        }


        private Uri m_authenticateUri;
        private Uri m_currentVersionUri;
        private Uri m_patchListManifestUri;
        private Uri m_patchDownloadRootUri;
        private Uri m_repairServerRootUri;

        #endregion


        #region ICloneable Members

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public object Clone()
        {
            // The copy is a new settings object, but it refers to the same Uri instances as the
            // original.
            return new ProductServerSettings(this);
        }

        #endregion
    }
}
