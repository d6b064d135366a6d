using System;
using System.IO;
using System.Security.Policy;

using TALNOVIO.Logging;
using TALNOVIO.Utilities;


using TALNOVIO.Patcher.Resources;


namespace TALNOVIO.Patcher
{
  class FileOperationAdd : FileOperation
  {
    string m_source_filename;
    string m_intermediate_filename;
    string m_target_filename;
    
    /// <summary>
    /// Path, Length and Hash are read with ToString/.Value, so a manifest node missing any of them
    /// throws here.
    /// </summary>
    public FileOperationAdd(ZalteTix.FileAddType file_add_node, bool shouldCreateBackup, FileGroupApplier parent, OperationStateChain stateChain) : 
      base(file_add_node.Path.ToString(), file_add_node.Length.Value, file_add_node.Hash.ToString(), shouldCreateBackup, parent, stateChain)
    {
      m_source_filename = Path.Combine(m_parent.FileGroupDirectory, FilePath);

      m_target_filename = Path.Combine(m_parent.TargetDirectory, FilePath);
      // Staging happens next to the target, so the Commit move stays within the target directory.
      m_intermediate_filename = m_target_filename + ".A-D-D-E-D";


      // don't have files that didn't exist to backup
      m_successfullyBackedUp = true;
    }

    public override void PreCommit()
    {
      PatcherFileProcessOperationState operationState = BeginFileProcessOperation(GetPrecommitDescription(), FileOperationType.Add, FileOperationStage.PreCommit, this.FilePath);
      try
      {
        // first and foremost have to guarantee the target parent directories exist so that:
        // a) we can move into this directory
        // b) it allows us to 'set direction' as to in which direction the patch is going - you actually cannot go from the first
        //    stage of the forward patch to the first stage of the backward patch, and skipping directory creation enforces the order
        DirectoryUtilities.GuaranteeDirectoryExists(Path.GetDirectoryName(m_target_filename));
        
        // at this point there is no state a) somebody else is writing to an approriateness intermediate state and b) we haven't
        // touched the actual file in the target directory - so this is our only opportunity to check (safely ANYTHING) - 
        // in particular we need to see whether or not we will be able to recover everything if we can't move the files.

        // We'll assume (until proven otherwise) that we can actually move all the files so I've put the overly common states
        // up front, where all the (un)common alternatives require more thorough analysis of existing (potentially partially
        // patched) states
        

        operationState.ProgressPercent = 5;
        
        // check more complicated states in turn here
        if (File.Exists(m_target_filename))
        {
          // if its right (can rollback in ANY case - this alone is guaranteed) then we're OK provided we can back it up later.
          // EnsureRestoredFromBackup() will handle this case, so we're OK
          operationState.MapNextChildOperationProgress(50, 75);
          // A target that already matches the hash needs no staging; Commit will see it as
          // ExpectedPostPatch and only clean up.
          if (TryVerifyFile(m_target_filename, this.Hash, Resources.SR.OperationExaminingFile(this.FilePath)))
          {
            OnMessage(Resources.SR.MessageAddedFileAlreadyExists(FilePath));
            return;
          }

          // if its wrong, we could move the file around, but we don't want to - we (probably) don't have access to fix it,
          // so let's just warn with the possibility for repair
          OnWarning(WarningTypeId.AddedFileAlreadyExistsAndIsCorrupted, 
            Resources.SR.WarningAddedFileAlreadyExistsAndIsCorrupted(FilePath));

          // Whether or not we think there's a file to move around, we better delete the corrupted file so
          // that when we move our file into place (either the original in the patch directory or the intermediate) [need
          // to move from intermediate here if FileAdd patch went awry]
          operationState.MapNextChildOperationProgress(75, 100);
          // A corrupted target is removed now so Commit can move the intermediate file into place.
          DeleteFile(m_target_filename);
        }

        // an intermediate file may be left over from an earlier attempt - if it verifies, it is ready to be moved into place
        if (File.Exists(m_intermediate_filename))
        {
          operationState.MapNextChildOperationProgress(5, 50);
          // A valid intermediate file left from an earlier run is reused; an invalid one is
          // overwritten by the move or repair below.
          if (TryVerifyFile(m_intermediate_filename, this.Hash))
          {
            return;  // good to go
          }
        }

        // assume we're need to move file into place (either the intermediate or from the original source)
        operationState.ProgressPercent = 50;
        
        // if the source file is not in place 
        if (!File.Exists(m_source_filename))
        {
          operationState.MapNextChildOperationProgress(50, 100);
          // When the patch source is missing, the parent is asked to produce the intermediate file
          // through repair, using the expected hash and length.
          m_parent.QueueTargetFileForRepair(this.FilePath, m_intermediate_filename, this.Hash, this.Length);
        }
        else
        {
          // this will effectively throw if there are problem with the permissions for this location
          MoveFile(m_source_filename, m_intermediate_filename);
        }
      }
      finally
      {
        EndOperation();
      }
    

    }

    public override bool Commit()
    {
      PatcherFileProcessOperationState operationState = BeginFileProcessOperation(GetCommitDescription(), FileOperationType.Add, FileOperationStage.Commit, this.FilePath);
      try
      {
        // The status is read again because the disk may have changed since PreCommit.
        FileStatus fileStatus = this.GetTargetFileStatus();

        switch (fileStatus)
        {
        // newly added file doesn't exist yet, so just assume we expected this and move ahead
        case FileStatus.ExpectedPrePatch:

          // just move into place
          MoveFile(m_intermediate_filename, m_target_filename);
          // Marks the target as changed so Undo and IsUndone know there is something to remove.
          this.m_changedTargetFile = true;

          break;

          // already exists - perhaps this patch has already been added?
        case FileStatus.ExpectedPostPatch:
          OnMessage(Resources.SR.MessageAddedFileAlreadyExists(this.FilePath));

          // still have an intermediate file to clean up in this case, so go ahead and delete
          if (File.Exists(this.m_intermediate_filename))
            DeleteFile(m_intermediate_filename);

          break;

          // its already there, but its corrupted - hopefully we can just move on
        case FileStatus.ExistsAndCorrupted:

          // we're fine to just delete this file in this case;

          // just move the new file into place
          MoveFile(m_intermediate_filename, m_target_filename);
          this.m_changedTargetFile = true;

          break;
        }

        // Always reports success; a failed move throws instead of returning false.
        return true;
      }
      finally
      {
        EndOperation();
      }
    }

    private FileStatus GetTargetFileStatus()
    {
      if (!File.Exists(this.m_target_filename))
        return FileStatus.ExpectedPrePatch;      
      else if(this.TryVerifyFile(this.m_target_filename, this.Hash, Resources.SR.OperationExaminingFile(this.FilePath)))
        return FileStatus.ExpectedPostPatch;
      else
      {
        // better be quiet about file not being there
        m_parent.CheckForFileLocked(m_target_filename);

        return FileStatus.ExistsAndCorrupted;
      }
    }

    enum FileStatus
    {
      ExpectedPrePatch,
      ExpectedPostPatch,
      ExistsAndCorrupted
    }

    public override bool Rollback()
    {
      OperationState operationState = BeginOperation(GetRollbackDescription());

      try
      {
        operationState.ProgressPercent = 50;

        // intermediary not guaranteed to be there, but just finish cleaning up after it just to be safe
        bool success = EnsureDeleted();

        return success;
      }
      finally
      {
        EndOperation();
      }
    }

    public override bool Undo()
    {
      // Nothing was moved into place, so a target that existed beforehand is left untouched.
      if (!m_changedTargetFile)
        return true;

      OperationState operationState = BeginOperation(GetRollbackDescription());

      try
      {
        operationState.ProgressPercent = 50;

        // this is our strongest action given that m_changedTargetFile == true
        bool success = EnsureDeleted();

        return success;
      }
      finally
      {
        EndOperation();
      }
    }

    public override bool IsApplied()
    {
      return TryVerifyFile(m_target_filename, this.Hash, Resources.SR.OperationVerifyingFileWasAdded(this.FilePath));
    }

    public override bool IsRolledBack()
    {
      BeginOperation(Resources.SR.OperationVerifyFileAddRolledBack(this.FilePath));
      try
      {
        return !File.Exists(m_target_filename);
      }
      finally
      {
        EndOperation();
      }
    }

    public override bool IsUndone()
    {
      if (!m_changedTargetFile)
        return true;

      BeginOperation(Resources.SR.OperationVerifyFileAddRolledBack(this.FilePath));
      try
      {
        return !File.Exists(m_target_filename);
      }
      finally
      {
        EndOperation();
      }
    }

    /// <summary>
    /// Try to get the file we added off the disk. Return true if success, false if something unspeakable happened. 
    /// </summary>
    /// <returns></returns>
    protected bool EnsureDeleted()
    {
      FileInfo file_info = new FileInfo(m_target_filename);

      // file can't not exist pretty easily, so verify that it existed - if it didn't, well everything's fine, so just return true...
      
      if (file_info.Exists == true)
      {
        try
        {
          // Delete errors are logged and swallowed; the result comes from the Exists check below.
          FileUtilities.ForceDelete(file_info);
        }
        catch (Exception e)
        {
          Logger.LogAndSwallowException(e);
        }
      }
      
      // so I guess the definition of not being able to rollback is when we couldn't get the file off the disk...
      // could be more strict and say no rollback if for some reason our initial destructor call used in this function threw, but not
      // sure how useful that really is...
      return !file_info.Exists;
    }

    public override string GetPrecommitDescription()
    {
      return Resources.SR.PrecommitDescriptionAddFile(this.FilePath);
    }

    public override string GetCommitDescription()
    {
      return Resources.SR.CommitDescriptionAddFile(this.FilePath);
    }

    public override string GetRollbackDescription()
    {
      return Resources.SR.RollbackDescriptionAddFile(this.FilePath);
    }
  }
}
