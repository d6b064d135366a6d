using System;
using System.CodeDom;
using System.IO;

using TALNOVIO.Logging;
using TALNOVIO.Utilities;

using TALNOVIO.Patcher.Resources;


namespace TALNOVIO.Patcher
{
  /// <summary>
  /// Represents an abstract file operation. A derived class might delete a file, add a file, or rename a file - but 
  /// to the generic 
  /// </summary>
  abstract class FileOperation : AsyncProgressUpdatingOperation
	{
    /// <summary>
    /// Path of the file relative to both TargetDirectory and BackupDirectory; every target and
    /// backup path is built by combining one of them with this value.
    /// </summary>
    protected string m_file_path;
    /// <summary>
    /// Expected length from the manifest; the base class never checks it, since TryVerifyFile
    /// without a length passes -1.
    /// </summary>
    protected long m_length;
    /// <summary>
    /// Expected hash. Backups, restores and IsApplied/IsRolledBack all verify against this one
    /// value, so the old and new versions of the file must share it.
    /// </summary>
    protected string m_hash;
    protected bool m_BypassVerify = false;

    /// <summary>
    /// Set only by EnsureBackedUp on success, or by a derived constructor when there is nothing to
    /// back up.
    /// </summary>
    protected bool m_successfullyBackedUp;
    /// <summary>
    /// Holds the reason the last backup attempt failed, because EnsureBackedUp reports failure by
    /// returning false rather than throwing.
    /// </summary>
    protected Exception m_backupAttemptException;

    protected FileGroupApplier m_parent;
    protected bool m_shouldCreateBackup;
    
    /// <summary>
    /// Whether or not we changed the target file.  False implies we can restore it with less worry about hash mismatches
    /// because we never touched it.
    /// </summary>
    protected bool m_changedTargetFile;

    /// <summary>
    /// Raised by OnWarning; with no subscriber the warning is dropped.
    /// </summary>
    public event WarningEventHandler Warning;
    public event MessageEventHandler Message;




    /// <summary>
    /// Do whatever possible *so that we can never be rolled back later on*, but
    /// also that we don't change any files on disk - just do preprocessing
    /// that is a prerequisite to doing this operation. This function is called
    /// as part of the verification that we can perform all our operations before
    /// we commit any of them. 
    /// </summary>
    /// <returns></returns>
    public abstract void PreCommit();

    /// <summary>
    /// Change the file on disk so that it becomes the version that we expect to have on the user's disk once we have completely
    /// applied the patch. 
    /// </summary>
    /// <returns></returns>
    public abstract bool Commit();

    /// <summary>
    /// Change the file back to what it was before we changed it (assumes this
    /// object changed it in the first place (eg. by calling Commit()
    /// </summary>
    /// <returns></returns>
    public abstract bool Rollback();

    /// <summary>
    /// Attempt to undo a Commit(), but do so in a way that may succeed even if
    /// we previously attempted to commit, but failed.
    /// </summary>
    /// <returns></returns>
    public abstract bool Undo();

    /// <summary>
    /// The three checks report state after Commit, Rollback and Undo; Undo-style checks may return
    /// true without looking at disk when nothing was changed.
    /// </summary>
    public abstract bool IsApplied();
    public abstract bool IsRolledBack();
    public abstract bool IsUndone();

    public abstract string GetPrecommitDescription();
    public abstract string GetCommitDescription();
    public abstract string GetRollbackDescription();
    

    #region Properties
    #region FilePath
    public string FilePath
    {
      get { return m_file_path; }
    }
    #endregion

    #region Length
    public long Length
    {
      get { return m_length; }
    }
    #endregion

    #region Hash
    public string Hash
    {
      get { return m_hash; }      
    }
    #endregion

    #region BypassVerify
    public bool BypassVerify
    {
      get { return m_BypassVerify; }
      set { m_BypassVerify = value; }
    }
    #endregion

    #region SuccessfullyBackedUp
    public bool SuccessfullyBackedUp
    {
      get{ return m_successfullyBackedUp; }
    }
    #endregion

    #region BackupAttemptException
    public Exception BackupAttemptException
    {
      get{ return m_backupAttemptException; }
    }
    #endregion
    #endregion

    /// <summary>
    /// Stores the arguments only; nothing touches the disk until PreCommit.
    /// </summary>
    public FileOperation(string file_path, long length, string file_hash, bool shouldCreateBackup, FileGroupApplier parent, OperationStateChain stateChain) : base(stateChain)
    {
      m_parent = parent;
      m_file_path = file_path;
      m_length = length;
      m_hash = file_hash;
      m_shouldCreateBackup = shouldCreateBackup;
    }

    
    #region Utility functions
    #region Wrappers for FileUtilities.ForceMove()
    /// <summary>
    /// Wrapper around FileUtilities.ForceMove() function for sake of insuring additional error checking (must be Launcher-specific)
    /// occurs. 
    /// </summary>
    /// <param name="sourceFile"></param>
    /// <param name="targetFile"></param>
    protected void MoveFile(FileInfo sourceFile, FileInfo targetFile)
    {
      try
      {
        // The hash cache is updated only after the move succeeds, so a failed move leaves cached
        // entries alone.
        FileUtilities.ForceMove(sourceFile, targetFile);

        MD5Calculator.UpdateCacheAfterCopyOrMove(sourceFile.FullName, targetFile.FullName);
      }
      catch (UnauthorizedAccessException)
      {
        // note: the CheckForFileLocked() function will actually throw in this case... But the warning compiler doesn't seem
        // to notice this... 
        m_parent.CheckForFileLocked(sourceFile.FullName);
        // Both ends are checked because the access error may come from either the source or the
        // target being locked. If neither is locked, the original exception is rethrown.
        m_parent.CheckForFileLocked(targetFile.FullName);

        throw;
      }
    }

    /// <summary>
    /// Wrapper around FileUtilities.ForceMove() function for sake of insuring additional error checking (must be Launcher-specific)
    /// occurs. 
    /// </summary>
    /// <param name="sourceFilename"></param>
    /// <param name="targetFilename"></param>
    protected void MoveFile(string sourceFilename, string targetFilename)
    {
      MoveFile(new FileInfo(sourceFilename), new FileInfo(targetFilename));
    }

    /// <summary>
    /// Wrapper around FileUtilities.ForceMove() function for sake of insuring additional error checking (must be Launcher-specific)
    /// occurs. 
    /// </summary>
    /// <param name="sourceFile"></param>
    /// <param name="targetFilename"></param>
    protected void MoveFile(FileInfo sourceFile, string targetFilename)
    {
      MoveFile(sourceFile, new FileInfo(targetFilename));
    }

    /// <summary>
    /// Wrapper around FileUtilities.ForceMove() function for sake of insuring additional error checking (must be Launcher-specific)
    /// occurs. 
    /// </summary>
    /// <param name="sourceFile"></param>
    /// <param name="targetFile"></param>
    protected void MoveFile(string sourceFile, FileInfo targetFile)
    {
      MoveFile(new FileInfo(sourceFile), targetFile);
    }
    #endregion

    #region Wrappers for FileUtilities.ForceDelete()
    /// <summary>
    /// Wrapper around FileUtilities.ForceDelete() function for sake of insuring additional error checking (must be Launcher-specific)
    /// occurs. 
    /// </summary>
    /// <param name="file"></param>
    protected void DeleteFile(FileInfo file)
    {
      try
      {
        // On UnauthorizedAccessException the parent gets a chance to report a locked file before
        // the original exception is rethrown.
        FileUtilities.ForceDelete(file);
      }
      catch (UnauthorizedAccessException)
      {
        // note: the CheckForFileLocked() function will actually throw in this case... But the warning compiler doesn't seem
        // to notice this... 
        m_parent.CheckForFileLocked(file.FullName);

        throw;
      }
    }

    /// <summary>
    /// Wrapper around FileUtilities.ForceDelete() function for sake of insuring additional error checking (must be Launcher-specific)
    /// occurs. 
    /// </summary>
    /// <param name="filename"></param>
    protected void DeleteFile(string filename)
    {
      DeleteFile(new FileInfo(filename));
    }
    #endregion
    #endregion


    #region Helper Functions
    /// <summary>
    /// Utility function -- if this file needs to be backed up, ensure that this file is backed up, and  that it is
    /// valid - return true upon success
    /// </summary>
    /// <returns></returns>
    protected bool EnsureBackedUp()
    {
      return EnsureBackedUp(this.FilePath);
    }

    /// <summary>
    /// Utility function -- if this file needs to be backed up, ensure that this file is backed up, and  that it is
    /// valid - return true upon success
    /// </summary>
    /// <returns></returns>
    protected bool EnsureBackedUp(string relativePath)
    {
      // Returns false, not true, when no backup is wanted, so callers cannot tell "not needed"
      // from "failed" by the result alone; BackupAttemptException stays null in the first case.
      if (!m_shouldCreateBackup)
        return false;

      BeginOperation(Resources.SR.OperationEnsuringFileIsBackedUp(relativePath));

      try
      {
        string source_filename = Path.Combine(m_parent.TargetDirectory, relativePath);
        // The backup keeps the same relative layout as the target, e.g. "data/a.pak" goes to
        // BackupDirectory/data/a.pak.
        string dest_filename = Path.Combine(m_parent.BackupDirectory, relativePath);

        string directory_name = Path.GetDirectoryName(dest_filename);
        try
        {
          DirectoryUtilities.GuaranteeDirectoryExists(directory_name);
        }
        catch (Exception e)
        {
          m_backupAttemptException = new UserFriendlyException(ErrorTypeId.CannotCreateBackupDirectory, Resources.SR.UFExceptionCannotCreateBackupDirectory(directory_name),
            new InvalidOperationException(Resources.SR.ExceptionCannotCreateBackupDirectory(directory_name), e));

          return false;
        }


        FileInfo source = new FileInfo(source_filename);
        FileInfo dest = new FileInfo(dest_filename);

        // IF we have a file in the backup directory already
        if (dest.Exists)
        {
          // and it verifies properly
          if (TryVerifyFile(dest.FullName, this.Hash))
          {
            // then we have already backed up, so mark operation as done
            m_successfullyBackedUp = true;
            return m_successfullyBackedUp;
          }
          else
          {
            // ELSE the existing backup file fails to verify; so, remove it so that we can (attempt to) move the version in the target directory
            // (by falling through this if) into the backup directory.
            DeleteFile(dest);

            // then make sure our FileInfo object doesn't think the file still exists
            dest.Refresh();
          }
        }

        // ELSE (whether backup needed is whether file is missing or bad), move into the backup directory after verifying
        // the file we're moving is good
        if (TryVerifyFile(source.FullName, this.Hash))
        {
          // This is a move, not a copy: after success the target file is gone from
          // TargetDirectory.
          MoveFile(source, dest);
        }
        else
        {
          m_backupAttemptException = new UserFriendlyException(ErrorTypeId.FileNotFoundForBackup, Resources.SR.UFExceptionFileNotFoundForBackup(relativePath),
            new InvalidOperationException(Resources.SR.ExceptionFileNotFoundForBackup(relativePath)));

          return false;
        }
      }
      catch (OperationCanceledException)
      {
        // Cancellation is rethrown so it is never recorded as a backup failure.
        throw;
      }
      catch (UserFriendlyException e)
      {
        m_backupAttemptException = e;
        return false;
      }
      catch (Exception e)
      {
        m_backupAttemptException = new UserFriendlyException(ErrorTypeId.UnknownErrorBackingUpFile, Resources.SR.UFExceptionUnknownErrorBackingUpFile(relativePath),
          new InvalidOperationException(Resources.SR.ExceptionUnknownErrorBackingUpFile(relativePath), e));

        return false;
      }
      finally
      {
        EndOperation();
      }

      // Reached only after a successful move; every failure path returns false earlier.
      m_successfullyBackedUp = true;
      return m_successfullyBackedUp;
    }

    /// <summary>
    /// This function unconditionally replaces the target file with the backup version
    /// DO NOT CALL IT WITHOUT FIRST ENSURING THAT THE BACKUP FILE IS GOOD!
    /// </summary>
    protected void EnsureRestoredFromBackup()
    {
      // Failures are thrown here, unlike EnsureBackedUp which returns false; every non-cancel
      // error leaves as a UserFriendlyException.
      try
      {
        // now we should already have the file backed up by the function above; so all we have left to do is to move it back

        string source_filename = System.IO.Path.Combine(this.m_parent.TargetDirectory, FilePath);
        string dest_filename = System.IO.Path.Combine(this.m_parent.BackupDirectory, FilePath);

        string directory_name = System.IO.Path.GetDirectoryName(dest_filename);

        FileInfo source = new FileInfo(source_filename);
        FileInfo dest = new FileInfo(dest_filename);

        // "if we don't have a backup of the file, but instead the target file is already good..." [door slam]
        if (dest.Exists)
        {
          // The backup overwrites whatever is now in the target, which is why the backup must be
          // verified before this call.
          MoveFile(dest, source);

          // make sure it verifies
          if (!TryVerifyFile(source.FullName, Hash))
          {
            throw new UserFriendlyException(ErrorTypeId.RestoredFileValidationFailure, Resources.SR.UFExceptionRestoredFileValidationFailure(FilePath),
              new InvalidOperationException(Resources.SR.ExceptionRestoredFileValidationFailure(FilePath)));
          }
        }
        else if (!TryVerifyFile(source.FullName, Hash))
        {
          throw new UserFriendlyException(ErrorTypeId.BackupFileNotFoundForRollback, Resources.SR.UFExceptionBackupFileNotFoundForRollback(FilePath),
            new InvalidOperationException(Resources.SR.ExceptionBackupFileNotFoundForRollback(FilePath)));
        }
      }
      catch (OperationCanceledException)
      {
        throw;
      }
      catch (UserFriendlyException)
      {
        throw;
      }
      catch (Exception e)
      {

        throw new UserFriendlyException(ErrorTypeId.UnknownErrorRestoringFile, Resources.SR.UFExceptionUnknownErrorRestoringFile(FilePath),
          new InvalidOperationException(Resources.SR.ExceptionUnknownErrorRestoringFile(FilePath), e));
      }
    }

    /// <summary>
    /// Helper method for creating nested OperationState objects for our child class implementations of FileOperationApply() and FileOperationRollback(). The moniker is in that the fact that this is a FileProcess operation type is only an implementation
    /// detail - the validity of the call to FileOperationApply and FileOperationRollback is not that we're making some assumption,
    /// but rather that the operation should never be anything other than a FileProcess type wrapper operation. 
    /// </summary>
    /// <param name="operationName"></param>
    /// <param name="filename"></param>
    /// <returns></returns>
    protected PatcherFileProcessOperationState BeginFileProcessOperation(string operationName, FileOperationType fileOperationType, FileOperationStage fileOperationStage, string filename)
    {
      // The state is created with the current tail progress of the chain so nested progress maps
      // into the parent's range.
      return (PatcherFileProcessOperationState) BeginOperation((OperationState)
        new PatcherFileProcessOperationState(OperationType.FileProcess, operationName, this, base.TailOperationProgress, null, fileOperationType, fileOperationStage, filename));
    }

    protected void OnWarning(WarningTypeId warningId, string text)
    {
      if (Warning == null)
        return; // ok to just swallow if no one is listening?

      PatcherWarningEventArgs e = new PatcherWarningEventArgs(warningId, text);
      Warning(this, e);
    }

    protected void OnMessage(string text)
    {
      if (Message != null)
      {
        PatcherMessageEventArgs e = new PatcherMessageEventArgs(text);
        Message(this, e);
      }
    }

    protected bool TryVerifyFile(string filename, string expectedHash)
    {
      return TryVerifyFile(filename, expectedHash, null);
    }

    protected bool TryVerifyFile(string filename, string expectedHash, string operationName)
    {
      return TryVerifyFile(filename, expectedHash, operationName, -1);
    }

    protected bool TryVerifyFile(string filename, string expectedHash, string operationName, long expectedLength)
    {
      try
      {
        // Passing -1 as the length means the length is not checked.
        return FileVerifier.StaticVerifyFile(OperationStateChain, filename, expectedHash, operationName, expectedLength);
      }
      catch (IOException e)
      {
        // assume caused by file being corrupted, so return false
        Logger.LogAndSwallowException("TryVerifyFile: Could not verify file contents, so assuming file is corrupted: " + filename, e);
        return false;
      }
      catch (UnauthorizedAccessException e)
      {
        // CheckForFileLocked may throw for a locked file; otherwise access denial is treated like
        // corruption and reported as false.
        m_parent.CheckForFileLocked(filename);
                                                             
        // assume file is bad - but should've checked lock before now!
        Logger.LogAndSwallowException("TryVerifyFile: Could not verify file contents, so assuming file is corrupted: " + filename, e);
        return false;
      }
    }
    #endregion
  }
}
