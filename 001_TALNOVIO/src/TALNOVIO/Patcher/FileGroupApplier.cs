/*
 * Turns one patch file group's XML instructions into one file operation per relative path, then
 * applies them in phases: precommit every operation, hand queued target files to the repairer, and
 * commit every operation with any version.ini operation last. FilePatch and FileRename elements
 * for the same path are merged into a single patch-rename operation, and rename destinations are
 * recorded so callers can ask whether a path is the target of a rename. File operations get this
 * applier and can call back into it to check locks, queue repairs and report corrupt patch files;
 * their warnings and messages are re-raised with the applier as sender. When application is
 * atomic, a failure or cancellation undoes each operation, deletes intermediate files in the
 * target directory and then verifies the undo per operation before an error is thrown.
 */
using System;
using System.Xml;
using TALNOVIO.Utilities;
using TALNOVIO.Logging;
using System.Collections;
using System.IO;

namespace TALNOVIO.Patcher {
  
  // a file group applier will apply the patch to one target file group.
  // Really it just does things in terms of patches for the different files in the file group.
  // it only cares about adding removing and updating existing files
  // it doesn't care about renaming the target files, that is dealt with at the product patch level.
  internal class FileGroupApplier : AsyncProgressUpdatingOperation {

    /// <summary>
    /// Backing delegate for FileLocked; OnFileLocked raises it with the applier as sender.
    /// </summary>
    event FileLockedEventHandler m_fileLocked;
    public event FileLockedEventHandler FileLocked {
      add {
        m_fileLocked += value;
      }
      remove {
        m_fileLocked -= value;
      }
    }

    /// <summary>
    /// Backing delegate for Warning; it is raised by this applier's own precommit warnings and by
    /// warnings forwarded from every file operation subscribed in the constructor.
    /// </summary>
    event WarningEventHandler m_warning;
    public event WarningEventHandler Warning {
      add {
        m_warning += value;
      }
      remove {
        m_warning -= value;
      }
    }

    /// <summary>
    /// Backing delegate for Message; it is filled by messages forwarded from the file operations or
    /// raised through OnMessage(text).
    /// </summary>
    event MessageEventHandler m_message;
    public event MessageEventHandler Message {
      add {
        m_message += value;
      }
      remove {
        m_message -= value;
      }
    }


    /// <summary>
    /// Taken from the Name of the patch file group, and used in progress text and when handing
    /// files to the repairer.
    /// </summary>
    string m_fileGroupName;
    public string FileGroupName {
      get {
        return m_fileGroupName;
      }
    }

    /// <summary>
    /// Directory holding this group's patch files; HandleCorruptedPatchFile resolves relative paths
    /// against it, not against the target directory.
    /// </summary>
    string m_fileGroupDirectory;
    public string FileGroupDirectory {
      get {
        return m_fileGroupDirectory;
      }
    }

    /// <summary>
    /// Root of the files being patched; target repair paths and the intermediate-file cleanup are
    /// both rooted here.
    /// </summary>
    string m_targetDirectory;
    public string TargetDirectory {
      get {
        return m_targetDirectory;
      }
    }

    /// <summary>
    /// Holds the rootBackupDirectory argument exactly as given, with no group-specific subfolder
    /// added here.
    /// </summary>
    string m_backupDirectory;
    public string BackupDirectory {
      get {
        return m_backupDirectory;
      }
    }

    /// <summary>
    /// FailFileOperation makes the corruption handlers throw, AttemptRepair routes the file to
    /// m_repairer, and any other value falls through so the handler returns false.
    /// </summary>
    CorruptionHandling m_targetCorruptionHandling;
    CorruptionHandling m_patchCorruptionHandling;
    /// <summary>
    /// Must be non-null whenever either corruption handling is AttemptRepair, which the constructor
    /// enforces; Apply also uses its presence to split progress into thirds instead of halves.
    /// </summary>
    protected FileRepairer m_repairer;

    // Used for reporting the user all the bad target file that weren't repaired, because repair failed or because
    // target repair was disabled
    ArrayList m_corruptedTargetFiles = new ArrayList();

    // Used for reporting the user all the corrupt patch files that weren't repaired, because repair failed or because
    // patch file repair was disabled.
    ArrayList m_corruptedPatchFiles = new ArrayList();

    /// <summary>
    /// One operation per path, compared case-insensitively; Rollback, IsRolledBack, PreCommit and
    /// Commit all walk its values in the table's own order.
    /// </summary>
    protected Hashtable m_fileOperations; // maps filenames to fileOperations
    /// <summary>
    /// Rename destination to source path, compared case-insensitively; FileIsTargetOfRename looks
    /// paths up here.
    /// </summary>
    protected Hashtable m_targetsOfRenames; // maps new names to old names
    /// <summary>
    /// Any value other than NoBackups makes every operation be built with requires_backup set.
    /// </summary>
    protected BackupCreationType m_backupCreationType;
    /// <summary>
    /// When true, the first per-operation error is rethrown at once and Apply rolls back; when
    /// false, errors are collected and no rollback is attempted.
    /// </summary>
    protected bool m_applyAtomically;

    /// <summary>
    /// Parses every child element of the group node, so an unknown element, a duplicate path or a
    /// cancellation aborts construction before any file is touched.
    /// </summary>
    public FileGroupApplier(
      ZalteTix.PatchFileGroupType patchFileGroup,
      string fileGroupDirectory, 
      string targetDirectory,
      string rootBackupDirectory,
      FileRepairer repairer, 
      CorruptionHandling targetCorruptionHandling,
      CorruptionHandling patchCorruptionHandling,
      BackupCreationType backupCreationType,
      bool applyAtomically,
      OperationStateChain operationStateChain
    )
      : base(operationStateChain) {
      m_fileGroupName = patchFileGroup.Name.ToString();
      m_fileGroupDirectory = fileGroupDirectory;
      m_targetDirectory = targetDirectory;
      m_backupDirectory = rootBackupDirectory;
      m_repairer = repairer;
      m_targetCorruptionHandling = targetCorruptionHandling;
      m_patchCorruptionHandling = patchCorruptionHandling;
      m_applyAtomically = applyAtomically;

      // verify we were given a repairer if we are supposed to repair corrupted downloaded
      // patch files.
      if (m_targetCorruptionHandling == CorruptionHandling.AttemptRepair ||
        m_patchCorruptionHandling == CorruptionHandling.AttemptRepair) {
        // Fails fast here rather than later, when a corrupt file would first call into a null
        // repairer.
        if (m_repairer == null) {
          throw new ArgumentException("repairer cannot be null if the FileGroupApplier is being instructed to repair corrupted files.");
        }
      }

      // Case-insensitive comparers make "Foo.dll" and "foo.DLL" the same key, so they cannot get
      // two operations.
      m_fileOperations = new Hashtable(0, System.StringComparer.OrdinalIgnoreCase);
      m_targetsOfRenames = new Hashtable(0, System.StringComparer.OrdinalIgnoreCase);
      m_backupCreationType = backupCreationType;

      bool requires_backup = (m_backupCreationType != BackupCreationType.NoBackups);

      // FilePatch and FileRename elements are held aside until all nodes are read, because a patch
      // and a rename for the same path must be paired into one operation.
      Hashtable renameInstructions = new Hashtable(0, System.StringComparer.OrdinalIgnoreCase);
      Hashtable patchInstructions = new Hashtable(0, System.StringComparer.OrdinalIgnoreCase);

      OperationState overallState = BeginOperation(Resources.SR.OperationExaminingPatch);
      try {
        // Parse out all the different operations
        int ii = 0;
        // The count includes non-element nodes such as whitespace or comments, so they also
        // advance progress; for example, node 3 of 12 gives 25 percent.
        int total_instructions = patchFileGroup.getDOMNode().ChildNodes.Count;
        foreach (XmlNode instruction in patchFileGroup.getDOMNode().ChildNodes) {
          // Cancellation is checked once per node and throws out of the constructor, with
          // EndOperation still run by the finally.
          CheckForCancel();
          int new_percent = (int)(((float)ii / (float)total_instructions) * 100.0f);
          overallState.ProgressPercent = new_percent;
          ii++;

          // Non-element nodes are counted for progress but otherwise ignored.
          if (instruction.NodeType == XmlNodeType.Element) {
            if (instruction.LocalName == "FilePatch") {
              ZalteTix.FilePatchType patchType = new ZalteTix.FilePatchType(instruction);
              // A second FilePatch for the same path makes Add throw an ArgumentException.
              patchInstructions.Add(patchType.Path.ToString(), patchType);
            } else if (instruction.LocalName == "FileRename") {
              ZalteTix.FileRenameType renameType = new ZalteTix.FileRenameType(instruction);
              renameInstructions.Add(renameType.Path.ToString(), renameType);
            } else {
              // Only FileUnchanged, FileAdd and FileDelete get an operation right away; any other
              // element name aborts the whole parse.
              FileOperation op = null;
              if (instruction.LocalName == "FileUnchanged") {
                ZalteTix.FileUnchangedType unchangedType = new ZalteTix.FileUnchangedType(instruction);
                op = new FileOperationUnchanged(unchangedType, requires_backup, this, OperationStateChain);
              } else if (instruction.LocalName == "FileAdd") {
                ZalteTix.FileAddType addType = new ZalteTix.FileAddType(instruction);
                op = new FileOperationAdd(addType, requires_backup, this, OperationStateChain);
              } else if (instruction.LocalName == "FileDelete") {
                ZalteTix.FileDeleteType deleteType = new ZalteTix.FileDeleteType(instruction);
                op = new FileOperationDelete(deleteType, requires_backup, this, OperationStateChain);
              } else {
                throw new UserFriendlyException(
                  ErrorTypeId.InvalidFileGroupInstruction,
                  Resources.SR.UFExceptionInvalidFileGroupInstruction(instruction.LocalName),
                  new PatchApplicationException(
                    Resources.SR.ExceptionInvalidFileGroupInstruction(instruction.LocalName)
                  )
                );
              }

              // A path already used by an earlier unchanged, add or delete instruction is reported
              // as a user-facing duplicate-instruction error.
              try {
                m_fileOperations.Add(op.FilePath, op);
              } catch (ArgumentException ae) {
                throw new UserFriendlyException(
                  ErrorTypeId.MultipleFileGroupInstructionsForSameFile,
                  Resources.SR.UFExceptionMultipleFileGroupInstructionsForSameFile(op.FilePath),
                  new PatchApplicationException(
                    Resources.SR.ExceptionMultipleFileGroupInstructionsForSameFile(op.FilePath),
                    ae
                  )
                );
              }

            }
          }
        }

      } finally {
        EndOperation();
      }

      // Each rename becomes a patch-rename operation; patchType is null when the path has a rename
      // but no patch.
      foreach (DictionaryEntry de in renameInstructions) {
        ZalteTix.FileRenameType renameType = (ZalteTix.FileRenameType)de.Value;
        ZalteTix.FilePatchType patchType = patchInstructions[de.Key] as ZalteTix.FilePatchType;

        // register the target of the rename with all other file operations, as a just in case.
        m_targetsOfRenames.Add(renameType.NewPath.ToString(), renameType.Path.ToString());

        // This Add throws if an unchanged, add or delete instruction already claimed the same
        // path.
        m_fileOperations.Add(renameType.Path.ToString(), new FileOperationPatchRename(patchType, renameType, requires_backup, this, OperationStateChain));

        // make sure we don't now also add this same file to the patch file sets
        if (patchType != null) {
          // Removing the paired patch stops the next loop from creating a second operation for the
          // same path.
          patchInstructions.Remove(de.Key);
        }
      }

      // Patches left over have no rename and become patch-only operations with a null rename.
      foreach (ZalteTix.FilePatchType patchType in patchInstructions.Values) {
        m_fileOperations.Add(patchType.Path.ToString(), new FileOperationPatchRename(patchType, null, requires_backup, this, OperationStateChain));
      }

      // Subscribes only after every operation exists, so each one's warnings and messages are
      // forwarded.
      StartListeningToFileOperations(m_fileOperations.Values);
      CheckForCancel();
    }

    /// <summary>
    /// Subscribes the forwarding handlers on each operation in the collection.
    /// </summary>
    protected void StartListeningToFileOperations(ICollection fileOperations) {
      foreach (FileOperation bfa in fileOperations) {
        StartListeningToFileOperation(bfa);
      }
    }

    /// <summary>
    /// Counterpart of StartListeningToFileOperations, removing the same handlers from each
    /// operation.
    /// </summary>
    protected void StopListeningToFileOperation(ICollection fileOperations) {
      foreach (FileOperation bfa in fileOperations) {
        StopListeningToFileOperation(bfa);
      }
    }

    /// <summary>
    /// Returns true only when every phase succeeds; every failure leaves by an exception, after a
    /// rollback when application is atomic.
    /// </summary>
    public bool Apply() {
      OperationState bfa = BeginOperation(Resources.SR.OperationApplyingFileGroup(FileGroupName));
      try {
        // NOTICE that if refactoring, this section needs to be called inside BeginOperation/EndOperation
        // to show progress in the UI

        OperationState firstOverallState = bfa;

        // precommit everything we can, and gather all the warnings for the user
        FileOperationException[] precommitExceptions = null;
        // With a repairer the phases map to 0–33, 33–66 and 66–100 percent; without one, precommit
        // gets 0–50 and commit 50–100.
        if (m_repairer != null) {
          firstOverallState.MapNextChildOperationProgress(0, 33);
        } else {
          firstOverallState.MapNextChildOperationProgress(0, 50);
        }
        // In non-atomic mode, precommit failures are collected and each is also raised as a
        // Warning event inside PreCommit.
        PreCommit(out precommitExceptions);

        // download the repaired files
        try {
          // Runs after every operation has been precommitted, so target files queued for repair up
          // to this point are handled before Commit.
          if (m_repairer != null) {
            firstOverallState.MapNextChildOperationProgress(33,66);
            this.DownloadRepairFiles();
            firstOverallState.MapNextChildOperationProgress(66,100);
          } else {
            firstOverallState.MapNextChildOperationProgress(50, 100);
          }
        } catch (Exception e) {
          // The wrapped error still reaches the outer catch, so an atomic apply rolls back even
          // though the error type says no rollback was attempted.
          throw new UserFriendlyException(
            ErrorTypeId.FileGroupApplicationErrorRollbackNotAttempted,
            Resources.SR.UFExceptionFileGroupApplicationError(e.Message),
            e
          );
        }

        // commit everything
        FileOperationException[] postcommitExceptions = null;
        // Only non-atomic commit failures come back in postcommitExceptions; atomic ones throw
        // straight to the catch below.
        Commit(out postcommitExceptions);

        // Builds one report text from the commit errors and the corrupt-file lists; any non-empty
        // text becomes an exception.
        string exception_string = "";
        if (postcommitExceptions.Length > 0) {
          foreach (FileOperationException foe in postcommitExceptions) {
            exception_string += foe.Message + "\n";
          }
        }

        // Each corrupt patch file is listed on its own tab-indented line under a heading line.
        if (m_corruptedPatchFiles.Count > 0) {
          exception_string += "\n" + Resources.SR.WarningCorruptedPatchFilesDetected + "\n";
          foreach (string s in m_corruptedPatchFiles) {
            exception_string += "\t" + s + "\n";
          }
        }

        if (m_corruptedTargetFiles.Count > 0) {
          exception_string += "\n" + Resources.SR.WarningCorruptedPatchFilesDetected + "\n";
          foreach (string s in m_corruptedTargetFiles) {
            exception_string += "\t" + s + "\n";
          }
        }

        // For example, two failed commits in non-atomic mode produce two message lines, and the
        // exception is rethrown unchanged below; in atomic mode it triggers a rollback and takes
        // the FileGroupApplicationException branch.
        if (exception_string != "") {
          throw new UserFriendlyException(ErrorTypeId.FileGroupApplicationErrorRollbackNotAttempted, Resources.SR.UFExceptionFileGroupApplicationError(exception_string),
            new FileGroupApplicationException(Resources.SR.ExceptionFileGroupApplicationError(this.FileGroupName, exception_string), postcommitExceptions));
        }

      } catch (OperationCanceledException oce) {
        // Atomic cancellation undoes the changes, and if Rollback itself throws, that exception
        // replaces the cancellation.
        if(m_applyAtomically) {
          Logger.LogAndSwallowException("Filegroup application was cancelled. Initiating a rollback and rethrowing later, but\nin case something goes wrong, we are reporting this exception now.", oce);
          this.Rollback(true);
        }
        else {
          Logger.LogAndSwallowException("Filegroup application was cancelled. This patch is not atomic, so an undo is not being initiated\n", oce);
        }
        // Rethrows the original cancellation so callers still see it as a cancel.
        throw;

      } catch (Exception rootException) {
        // The original exception is rethrown as is, leaving any committed files in place.
        if (!m_applyAtomically) {
          // if patch isn't atomic, don't rollback, just let the exception continue
          // to be bubbled up
          throw;
        }

        // Logged now because a failing rollback would otherwise replace this root cause.
        Logger.LogAndSwallowException("There was an exception while applying this filegroup. Initiating a undo and rethrowing later, but\nin case something goes wrong, we are reporting this exception now.", rootException);

        // try to roll back the changes, which is going to roll back changes for all filegroups
        RollbackResult result = RollbackResult.AttemptedAndFailed;
        Exception rollbackException = null;

        // In the event of a failure while trying to rollback during apply, we end up putting all this in the progress of some child operation whose
        // progress will be set to zero, so let's increase our parent's progress so that the progress of this operation won't appear to go backwards
        try {
          // Maps the rollback into the remaining range, so at 70 percent it runs from 70 to 100
          // and the bar does not move backwards.
          bfa.MapNextChildOperationProgress(bfa.ProgressPercent,100);
          // Cancel is disabled so the rollback cannot be interrupted half-way, and the finally
          // re-enables it even if Rollback throws.
          IsCancelAllowed = false;
          try {
            // Rollback(true) calls Undo on each operation and then verifies with IsUndone, instead
            // of the full rollback checks.
            Rollback(true);
          } finally {
            IsCancelAllowed = true;
          }
          result = RollbackResult.AttemptedAndSucceeded;
        } catch (Exception rethrownException) {
          // A failed rollback is recorded, and the original error is still reported together with
          // it.
          result = RollbackResult.AttemptedAndFailed;
          rollbackException = rethrownException;
        }

        string exceptionMessage = null;
        FileOperationException[] rollbackInnerExceptions = null;
        // When the root error came from the commit report above, its per-file exceptions and
        // combined messages are carried into the new exception.
        if (rootException.InnerException is FileGroupApplicationException) {
          FileGroupApplicationException rfag = (FileGroupApplicationException)rootException.InnerException;

          ErrorTypeId errorType;
          if (result == RollbackResult.AttemptedAndSucceeded) {
            errorType = ErrorTypeId.FileGroupApplicationErrorRollbackSucceeded;
            exceptionMessage = Resources.SR.UFExceptionFileGroupApplicationErrorRollbackSucceeded(rfag.AllInnerExceptionMessages());
          } else {
            errorType = ErrorTypeId.FileGroupApplicationErrorRollbackFailed;
            exceptionMessage = Resources.SR.UFExceptionFileGroupApplicationErrorRollbackFailed(rfag.AllInnerExceptionMessages());
          }
          rollbackInnerExceptions = rfag.InnerExceptions;
          throw new UserFriendlyException(errorType, exceptionMessage,
            new FileGroupApplicationException(exceptionMessage, rollbackInnerExceptions, result, rollbackException));
        } else {
          // Any other root error uses only its own message, and rollbackInnerExceptions stays
          // null.
          ErrorTypeId errorType;
          if (result == RollbackResult.AttemptedAndSucceeded) {
            errorType = ErrorTypeId.FileGroupApplicationErrorRollbackSucceeded;
            exceptionMessage = Resources.SR.UFExceptionFileGroupApplicationErrorRollbackSucceeded(rootException.Message);
          } else {
            errorType = ErrorTypeId.FileGroupApplicationErrorRollbackFailed;
            exceptionMessage = Resources.SR.UFExceptionFileGroupApplicationErrorRollbackFailed(rootException.Message);
          }
          throw new UserFriendlyException(errorType, exceptionMessage,
            new FileGroupApplicationException(exceptionMessage, rollbackInnerExceptions, result, rollbackException));
        }
      } finally {
        EndOperation();
      }
      // Reached only when no phase threw.
      return true;
    }

    /// <summary>
    /// Fetches every target file queued through QueueTargetFileForRepair; it does nothing without a
    /// repairer.
    /// </summary>
    protected void DownloadRepairFiles() {
      if (m_repairer != null) {
        m_repairer.RepairQueuedTargetFiles();
      }
    }

    /// <summary>
    /// The public form runs each operation's full Rollback and verifies it with IsRolledBack.
    /// </summary>
    public bool Rollback() {
      return Rollback(false);
    }

    protected bool Rollback(bool justUndoChanges) {
      // The first half of the progress goes to the per-operation rollbacks and the second half to
      // verification.
      OperationState bfa = BeginOperation(new OperationState(OperationType.RollingBackPatchProgress,Resources.SR.OperationRollingBackFileGroup,this,TailOperationProgress,null));
      try {
        ArrayList rollbackExceptions = new ArrayList();
        try {
          // Progress runs from 0 to 50 here; with 4 operations it reads 0, 12, 25 and 37 before
          // each one.
          int overall_total_operations = m_fileOperations.Values.Count;
          int overall_current_operation = 0;
          foreach (FileOperation fileOperation in m_fileOperations.Values) {
            bfa.ProgressPercent = (int)(((float)overall_current_operation / (float)overall_total_operations) * 50.0f);
            overall_current_operation++;
            // A failure on one operation is only logged so that the remaining operations are still
            // rolled back; verification below decides the outcome.
            try {
              if (justUndoChanges) {
                fileOperation.Undo();
              } else {
                fileOperation.Rollback();
              }
            } catch (Exception rollbackAttemptException) {
              // swallow the error entirely because it only matters in terms of checking that the operation ws performed.
              // note: we aren't passing these exceptions onto the user, because we are verifying the operation later
              // and we are going to throw an exception at that time, so this can just be logged.
              Logger.LogAndSwallowException(
                "An Exception occurred while trying to perform a patch rollback.\nThis isn't being passed on to the app, but is written here for diagnostic purposes:",
                rollbackAttemptException);
            }
          }
        } catch (Exception e) {
          // This catches only failures outside the per-operation try, such as during enumeration.
          rollbackExceptions.Add(e);
          // swallow them so we can verify the rollback is OK later.
        }

        try {
          // Intermediate files are deleted after all operations are undone, and a cleanup failure
          // is recorded without stopping verification.
          DeleteAllIntermediateFiles();
        } catch (Exception e) {
          rollbackExceptions.Add(e);
        }

        bfa.MapNextChildOperationProgress(50,100);

        ArrayList unverified_operations;
        // Operations that fail verification are listed by their rollback description, one per
        // line, inside a RollbackError.
        bool rolledBack = IsRolledBack(justUndoChanges, out unverified_operations);
        if (!rolledBack) {
          string operations_list = "";
          foreach (FileOperation op in unverified_operations) {
            operations_list = operations_list + op.GetRollbackDescription() + Environment.NewLine;
          }
          rollbackExceptions.Add(new UserFriendlyException(
            ErrorTypeId.RollbackError,
            Resources.SR.UFExceptionRollbackError(operations_list),
            new InvalidOperationException(Resources.SR.ExceptionRollbackError(operations_list))
          ));
        }

        // Any collected failure is thrown as MultipleExceptionsException, which the general catch
        // below wraps as a RollbackError.
        if (rollbackExceptions.Count > 0) {
          throw new MultipleExceptionsException((Exception[])rollbackExceptions.ToArray(typeof(Exception)));
        }
        // Reached only when verification passed and nothing failed, so this returns true.
        return rolledBack;
      } catch (UserFriendlyException ufE) {
        // A RollbackError passes through unchanged, while any other user-facing error is rewrapped
        // as a RollbackError that keeps its message.
        if (ufE.ErrorId != ErrorTypeId.RollbackError) {
          throw new UserFriendlyException(ErrorTypeId.RollbackError,
            Resources.SR.UFExceptionRollbackError(ufE.Message),
            new InvalidOperationException(Resources.SR.ExceptionRollbackError(ufE.Message), ufE)
            );
        } else {
          throw;
        }
      } catch (Exception e) {
        // Any other exception is wrapped as a RollbackError carrying its message.
        throw new UserFriendlyException(ErrorTypeId.RollbackError,
          Resources.SR.UFExceptionRollbackError(e.Message),
          new InvalidOperationException(Resources.SR.ExceptionRollbackError(e.Message), e)
        );
      } finally {
        EndOperation();
      }
    }

    /// <summary>
    /// Deletes files with four fixed suffixes from the target directory, passing both boolean
    /// options to FileUtilities.DeleteFiles.
    /// </summary>
    protected void DeleteAllIntermediateFiles() {
      OperationState bfa = BeginOperation(Resources.SR.OperationFileGroupDeletingIntermediateFiles);
      try {
        DirectoryInfo diTargetDir = new DirectoryInfo(m_targetDirectory);

        // Each call removes one suffix pattern; these four are the complete set this method
        // clears.
        FileUtilities.DeleteFiles(m_targetDirectory, "*.A-D-D-E-D", true, true);

        FileUtilities.DeleteFiles(m_targetDirectory, "*.D-E-L-E-T-E-D", true, true);

        FileUtilities.DeleteFiles(m_targetDirectory, "*.P-A-T-C-H-E-D", true, true);

        FileUtilities.DeleteFiles(m_targetDirectory, "*.R-E-N-A-M-E-D", true, true);
      } finally {
        EndOperation();
      }
    }

    // may throw Exceptions (if for some reason there is an expected error while checking that the rollback happened OK
    public bool IsRolledBack(bool justCheckForUndoneChanges, out ArrayList unverified_operations) {
      // Checks every operation without changing any file; the result also fills
      // unverified_operations for the caller.
      OperationState bfa = BeginOperation(Resources.SR.OperationVerifyingFileGroupRollback);
      try {
        // Collects each operation whose check returns false; an operation whose check throws is
        // logged and not added, so it does not fail the result.
        unverified_operations = new ArrayList();
        int overall_total_operations = m_fileOperations.Values.Count;
        int overall_current_operation = 0;
        foreach (FileOperation fileOperation in m_fileOperations.Values) {
          // Progress runs from 0 to 100 over the operations; 5 operations read 0, 20, 40, 60 and
          // 80.
          bfa.ProgressPercent = (int)(((float)overall_current_operation / (float)overall_total_operations) * 100.0f);
          overall_current_operation++;
          // make sure that the state of the file is a rollback on the file
          // for going from this state to the new state
          try {
            if (justCheckForUndoneChanges) {
              if (!fileOperation.IsUndone()) {
                unverified_operations.Add(fileOperation);
              }
            } else {
              if (!fileOperation.IsRolledBack()) {
                unverified_operations.Add(fileOperation);
              }
            }
          } catch (Exception e) {
            Logger.LogAndSwallowException(
              "Error while verifying a file is rolled back. Another exception will be thrown to the user later.",
              e
            );
          }
        }
      } finally {
        EndOperation();
      }
      // True when no operation failed its check, including when the group has no operations.
      return (unverified_operations.Count == 0);
    }

    /// <summary>
    /// Returns true when no operation failed; in atomic mode the first user-facing failure is
    /// thrown instead and later operations are not precommitted.
    /// </summary>
    protected bool PreCommit(out FileOperationException[] exceptions) {
      OperationState bfa = BeginOperation(Resources.SR.OperationPrecommittingFileGroup);
      try {
        ArrayList commitExceptions = new ArrayList();
        int overall_total_operations = m_fileOperations.Values.Count;
        int overall_current_operation = 0;
        foreach (FileOperation fileOperation in m_fileOperations.Values) {
          bfa.ProgressPercent = (int)(((float)overall_current_operation / (float)overall_total_operations) * 100.0f);
          overall_current_operation++;
          // Cancellation and unexpected exceptions always propagate; only UserFriendlyException is
          // collected in non-atomic mode.
          try {
            fileOperation.PreCommit();
          } catch (OperationCanceledException) {
            throw;
          } catch (UserFriendlyException ufe) {
            if (m_applyAtomically) {
              // if patch is atomic, throw the exception to the
              // caller immediately
              throw;
            }
            // In non-atomic mode the failure is wrapped with its operation, kept for the caller,
            // logged and raised as a Warning for that file.
            FileOperationException foe = new FileOperationException(
              ErrorTypeId.FileOperationPreCommitError,
              fileOperation,
              Resources.SR.UFExceptionFileOperationPreCommitError(fileOperation.GetPrecommitDescription(), ufe.Message),
              new PatchApplicationException(
              Resources.SR.ExceptionFileOperationPreCommitError(fileOperation.GetCommitDescription(), ufe.Message),
              ufe
              )
            );
            commitExceptions.Add(foe);
            Logger.LogAndSwallowException("Reporting this to the user as a warning.", ufe);
            // even if we don't want to report this as an exception, we want to report it as a warning
            OnWarning(WarningTypeId.FileOperationPreCommitError, Resources.SR.WarningFileOperationPreCommitError(fileOperation.FilePath));
          } catch (Exception) {
            // unanticipated exceptions => just bubble up
            throw;
          }
        }
        // Converts the collected failures for the out parameter, giving an empty array when
        // nothing failed.
        exceptions = (FileOperationException[])commitExceptions.ToArray(typeof(FileOperationException));
        return (exceptions.Length == 0);
      } finally {
        EndOperation();
      }
    }

    /// <summary>
    /// Commits every operation with cancellation disabled, deferring the version file so it is
    /// written only after all other files.
    /// </summary>
    protected bool Commit(out FileOperationException[] exceptions) {
      OperationState bfa = BeginOperation(Resources.SR.OperationCommittingFileGroup);
      try {
        // Turning cancel off for the whole commit stops a cancel from leaving some files committed
        // and others not; the finally turns it back on.
        OperationStateChain.IsCancelAllowed = false;
        ArrayList commitExceptions = new ArrayList();
        int overall_total_operations = m_fileOperations.Values.Count;
        int overall_current_operation = 0;

        // the version file is committed after all other files
        FileOperation versionFileOperation = null;

        // Progress shares one counter with the deferred version-file commit, so that commit is
        // counted as the last step.
        foreach (FileOperation fileOperation in m_fileOperations.Values) {
          bfa.ProgressPercent = (int)(((float)overall_current_operation / (float)overall_total_operations) * 100.0f);
          overall_current_operation++;
          try {
            // The match is a case-sensitive substring test on the path, and a matching operation
            // is committed after the loop instead of here.
            if (fileOperation.FilePath.Contains("version.ini")) {
              versionFileOperation = fileOperation;
              continue;
            }
            // For a BasicFileRepairer whose product name equals this one literal, each operation
            // is committed with BypassVerify set.
            if (m_repairer is BasicFileRepairer && (m_repairer as BasicFileRepairer).ProductID.ProductName == "NCLauncher") {
              fileOperation.BypassVerify = true;
            }
            
            fileOperation.Commit();
          } catch (UserFriendlyException ufe) {
            // Atomic mode rethrows the first failure, leaving later operations and the version
            // file uncommitted for Apply's rollback.
            if (m_applyAtomically) {
              // if patch is atomic, throw the exception to the
              // caller immediately
              throw;
            }
            FileOperationException foe = new FileOperationException(
              ErrorTypeId.FileOperationCommitError,
              fileOperation,
              Resources.SR.UFExceptionFileOperationCommitError(fileOperation.GetCommitDescription(), ufe.Message),
              new PatchApplicationException(
              Resources.SR.ExceptionFileOperationCommitError(fileOperation.GetCommitDescription(), ufe.Message),
              ufe
              )
            );
            commitExceptions.Add(foe);
            Logger.LogAndSwallowException("This exception should be reported after this Commit phase is done, but for safety's sake, it is being reported here.", foe);
          } catch (Exception) {
            // unanticipated exceptions => just bubble up
            throw;
          }
        }

        // now commit the version file
        if (versionFileOperation != null) {
          // The version file is committed last and gets the same failure handling as the other
          // files.
          bfa.ProgressPercent = (int)(((float)overall_current_operation / (float)overall_total_operations) * 100.0f);
          overall_current_operation++;
          try {
            versionFileOperation.Commit();
          } catch (UserFriendlyException ufe) {
            if (m_applyAtomically) {
              // if patch is atomic, throw the exception to the
              // caller immediately
              throw;
            }
            FileOperationException foe = new FileOperationException(
              ErrorTypeId.FileOperationCommitError,
              versionFileOperation,
              Resources.SR.UFExceptionFileOperationCommitError(versionFileOperation.GetCommitDescription(), ufe.Message),
              new PatchApplicationException(
              Resources.SR.ExceptionFileOperationCommitError(versionFileOperation.GetCommitDescription(), ufe.Message),
              ufe
              )
            );
            commitExceptions.Add(foe);
            Logger.LogAndSwallowException("This exception should be reported after this Commit phase is done, but for safety's sake, it is being reported here.", foe);
          } catch (Exception) {
            // unanticipated exceptions => just bubble up
            throw;
          }
        }


        // Converts the collected failures for the out parameter, giving an empty array when every
        // commit succeeded.
        exceptions = (FileOperationException[])commitExceptions.ToArray(typeof(FileOperationException));
        return (exceptions.Length == 0);
      } finally {
        // Runs even when a commit throws, so cancel is not left disabled for later operations.
        OperationStateChain.IsCancelAllowed = true;
        EndOperation();
      }
    }

    /// <summary>
    /// Raises Warning with this applier as sender; nothing happens when there are no subscribers.
    /// </summary>
    protected void OnWarning(WarningTypeId warningId, string text) {
      if (m_warning != null) {
        PatcherWarningEventArgs arg = new PatcherWarningEventArgs(warningId, text);
        m_warning(this, arg);
      }
    }

    protected void OnMessage(string text) {
      if (m_message != null) {
        PatcherMessageEventArgs arg = new PatcherMessageEventArgs(text);
        m_message(this, arg);
      }
    }

    /// <summary>
    /// Always throws, wrapping an UnauthorizedAccessException in a user-facing FileLocked error.
    /// </summary>
    public void ThrowLockedFileException(string filename) {
      throw new UserFriendlyException(ErrorTypeId.FileLocked,
        Resources.SR.UFExceptionFileLocked(filename),
        new UnauthorizedAccessException(Resources.SR.ExceptionFileLocked(filename))
      );
    }

    /// <summary>
    /// Throws the FileLocked error only when FileUtilities reports the file as locked, and returns
    /// normally otherwise.
    /// </summary>
    public void CheckForFileLocked(string filename) {
      if (FileUtilities.IsLocked(filename)) {
        ThrowLockedFileException(filename);
      }
    }

    /// <summary>
    /// Passes -1 as the expected length.
    /// </summary>
    public bool QueueTargetFileForRepair(String relativePath, string expectedHash) {
      return QueueTargetFileForRepair(relativePath, expectedHash, -1);
    }

    public bool QueueTargetFileForRepair(string relativePath, string expectedHash, long expectedLength) {
      // The relative path is resolved under the target directory, not the file group directory.
      string targetFilename = Path.Combine(m_targetDirectory, relativePath);
      return QueueTargetFileForRepair(relativePath, targetFilename, expectedHash, expectedLength);
    }

    public bool QueueTargetFileForRepair(String relativePath, string targetFilename, string expectedHash, long expectedLength) {
      // Never returns true: repair is only queued here and happens later in DownloadRepairFiles,
      // and any other handling value returns false without queuing.
      switch (m_targetCorruptionHandling) {
        case CorruptionHandling.FailFileOperation:
          throw new UserFriendlyException(
            ErrorTypeId.UnrecoverableCorruptedTargetFileError,
            Resources.SR.UFExceptionUnrecoverableCorruptedTargetFileError(relativePath),
            new InvalidOperationException(Resources.SR.ExceptionUnrecoverableCorruptedTargetFileError(relativePath))
          );

        case CorruptionHandling.AttemptRepair:
          // Locked files are rejected before queuing, so a locked file throws FileLocked instead
          // of being queued.
          CheckForFileLocked(targetFilename);
          m_repairer.QueueTargetFileForRepair(FileGroupName, relativePath, targetFilename, expectedHash, expectedLength);
          break;
      }
      return false;
    }

    // return true if repaired
    public bool HandleCorruptedPatchFile(string relativePath, string expectedHash, long? expectedLength) {
      // Only AttemptRepair can return true, passing on the repairer's result; FailFileOperation
      // throws and other values return false.
      switch (m_patchCorruptionHandling) {
        case CorruptionHandling.FailFileOperation:
          throw new UserFriendlyException(ErrorTypeId.UnrecoverableCorruptedPatchFileError,
            Resources.SR.UFExceptionUnrecoverableCorruptedPatchFileError(relativePath),
            new InvalidOperationException(Resources.SR.ExceptionUnrecoverableCorruptedPatchFileError(relativePath))
          );
        case CorruptionHandling.AttemptRepair:
          OperationState bfa = BeginOperation(Resources.SR.OperationRepairingFile(relativePath));
          try {
            // Patch files live under the file group directory, so the lock check and the repair
            // use that path.
            string filename = Path.Combine(m_fileGroupDirectory, relativePath);
            CheckForFileLocked(filename);

            // we can't report granular progress while repairing, so we will just say that the operation is 0% done, and 
            // then 100% done when it's over.
            bfa.MapNextChildOperationProgress(0, 100);
            // Any failure, including a FileLocked error from the lock check, is rewrapped below as
            // ErrorRepairingPatchFile.
            return m_repairer.HandleCorruptedPatchFile(FileGroupName, relativePath, filename, expectedHash, expectedLength);
          } catch (Exception e) {
            throw new UserFriendlyException(ErrorTypeId.ErrorRepairingPatchFile,
              Resources.SR.UFExceptionErrorRepairingPatchFile(relativePath),
              new PatchApplicationException(Resources.SR.ExceptionErrorRepairingPatchFile(relativePath), e)
            );
          } finally {
            EndOperation();
          }
      }
      // Reached only for handling values other than FailFileOperation and AttemptRepair.
      return false;
    }

    /// <summary>
    /// Subscribes the sender-taking OnMessage and OnWarning overloads, which re-raise the event
    /// from this applier.
    /// </summary>
    protected void StartListeningToFileOperation(FileOperation fileOperation) {
      fileOperation.Message += new MessageEventHandler(OnMessage);
      fileOperation.Warning += new WarningEventHandler(OnWarning);
    }

    /// <summary>
    /// A new delegate for the same method and instance compares equal, so this removes the handler
    /// added by StartListeningToFileOperation.
    /// </summary>
    protected void StopListeningToFileOperation(FileOperation fileOperation) {
      fileOperation.Message -= new MessageEventHandler(OnMessage);
      fileOperation.Warning -= new WarningEventHandler(OnWarning);
    }

    /// <summary>
    /// True when any operation of any kind is keyed by the path, compared case-insensitively;
    /// rename destinations count only if they are also operation paths.
    /// </summary>
    public bool FileExistsInOldState(string relativePath) {
      return m_fileOperations.ContainsKey(relativePath);
    }

    public bool FileIsTargetOfRename(string relativePath) {
      string sourceFilename;
      return FileIsTargetOfRename(relativePath, out sourceFilename);
    }

    /// <summary>
    /// source_filename is null when the path is not a rename destination, and the lookup is
    /// case-insensitive.
    /// </summary>
    public bool FileIsTargetOfRename(string target_filename, out string source_filename) {
      source_filename = m_targetsOfRenames[target_filename] as String;
      return (source_filename != null);
    }

    /// <summary>
    /// Raises FileLocked with this applier as sender, and only when someone has subscribed.
    /// </summary>
    private void OnFileLocked(PatcherFileLockedEventArgs fileLockedArgs) {
      if (m_fileLocked != null) {
        m_fileLocked(this, fileLockedArgs);
      }
    }

    /// <summary>
    /// Re-raises an operation's message with this applier as sender in place of the operation.
    /// </summary>
    private void OnMessage(object sender, PatcherMessageEventArgs args) {
      if (m_message != null) {
        m_message(this, args);
      }
    }

    /// <summary>
    /// Re-raises an operation's warning with this applier as sender, keeping the original
    /// arguments.
    /// </summary>
    private void OnWarning(object sender, PatcherWarningEventArgs args) {
      if (m_warning != null) {
        m_warning(this, args);
      }
    }

  }
}
