/*
 * Handles a manifest entry whose file must stay as it is. Nothing is written; every check verifies
 * the file in the target directory against the entry's hash. PreCommit queues a repair through the
 * parent when that check fails, Commit and Rollback return the same check's result, and Undo does
 * nothing.
 */
using TALNOVIO.Utilities;
using TALNOVIO.PatchShared;

namespace TALNOVIO.Patcher
{
    internal class FileOperationUnchanged : FileOperation
    {
        string m_filename;

        public FileOperationUnchanged(ZalteTix.FileUnchangedType file_unchanged_node, bool shouldCreateBackup, FileGroupApplier parent, OperationStateChain stateChain)
            : base(file_unchanged_node.Path.ToString(), file_unchanged_node.Length.Value,
                   file_unchanged_node.Hash.ToString(), shouldCreateBackup, parent, stateChain)
        {
            // Absolute path of the file in the target directory, read by every verification below.
            this.m_filename = System.IO.Path.Combine(m_parent.TargetDirectory, this.FilePath.ToString());

            // Unchanged files entry itself does not need to transform the files, so it should never be regarded as an operation that fails due to a mangled application.
            m_successfullyBackedUp = true;
        }

        public override void PreCommit()
        {
            PatcherFileProcessOperationState state = BeginFileProcessOperation(GetPrecommitDescription(), FileOperationType.Unchanged, FileOperationStage.PreCommit, this.FilePath);
            try
            {
                bool valid = this.IsApplied();

                if (!valid)
                {
                    // The repair receives the whole 0–100 progress range of this operation.
                    state.MapNextChildOperationProgress(0, 100);
                    // Only the relative path, hash and length are passed, since the file keeps its
                    // own path.
                    m_parent.QueueTargetFileForRepair(this.FilePath, this.Hash, this.Length);
                }
            }
            finally { EndOperation(); }
        }

        public override bool Commit()
        {
            BeginFileProcessOperation(GetCommitDescription(), FileOperationType.Unchanged, FileOperationStage.Commit, this.FilePath);
            try
            {
                // Commit makes no change and succeeds exactly when the file still verifies.
                return this.IsApplied();
            }
            finally { EndOperation(); }
        }

        public override bool Undo()
        {
            return true;
        }

        public override bool Rollback()
        {
            BeginOperation(GetRollbackDescription());
            try
            {
                return this.IsRolledBack();
            }
            finally { EndOperation(); }
        }

        public override bool IsApplied()
        {
            // No length is passed to this check, unlike the checks in the patch-rename operation.
            // IsApplied and IsRolledBack make the identical check, because an unchanged file looks
            // the same before and after.
            return this.TryVerifyFile(this.m_filename, this.Hash, Resources.SR.OperationVerifyingFile(this.FilePath));
        }

        public override bool IsRolledBack()
        {
            return this.TryVerifyFile(this.m_filename, this.Hash, Resources.SR.OperationVerifyingFile(this.FilePath));
        }

        public override bool IsUndone()
        {
            // Undo operation is a no-op for unchanged file ops
            return true;
        }

        public override string GetPrecommitDescription()
        {
            return Resources.SR.PrecommitDescriptionUnchanged(this.FilePath);
        }

        public override string GetCommitDescription()
        {
            return Resources.SR.CommitDescriptionUnchanged(this.FilePath);
        }

        public override string GetRollbackDescription()
        {
            return Resources.SR.RollbackDescriptionUnchanged(this.FilePath);
        }
    }
}
