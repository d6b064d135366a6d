/*
 * Deletes one target file during a patch, keeping a backup so that the delete can be reversed.
 * PreCommit changes nothing on disk and only reports when the file is already gone. Commit first
 * hands the file to EnsureBackedUp, then deletes whatever is still in place, and records in
 * m_changedTargetFile whether the target was touched. Rollback restores the file from the backup
 * directory and checks its hash. Undo and IsUndone act only when Commit actually changed the
 * target.
 */
using System.IO;

using TALNOVIO.Utilities;

using TALNOVIO.Patcher.Resources;


namespace TALNOVIO.Patcher
{
  class FileOperationDelete : FileOperation
  {
    string m_filename;

    public FileOperationDelete(ZalteTix.FileDeleteType file_delete_node, bool shouldCreateBackup, FileGroupApplier parent, OperationStateChain stateChain) :
      base(file_delete_node.Path.ToString(), file_delete_node.Length.Value, file_delete_node.Hash.ToString(), shouldCreateBackup, parent, stateChain)
    {
      // The full target path is kept here, while the base FilePath stays relative so it can be
      // combined with the backup directory and used in messages.
      m_filename = Path.Combine(m_parent.TargetDirectory, FilePath.ToString());
    }

    public override void PreCommit()
    {
      BeginFileProcessOperation(GetPrecommitDescription(), FileOperationType.Delete, FileOperationStage.PreCommit, this.FilePath);
      try
      {
        // if we want to just silently delete already deleted files (that is "they're gone - we don't care if it is because we deleted them!"
        // as opposed to "whoa, these files were useful!"

        if (!File.Exists(m_filename))
        {
          OnMessage(Resources.SR.MessageDeletedFileAlreadyDeleted(FilePath));

        }
      }
      finally
      {
        EndOperation();
      }
    }

    public override bool Commit()
    {
      PatcherFileProcessOperationState operationState = BeginFileProcessOperation(GetCommitDescription(), FileOperationType.Delete, FileOperationStage.Commit, this.FilePath);
      try
      {
        if (File.Exists(m_filename))
        {
          // When backups are enabled and the file matches Hash, this moves the file into the
          // backup directory, so the target may no longer exist afterwards.
          EnsureBackedUp();

          // the backup may have moved the file away already
          if (!File.Exists(m_filename))
          {
            m_changedTargetFile = true;
          }

          // The file is still here when backups are disabled or the backup attempt returned false,
          // so it is deleted directly.
          if (File.Exists(m_filename))
          {
            DeleteFile(m_filename);

            m_changedTargetFile = true;
          }

          operationState.MapNextChildOperationProgress(0, 100);

          // The result comes from IsApplied, so a file that survives deletion gives false unless a
          // rename targets this path.
          return IsApplied();
        }
        else
        {
          OnMessage(Resources.SR.MessageDeletedFileAlreadyDeleted(FilePath));
          return true;
        }
      }
      finally
      {
        EndOperation();
      }
    }

    public override bool Rollback()
    {
      OperationState operationState = BeginOperation(GetRollbackDescription());
      try 
      {
        operationState.MapNextChildOperationProgress(0, 100);
        // This throws UserFriendlyException when the restored file fails its hash check, or when
        // no backup exists and the target does not verify. Reaching true therefore means the
        // target verified.
        EnsureRestoredFromBackup();
        operationState.StopMappingProgress();
        return true;
      }
      finally
      {
        EndOperation();
      }
    }

    public override bool Undo()
    {
      // If Commit never moved or deleted the file, for example because it was already absent,
      // there is nothing to restore.
      if (!m_changedTargetFile)
        return true;

      return Rollback();
    }

    public override bool IsApplied()
    {
      BeginOperation(Resources.SR.OperationVerifyingFileWasDeleted(FilePath));
      try
      {
        // if the file still exists, and the way we know that we are intentionally overwriting it is not on the deleted list, we must
        // be bad
        if (File.Exists(m_filename))
        {
          // A file still present counts as deleted when the parent reports that a rename moves
          // another file onto this path.
          if (m_parent.FileIsTargetOfRename(FilePath))
            return true;
          else
            return false;
        }
        else
        {
          return true;
        }
      }
      finally
      {
        EndOperation();
      }
    }

    public override bool IsRolledBack()
    {
      // Rolled back means the file is present with its original hash; a missing or different file
      // gives false.
      return TryVerifyFile(m_filename, this.Hash, Resources.SR.OperationRestoringDeletingFile(this.FilePath));
    }

    public override bool IsUndone()
    {
      if (!m_changedTargetFile)
        return true;

      return IsRolledBack();
    }

    public override string GetPrecommitDescription()
    {
      return Resources.SR.PrecommitDescriptionDeleteFile(this.FilePath);
    }

    public override string GetCommitDescription()
    {
      return Resources.SR.CommitDescriptionDeleteFile(this.FilePath);
    }

    public override string GetRollbackDescription()
    {
      return Resources.SR.RollbackDescriptionDeleteFile(this.FilePath);
    }
  }
}
