/*
 * Bundles the options for applying one file group: how corrupt target and patch files are handled,
 * the backup mode, the repairer, whether the group is atomic, and the patch manifest plus the
 * backup root. Every value is set once in the constructor and only read afterwards. The two
 * directory helpers append a file group name to either the manifest's root directory or the backup
 * root, locating that group's source and backup folders.
 */
using System.IO;

namespace TALNOVIO.Patcher
{
    /// <summary>
    /// Contains settings used when applying a file group to the target directory.
    /// </summary>
    internal class FileGroupApplicationSettings
    {
        private CorruptionHandling m_targetCorruptionHandling;
        private CorruptionHandling m_patchCorruptionHandling;
        private FileRepairer m_fileRepairer;
        private BackupCreationType m_backupCreationType;

        private PatchManifest m_patchManifest;
        private string m_patchBackupRootDirectory;

        private bool m_atomic;

        public CorruptionHandling TargetCorruptionHandling
        {
            get
            {
                return m_targetCorruptionHandling;
            }
        }

        public CorruptionHandling PatchCorruptionHandling
        {
            get
            {
                return m_patchCorruptionHandling;
            }
        }

        public BackupCreationType BackupCreationSettings
        {
            get
            {
                return m_backupCreationType;
            }
        }
        public FileRepairer FileRepairer
        {
            get
            {
                return m_fileRepairer;
            }
        }

        public PatchManifest PatchManifest
        {
            get
            {
                return m_patchManifest;
            }
        }

        public string PatchBackupRootDirectory
        {
            get
            {
                return m_patchBackupRootDirectory;
            }
        }

        public bool Atomic
        {
            get
            {
                return m_atomic;
            }
        }

        public string PatchSourceRootDirectory
        {
            get
            {
                // Read from the manifest on each call rather than stored, so it follows the
                // manifest's current RootDirectory, and it throws NullReferenceException if the
                // manifest given to the constructor was null.
                return m_patchManifest.RootDirectory;
            }
        }

        public FileGroupApplicationSettings(PatchManifest patchManifest, CorruptionHandling targetCorruptionHandling, CorruptionHandling patchCorruptionHandling, BackupCreationType backupCreationType, FileRepairer fileRepairer, bool atomic, string patchBackupRootDirectory)
        {
            m_patchManifest = patchManifest;
            m_targetCorruptionHandling = targetCorruptionHandling;
            m_patchCorruptionHandling = patchCorruptionHandling;
            m_backupCreationType = backupCreationType;
            m_fileRepairer = fileRepairer;
            m_atomic = atomic;
            m_patchBackupRootDirectory = patchBackupRootDirectory;
        }

        public string GetPatchSourceDirectory(string fileGroupName)
        {
            // Path.Combine joins the parts, so a root of C:\p and a group name of core give
            // C:\p\core, while a rooted group name would replace the root entirely.
            return Path.Combine(PatchSourceRootDirectory, fileGroupName);
        }

        internal string GetBackupDirectory(string fileGroupName)
        {
            return Path.Combine(PatchBackupRootDirectory, fileGroupName);
        }
    }
}
