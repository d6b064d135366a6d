/*
 * Applies one file change from a patch manifest entry: a content patch through an xdelta file, a
 * rename, or both at once. The result is staged in an intermediate file next to the source. The
 * constructor works out the source path with its expected pre-change hash and length, and the
 * target path with its expected post-change hash and length, from whichever nodes are given.
 * PreCommit produces and verifies the intermediate file, or queues the target for repair through
 * the parent FileGroupApplier. Commit then backs up, removes the source when the rename calls for
 * it, and moves a verified intermediate file onto the target. Undo, Rollback and the Is* checks
 * build on m_changedTargetFile and the backups taken in Commit.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using TALNOVIO.PatchShared;
using TALNOVIO.Utilities;

namespace TALNOVIO.Patcher
{
    /// <summary>
    /// The inherited FilePath, Length and Hash describe the source file before the change, while
    /// the m_target_* fields describe the file as it must be afterwards.
    /// </summary>
    internal class FileOperationPatchRename : FileOperation
    {
        /// <summary>
        /// Patch entry, null for a pure rename. The constructor guarantees that at least one of
        /// this field and m_file_rename_node is non-null.
        /// </summary>
        protected ZalteTix.FilePatchType m_file_patch_node;
        /// <summary>
        /// Rename entry, null for a pure patch. When both entries are set, the constructor requires
        /// them to name the same source path.
        /// </summary>
        protected ZalteTix.FileRenameType m_file_rename_node;
        /// <summary>
        /// Absolute source path, formed by combining the target directory with FilePath.
        /// </summary>
        protected string m_original_filename;
        /// <summary>
        /// Absolute staging path: m_original_filename plus a fixed suffix that differs between
        /// patching and renaming. A file left here by an interrupted run can be found and reused by
        /// PreCommit.
        /// </summary>
        protected string m_intermediate_filename;
        /// <summary>
        /// Absolute path where the file ends up: the rename's NewPath under the target directory,
        /// or the source path itself for a pure patch.
        /// </summary>
        protected string m_target_filename;
        /// <summary>
        /// Hash and length the file must have after the operation. A rename takes them from the
        /// rename node, and a pure patch takes them from the post-patch values.
        /// </summary>
        protected string m_target_hash;
        protected long m_target_length;
        /// <summary>
        /// Records whether this is a Patch, Rename or PatchRename. Commit uses it only to pick
        /// which "already done" message to send.
        /// </summary>
        FileOperationType m_operationType;
        /// <summary>
        /// The base constructor receives no path, a length of -1 and no hash. The constructor body
        /// then fills those values in from whichever nodes were supplied.
        /// </summary>
        public FileOperationPatchRename(ZalteTix.FilePatchType patch_node, ZalteTix.FileRenameType rename_node, bool shouldCreateBackup, FileGroupApplier parent, OperationStateChain stateChain)
            : base(null, -1, null, shouldCreateBackup, parent, stateChain)
        {
            // With both nodes null there is nothing to apply, so this is rejected before either
            // node is dereferenced.
            if ((null == patch_node) && (null == rename_node))
            {
                throw new UserFriendlyException(ErrorTypeId.PatchAndRenameBothNull, Resources.SR.UFExceptionPatchAndRenameBothNull, new ArgumentException(Resources.SR.ExceptionPatchAndRenameBothNull));
            }

            m_file_patch_node = patch_node;
            m_file_rename_node = rename_node;

            if (null != m_file_rename_node)
            {
                if (null != m_file_patch_node)
                {
                    // A combined entry must describe a single source file. The check uses
                    // PathsAreEquivalent rather than plain string equality.
                    if (!PathUtilities.PathsAreEquivalent(m_file_rename_node.Path.ToString(), m_file_patch_node.Path.ToString()))
                    {
                        throw new UserFriendlyException(ErrorTypeId.PatchAndRenameInconsistant, Resources.SR.UFExceptionPatchAndRenameInconsistant, new ArgumentException(Resources.SR.ExceptionPatchAndRenameInconsistant));
                    }

                    // For a combined patch and rename, the pre-change length and hash come from
                    // the patch node. The target length and hash set below come from the rename
                    // node.
                    m_operationType = FileOperationType.PatchRename;
                    m_length = m_file_patch_node.Length.Value;
                    m_hash = m_file_patch_node.Hash.ToString();
                }
                else
                {
                    // A pure rename leaves the contents unchanged, so the rename node's length and
                    // hash serve as both the pre-change values and, below, the target values.
                    m_operationType = FileOperationType.Rename;
                    m_length = m_file_rename_node.Length.Value;
                    m_hash = m_file_rename_node.Hash.ToString();
                }

                m_file_path = rename_node.Path.ToString();
                // NewPath is resolved against the target directory, the same way the source path
                // is.
                m_target_filename = Path.Combine(m_parent.TargetDirectory, m_file_rename_node.NewPath.ToString());
                m_target_length = rename_node.Length.Value;
                m_target_hash = rename_node.Hash.ToString();
            }
            else
            {
                m_operationType = FileOperationType.Patch;

                m_length = m_file_patch_node.Length.Value;
                m_hash = m_file_patch_node.Hash.ToString();

                m_file_path = m_file_patch_node.Path.ToString();
                // A pure patch rewrites the file where it lies, so the target path equals the
                // source path.
                m_target_filename = Path.Combine(m_parent.TargetDirectory, FilePath);
                // The target expectations for a pure patch are the post-patch length and hash, not
                // the pre-patch ones stored just above.
                m_target_length = m_file_patch_node.LengthPostPatch.Value;
                m_target_hash = m_file_patch_node.HashPostPatch.ToString();
            }

            m_original_filename = Path.Combine(m_parent.TargetDirectory, FilePath);
            if (null != m_file_patch_node)
            {
                // Example: for a source C:\App\a.dll, a patch stages to C:\App\a.dll.P-A-T-C-H-E-D
                // and a pure rename stages to C:\App\a.dll.R-E-N-A-M-E-D.
                m_intermediate_filename = m_original_filename + ".P-A-T-C-H-E-D";
            }
            else
            {
                m_intermediate_filename = m_original_filename + ".R-E-N-A-M-E-D";
            }
        }

        /// <summary>
        /// Shorthand for a pure patch, passing a null rename node to the main constructor.
        /// </summary>
        public FileOperationPatchRename(ZalteTix.FilePatchType patch_node, bool shouldCreateBackup, FileGroupApplier parent, OperationStateChain stateChain)
            : this(patch_node, null, shouldCreateBackup, parent, stateChain)
        {
        }

        /// <summary>
        /// Shorthand for a pure rename, passing a null patch node to the main constructor.
        /// </summary>
        public FileOperationPatchRename(ZalteTix.FileRenameType rename_node, bool shouldCreateBackup, FileGroupApplier parent, OperationStateChain stateChain)
            : this(null, rename_node, shouldCreateBackup, parent, stateChain)
        {
        }

        /// <summary>
        /// Tries, in order, to get a verified intermediate file ready for Commit. First it reuses
        /// an existing one, then builds one by patching or copying the source, and otherwise checks
        /// whether the target is already correct, queueing a repair if it is not. Each success
        /// returns early, and the outer finally still ends the operation.
        /// </summary>
        public override void PreCommit()
        {
            // This state is kept so that repair progress can later be mapped into its 50–100
            // range.
            PatcherFileProcessOperationState state = BeginFileProcessOperation(GetPrecommitDescription(), FileOperationType.Delete, FileOperationStage.PreCommit, PathUtilities.GetRelativePath(m_parent.TargetDirectory, m_original_filename));
            try
            {
                bool intermediateFileIsVerified = false;

                // Checking this first lets a staged result from an interrupted run spare a second
                // patch or copy.
                if (File.Exists(m_intermediate_filename))
                {
                    intermediateFileIsVerified = TryVerifyFile(m_intermediate_filename, m_target_hash, Resources.SR.OperationExaminingFile(PathUtilities.GetRelativePath(m_parent.TargetDirectory, m_intermediate_filename)), m_target_length);

                    // A verified intermediate file from an earlier run can be used as it is.
                    if (intermediateFileIsVerified)
                    {
                        return;
                    }
                }

                bool generatedIntermediateFile = false;

                // We only need to create an intermediate file if we have a present patchable file to patch and we didn't find
                // an existing intermediate file which is good.
                if (File.Exists(m_original_filename))
                {
                    if (null != m_file_patch_node)
                    {
                        // The delta file lives in the file group directory under the source's
                        // relative path plus a fixed suffix. For example, sub\a.dll in group
                        // directory G gives G\sub\a.dll.X-D-E-L-T-A.
                        string xdfile = Path.Combine(m_parent.FileGroupDirectory, m_file_patch_node.Path.ToString()) + ".X-D-E-L-T-A";

                        if (!File.Exists(xdfile))
                        {
                            // A missing delta file is reported to the parent under its relative
                            // name before any apply attempt is made.
                            m_parent.HandleCorruptedPatchFile(FilePath + ".X-D-E-L-T-A", null, null);
                        }

                        var operationState = BeginOperation(Resources.SR.OperationApplyingPatch(FilePath));
                        try
                        {
                            XDeltaApplier applier = new XDeltaApplier(OperationStateChain);
                            try
                            {
                                // The applier's progress is mapped onto the full 0–100 range of
                                // this child operation.
                                operationState.StartMappingProgress(applier, 0, 100);
                                // The expected output size passed to the applier is the target
                                // length, the same value the intermediate file is verified against
                                // later.
                                var exitResult = applier.ApplyXDeltaPatch(xdfile, m_original_filename, m_intermediate_filename, m_target_length);

                                if (exitResult.WasSuccessful)
                                {
                                    generatedIntermediateFile = true;

                                    // Stores the checksum that the applier reported for the
                                    // intermediate file in the MD5 cache.
                                    MD5Calculator.UpdateCache(m_intermediate_filename, exitResult.OutputMd5Checksum);

                                    return;
                                }
                                else
                                {
                                    if (File.Exists(m_intermediate_filename))
                                    {
                                        // The patch failed, so the intermediate file is unusable.
                                        File.Delete(m_intermediate_filename);
                                    }
                                }
                            }
                            catch (OperationCanceledException) { throw; }
                            catch (System.IO.FileNotFoundException fnfe)
                            {
                                throw new UserFriendlyException(ErrorTypeId.XdeltaNotFound, Resources.SR.UFExceptionXdeltaNotFound(fnfe.FileName),
                                    new PatcherLibException(Resources.SR.ExceptionXdeltaNotFound(fnfe.FileName), fnfe));
                            }
                            catch (Exception e)
                            {
                                // Any other failure is logged and dropped. Control then falls
                                // through to the target check below, which may queue a repair.
                                TALNOVIO.Logging.Logger.LogAndSwallowException("Displaying a generic warning to the user.", e);
                            }
                        }
                        finally { EndOperation(); }
                    }
                    else
                    {
                        // For a pure rename, the source itself is verified against the pre-change
                        // hash and length. If it matches, it is copied rather than moved to the
                        // intermediate path, so the source stays untouched until Commit.
                        generatedIntermediateFile = TryVerifyFile(m_original_filename, Hash, Resources.SR.OperationExaminingFile(PathUtilities.GetRelativePath(m_parent.TargetDirectory, m_original_filename)), Length);

                        if (generatedIntermediateFile)
                        {
                            FileUtilities.ForceCopy(m_original_filename, m_intermediate_filename);
                            // Carries the source's MD5 cache entry over to the new copy.
                            MD5Calculator.UpdateCacheAfterCopyOrMove(m_original_filename, m_intermediate_filename);

                            return;
                        }
                    }
                }

                // Reached when no usable intermediate file could be made, including when the
                // source is missing. A target that already verifies needs nothing; otherwise a
                // repair is queued.
                bool needsRepair = !TryVerifyFile(m_target_filename, m_target_hash, Resources.SR.OperationExaminingFile(PathUtilities.GetRelativePath(m_parent.TargetDirectory, m_target_filename)), m_target_length);
                if (needsRepair)
                {
                    string targetFilePathForRepair = PathUtilities.GetRelativePath(m_parent.TargetDirectory, m_target_filename);

                    state.MapNextChildOperationProgress(50, 100);
                    // The repair receives the target's relative path, the intermediate path, and
                    // the expected hash and length.
                    m_parent.QueueTargetFileForRepair(targetFilePathForRepair, m_intermediate_filename, m_target_hash, m_target_length);
                }
                else
                {
                    // The target file is already in its new state.
                    if (null == m_file_rename_node)
                    {
                        // Only a pure patch sends this message. When a rename node is present, an
                        // already-correct target produces no message.
                        OnMessage(Resources.SR.MessagePatchedFileAlreadyExists(FilePath));
                    }
                }
            }
            finally { EndOperation(); }
        }

        /// <summary>
        /// Returns true when the target ends up with the expected contents, either by moving a
        /// verified intermediate file onto it or by finding it already correct; anything else
        /// throws. m_changedTargetFile is set only on paths that replace the target or handle a
        /// locked target, and Undo and IsUndone depend on that flag.
        /// </summary>
        public override bool Commit()
        {
            var state = BeginFileProcessOperation(GetCommitDescription(), FileOperationType.Delete, FileOperationStage.Commit, PathUtilities.GetRelativePath(m_parent.TargetDirectory, m_original_filename));
            try
            {
                // The intermediate file is verified against the target hash and length first, and
                // BypassVerify can then override the result.
                bool provideTargetFileIsVerified = TryVerifyFile(m_intermediate_filename, m_target_hash, Resources.SR.OperationVerifyingPatchedFile(PathUtilities.GetRelativePath(m_parent.TargetDirectory, m_intermediate_filename)), m_target_length);
                state.ProgressPercent = 20;
                // Bypassing the verification because the intermediate file should be present and verified by now.
                if (BypassVerify)
                    provideTargetFileIsVerified = true;
                if (provideTargetFileIsVerified)
                {
                    state.ProgressPercent = 80;
                    BeginOperation(Resources.SR.OperationPatchRenameWritingTargetFile(PathUtilities.GetRelativePath(m_parent.TargetDirectory, m_target_filename)));
                    try
                    {
                        // Backup is on the basis of the target file, not the source (ie: we will always lose the source even if it's different)
                        string relativeTargetFilename = PathUtilities.GetRelativePath(m_parent.TargetDirectory, m_target_filename);
                        // The target path is backed up before anything is deleted, so Rollback can
                        // restore what was there.
                        this.EnsureBackedUp(relativeTargetFilename);

                        // Before we destroy the old file, we need to back it up.
                        if (!this.ShouldSourceFileExistInNewState())
                        {
                            // A rename whose source path is not itself the destination of another
                            // rename backs up and deletes the source. Otherwise the source is
                            // kept.
                            this.EnsureBackedUp(FilePath);

                            if (File.Exists(m_original_filename))
                                this.DeleteFile(m_original_filename);
                        }

                        // We now know we are going to physically change the filesystem state - don't remove this.
                        DirectoryUtilities.GuaranteeDirectoryExists(Path.GetDirectoryName(m_target_filename));

                        try
                        {
                            if (File.Exists(m_target_filename))
                            {
                                // Attributes are reset to Normal first, so a read-only target does
                                // not block the delete.
                                File.SetAttributes(m_target_filename, System.IO.FileAttributes.Normal);

                                FileSecurity fs = new FileSecurity(m_target_filename, AccessControlSections.None);
                                File.SetAccessControl(m_target_filename, fs);

                                // The old target is removed so that the intermediate file can take
                                // its name.
                                File.Delete(m_target_filename);
                            }
                        }
                        catch (Exception e)
                        {
                            // Work around for the locked logging.dll file or nlog.dll
                            if ((m_target_filename.Contains("TALNOVIO.Logging.dll") || m_target_filename.Contains("NLog.dll")))
                            {
                                // If clearing fails and the target path contains one of these two
                                // library names, the staged file is discarded instead. The call
                                // still reports success with m_changedTargetFile set, and the
                                // existing target stays in place.
                                if (File.Exists(m_intermediate_filename))
                                {
                                    File.SetAttributes(m_intermediate_filename, System.IO.FileAttributes.Normal);
                                    FileSecurity fs = new FileSecurity(m_intermediate_filename, AccessControlSections.None);
                                    File.SetAccessControl(m_intermediate_filename, fs);
                                    File.Delete(m_intermediate_filename);
                                }
                                this.m_changedTargetFile = true;
                                return true;
                            }
                            else
                            {
                                // A failure to clear any other target propagates to the caller.
                                throw e;
                            }
                        }

                        // The intermediate file becomes the target; for a pure patch this replaces
                        // the source where it lies.
                        this.MoveFile(m_intermediate_filename, m_target_filename);
                        this.m_changedTargetFile = true;
                        // Updates the MD5 cache to reflect the move from the intermediate path to
                        // the target path.
                        MD5Calculator.UpdateCacheAfterCopyOrMove(m_intermediate_filename, m_target_filename);

                        return true;
                    }
                    finally { EndOperation(); }
                }
                else
                {
                    // Before we destroy the old file, we need to back it up.
                    // IMPORTANT: We must back up this file even if we're not going to actually change it,
                    // because presence means we've been applied.
                    if (!this.ShouldSourceFileExistInNewState())
                    {
                        this.EnsureBackedUp(FilePath);

                        if (File.Exists(m_original_filename))
                            this.DeleteFile(m_original_filename);
                    }

                    // Without a verified intermediate file, success depends on the target already
                    // having the post-change hash and length, for instance after an earlier run.
                    bool verifiedFile = TryVerifyFile(m_target_filename, m_target_hash, Resources.SR.OperationExaminingFile(PathUtilities.GetRelativePath(m_parent.TargetDirectory, m_target_filename)), m_target_length);
                    state.ProgressPercent = 40;

                    if (verifiedFile)
                    {
                        // Only the wording of the message differs between the three kinds of
                        // operation.
                        switch (m_operationType)
                        {
                            case FileOperationType.Patch:
                                OnMessage(Resources.SR.MessageTargetFileAlreadyPatched(this.FilePath));
                                break;
                            case FileOperationType.PatchRename:
                                OnMessage(Resources.SR.MessageTargetFileAlreadyPatchedAndRenamed(PathUtilities.GetRelativePath(m_parent.TargetDirectory, m_original_filename), PathUtilities.GetRelativePath(m_parent.TargetDirectory, m_target_filename)));
                                break;
                            case FileOperationType.Rename:
                                OnMessage(Resources.SR.MessageTargetFileAlreadyRenamed(PathUtilities.GetRelativePath(m_parent.TargetDirectory, m_original_filename), PathUtilities.GetRelativePath(m_parent.TargetDirectory, m_target_filename)));
                                break;
                        }

                        // If we confirmed that the file was already in the new state, just delete the intermediate file, if one exists.
                        if (File.Exists(m_intermediate_filename))
                        {
                            state.ProgressPercent = 60;
                            this.DeleteFile(m_intermediate_filename);
                        }
                        return true;
                    }
                    else
                    {
                        // Neither a verified intermediate file nor a correct target is available,
                        // so the file cannot be brought to its new state.
                        throw new UserFriendlyException(ErrorTypeId.UnrecoverableCorruptedTargetFileError, Resources.SR.UFExceptionUnrecoverableCorruptedTargetFileError(this.FilePath), new InvalidOperationException(Resources.SR.ExceptionUnrecoverableCorruptedTargetFileError(this.FilePath)));
                    }
                }
            }
            finally { EndOperation(); }
        }

        /// <summary>
        /// Reverts only what this instance changed. If m_changedTargetFile is false it succeeds at
        /// once; otherwise it runs the full Rollback.
        /// </summary>
        public override bool Undo()
        {
            if (!m_changedTargetFile)
            {
                // If we didn't change the filesystem, there is nothing to undo
                return true;
            }

            return this.Rollback();
        }

        /// <summary>
        /// First deletes a target that the rename created at a path with no file in the old state,
        /// then restores the backed-up file. Progress 25–50 covers the delete and 75–100 covers the
        /// restore.
        /// </summary>
        public override bool Rollback()
        {
            OperationState operationState = BeginOperation(GetRollbackDescription());
            try
            {
                operationState.ProgressPercent = 25;

                // If we added the target file as a new file (rare case) when delete it
                if (this.IsIntroducingNewFile() && File.Exists(this.m_target_filename))
                {
                    operationState.MapNextChildOperationProgress(25, 50);
                    BeginOperation(Resources.SR.OperationDeletingFileAddedDueToRename(this.m_file_rename_node.NewPath.ToString()));
                    try
                    {
                        this.DeleteFile(this.m_target_filename);
                    }
                    catch (Exception e)
                    {
                        // A failed delete becomes a user-facing error naming the new path, with
                        // the caught exception kept as the inner exception.
                        throw new UserFriendlyException(ErrorTypeId.FailureDeletingAddedFileOnRollback, Resources.SR.UFExceptionFailureDeletingAddedFileOnRollback(this.m_file_rename_node.NewPath.ToString()), new InvalidOperationException(Resources.SR.UFExceptionFailureDeletingAddedFileOnRollback(this.m_file_rename_node.NewPath.ToString()), e));
                    }
                    finally { EndOperation(); }
                }

                operationState.ProgressPercent = 75;

                // Finally, just restore the original version of the file from backup to wherever it ended up.
                operationState.MapNextChildOperationProgress(75, 100);
                this.EnsureRestoredFromBackup();
                operationState.StopMappingProgress();

                return true;
            }
            finally { EndOperation(); }
        }

        /// <summary>
        /// Both conditions must hold: a rename's source path is gone unless another rename targets
        /// it, and a patched target verifies. A pure rename's target is not verified here, so its
        /// result rests only on the source check.
        /// </summary>
        public override bool IsApplied()
        {
            bool retval = true;

            // If the source of a rename is not itself the target of another rename,
            // it must no longer exist once the operation has been applied.
            if (m_file_rename_node != null && !m_parent.FileIsTargetOfRename(m_file_rename_node.Path.ToString()))
            {
                // Example: when a.dll is renamed to b.dll and no rename targets a.dll, the
                // operation counts as applied only once a.dll no longer exists.
                retval = !File.Exists(m_original_filename);
            }

            bool targetFileIsVerified = true;

            // For patch operations the target file must carry the post-patch contents.
            if (null != m_file_patch_node)
            {
                string label = Resources.SR.OperationVerifyingPatchedFile(FilePath);
                targetFileIsVerified = TryVerifyFile(m_target_filename, m_target_hash, label, m_target_length);
            }

            return targetFileIsVerified && retval;
        }

        /// <summary>
        /// The source must again have its pre-change hash and length. When the rename created the
        /// target path, that path must also be gone.
        /// </summary>
        public override bool IsRolledBack()
        {
            if (IsIntroducingNewFile())
            {
                return !File.Exists(m_target_filename)
                    && TryVerifyFile(m_original_filename, this.Hash, Resources.SR.OperationVerifyingFileHasPrepatchContents(FilePath), this.Length);
            }
            else
            {
                return TryVerifyFile(m_original_filename, this.Hash, Resources.SR.OperationVerifyingFileHasPrepatchContents(FilePath), this.Length);
            }
        }

        public override bool IsUndone()
        {
            // If we didn't change anything, the filesystem is obviously in the un-applied state anyway
            if (!m_changedTargetFile)
            {
                return true;
            }

            // For consistency, have to check roll-back verification here.
            return IsRolledBack();
        }

        /// <summary>
        /// There is one description per combination of nodes. The constructor rejects two null
        /// nodes, so the last branch always has a rename node.
        /// </summary>
        public override string GetPrecommitDescription()
        {
            string retVal;
            if (null != m_file_rename_node && null != m_file_patch_node)
            {
                retVal = Resources.SR.PrecommitDescriptionPatchRename(m_file_patch_node.Path.ToString(), m_file_rename_node.NewPath.ToString());
            }
            else if (null != m_file_patch_node)
            {
                retVal = Resources.SR.PrecommitDescriptionPatch(m_file_patch_node.Path.ToString());
            }
            else
            {
                retVal = Resources.SR.PrecommitDescriptionRename(m_file_rename_node.Path.ToString(), m_file_rename_node.NewPath.ToString());
            }
            return retVal;
        }

        /// <summary>
        /// Makes the same three-way choice as GetPrecommitDescription, using the commit wording.
        /// </summary>
        public override string GetCommitDescription()
        {
            string retVal;
            if (null != m_file_rename_node && null != m_file_patch_node)
            {
                retVal = Resources.SR.CommitDescriptionPatchRename(m_file_patch_node.Path.ToString(), m_file_rename_node.NewPath.ToString());
            }
            else if (null != m_file_patch_node)
            {
                retVal = Resources.SR.CommitDescriptionPatch(m_file_patch_node.Path.ToString());
            }
            else
            {
                retVal = Resources.SR.CommitDescriptionRename(m_file_rename_node.Path.ToString(), m_file_rename_node.NewPath.ToString());
            }
            return retVal;
        }

        /// <summary>
        /// Makes the same three-way choice again, using the rollback wording.
        /// </summary>
        public override string GetRollbackDescription()
        {
            string retVal;
            if (null != m_file_rename_node && null != m_file_patch_node)
            {
                retVal = Resources.SR.RollbackDescriptionPatchRename(m_file_patch_node.Path.ToString(), m_file_rename_node.NewPath.ToString());
            }
            else if (null != m_file_patch_node)
            {
                retVal = Resources.SR.RollbackDescriptionPatch(m_file_patch_node.Path.ToString());
            }
            else
            {
                retVal = Resources.SR.RollbackDescriptionRename(m_file_rename_node.Path.ToString(), m_file_rename_node.NewPath.ToString());
            }

            return retVal;
        }

        /// <summary>
        /// True for a rename whose NewPath had no file in the old state, meaning the rename adds a
        /// file there. False for any pure patch.
        /// </summary>
        protected bool IsIntroducingNewFile()
        {
            return (m_file_rename_node != null) && !m_parent.FileExistsInOldState(m_file_rename_node.NewPath.ToString());
        }

        /// <summary>
        /// Commit uses this to decide whether the source is backed up and deleted before the target
        /// is written.
        /// </summary>
        protected bool ShouldSourceFileExistInNewState()
        {
            // If this isn't a rename, it should always exist.
            // If this is a rename, the source should only exist if it is itself the target of another rename.
            return (m_file_rename_node == null) || m_parent.FileIsTargetOfRename(m_file_rename_node.Path.ToString());
        }
    }
}
