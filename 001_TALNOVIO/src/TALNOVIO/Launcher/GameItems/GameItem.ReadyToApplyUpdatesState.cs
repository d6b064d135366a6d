/*
 * Holds a downloaded set of update patches until they are applied, and offers repair as an
 * alternative. Applying switches to ApplyingUpdatesState with a subset of the stored list, with a
 * single named patch, or with no list when nothing is stored. Repair switches to RepairingState.
 * Each Request method first gets the work item's approval and then calls the matching Force
 * method, and every Force method rejects calls on an obsolete state.
 */
using System.Collections.Generic;
using TALNOVIO.Patcher;

namespace TALNOVIO.Launcher.GameItems
{
    public partial class GameItem
    {
        /// <summary>
        /// A state in which update patches exist but haven't been applied.
        /// <para>Either:</para>
        /// <para>- only some of the patches needed to make the product up to date have been downloaded.</para>
        /// <para>- all of the patches have been downloaded but have not been applied.</para>
        /// </summary>
        public class ReadyToApplyUpdatesState : LaunchableState,
            ICanApplyPatchState, /* if no patcher is busy, can apply a specific patch */
            ICanRepairState /* not waiting for patcher, no updates applied yet */
        {

            /// <summary>
            /// Typed as PatchApplicationInfo, but ForceApplyUpdates casts every element to
            /// DownloadablePatchApplicationInfo to read its deadline. The array may be null.
            /// </summary>
            PatchApplicationInfo[] m_patchesToApply;

            public ReadyToApplyUpdatesState(GameItem parent, PatchApplicationInfo[] patchesToApply)
                : base(parent)
            {
                m_patchesToApply = patchesToApply;
            }

            #region impl GameItemState methods and properties

            public override Status StateStatus
            {
                // The status is InputRequired because the patches wait for a command to apply
                // them.
                get { return Status.InputRequired; }
            }

            public override string StateText
            {
                get { return Resources.SR.ReadyToApplyUpdatesStateText; }
            }

            #endregion

            public override Command[] GetValidCommands()
            {
                List<Command> retVal = new List<Command>();

                // The launch command is labelled as an update, and no separate apply command is
                // listed here.
                retVal.Add(GetLaunchCommand(Resources.SR.CommandUpdate));

                if (this.ParentGame.IsRepairable)
                {
                    retVal.Add(new RequestRepairCommand(this));
                }

                return retVal.ToArray();
            }

            #region impl IPatchesToBeProgressedState

            public CommandResult RequestApplyUpdates()
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                else
                {
                    // A refusal from the work item returns Failure and leaves this state current.
                    if (this.ParentGame.WorkItem.RequestToApplyUpdates(this.ParentGame))
                    {
                        return ForceApplyUpdates();
                    }
                    else
                    {
                        return CommandResult.Failure;
                    }
                }
            }

            public CommandResult ForceApplyUpdates()
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                else
                {
                    // If there are any immediate patches to apply I apply them, if not I apply all of them
                    List<PatchApplicationInfo> patches = new List<PatchApplicationInfo>();
                    bool immediateFound = false;
                    if (m_patchesToApply != null)
                    {
                        foreach (var patch in m_patchesToApply)
                        {
                            // A patch without a deadline counts as immediate. Finding the first
                            // one is enough to switch to immediate-only mode.
                            if (((DownloadablePatchApplicationInfo)patch).DownloadedPatchInfo.Deadline == null)
                            {
                                immediateFound = true;
                                break;
                            }
                        }
                        // Example: deadlines of none, set and none apply only the first and third
                        // patches. Deadlines of set and set apply both, since no immediate patch
                        // exists.
                        if (immediateFound == true)
                        {
                            foreach (var patch in m_patchesToApply)
                            {
                                if (((DownloadablePatchApplicationInfo)patch).DownloadedPatchInfo.Deadline == null)
                                {
                                    patches.Add(patch);
                                }
                            }
                        }
                        else
                        {
                            patches.AddRange(m_patchesToApply);
                        }

                    }
                    // The list can be empty only when the stored array is null or empty, since
                    // immediate-only mode keeps at least one patch. In that case the
                    // ApplyingUpdatesState constructor without patches is used.
                    if (patches != null && patches.Count > 0)
                    {
                        ParentGame.SetCurrentState(this, 
                            new ApplyingUpdatesState(ParentGame, patches.ToArray()));
                    }
                    else
                    {
                        ParentGame.SetCurrentState(this,
                            new ApplyingUpdatesState(ParentGame));
                    }
                    return CommandResult.Success;
                }
            }

            #endregion

            #region ICanRepairState

            public CommandResult RequestRepair()
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                else if (this.ParentGame.WorkItem.RequestRepair(this.ParentGame))
                {
                    return ForceRepair();
                }
                else
                {
                    return CommandResult.Failure;
                }
            }

            public CommandResult ForceRepair()
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                else
                {
                    // Repair replaces this state, and the stored patch list is not handed on.
                    this.ParentGame.SetCurrentState(this, new RepairingState(this.ParentGame));
                    return CommandResult.Success;
                }
            }

            #endregion

            #region ICanApplyPatchState Members

            /// <summary>
            /// Applies one patch by file name, without work item approval and without the deadline
            /// filtering used for the stored list.
            /// </summary>
            public CommandResult ForceApplyPatch(string patchFilename)
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                else
                {
                    this.ParentGame.SetCurrentState(this,
                        new ApplyingUpdatesState(this.ParentGame, patchFilename));
                    return CommandResult.Success;
                }
            }

            #endregion

        }
    }
}
