/*
 * Holds a download of update patches that was stopped, keeping the patch list so that the download
 * can start again. The download state enters it when its patcher reports a cancelled completion.
 * Resuming builds a fresh DownloadingUpdatesState from the same array, and this class starts no
 * patcher work of its own. It offers only the launch command, labelled as an update, and a resume
 * command.
 */
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Patcher;
using System.Collections.Generic;

namespace TALNOVIO.Launcher.GameItems
{
    public partial class GameItem
    {

        /// <summary>
        /// A state in which the Update Patches are downloaded but not applied.
        /// <para>This stat is entered after the user explicitly cancels a download operation.</para>
        /// </summary>
        public class DownloadingUpdatesPausedState : LaunchableState
        {

            /// <summary>
            /// This is the same array handed over by the download state. It is passed on unchanged
            /// when resuming, so the next download starts from the full list.
            /// </summary>
            DownloadablePatchApplicationInfo[] m_patchesToDownload;

            public DownloadingUpdatesPausedState(GameItem parent,
                DownloadablePatchApplicationInfo[] patchesToDownload)
                : base(parent)
            {
                m_patchesToDownload = patchesToDownload;
            }

            #region impl GameItemState methods and properties

            public override Status StateStatus
            {
                // The status is InputRequired because nothing proceeds until a resume call
                // arrives.
                get { return Status.InputRequired; }
            }

            public override string StateText
            {
                get { return Resources.SR.DownloadingUpdatesPausedStateText; }
            }

            public override Command[] GetValidCommands()
            {
                return new List<Command>()
                {
                    GetLaunchCommand(Resources.SR.CommandUpdate),
                    new RequestResumeDownloadUpdatesCommand(this)
                }.ToArray();
            }

            public override void Enter()
            {
                base.Enter();
            }

            public override void Exit()
            {
                base.Exit();
            }

            #endregion

            #region impl IHavePausableOperation

            /// <summary>
            /// Asks the work item for permission before resuming. A refusal returns Failure and
            /// leaves this state current.
            /// </summary>
            public CommandResult RequestResume(bool applyPatchesAfterDownload)
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                else if (this.ParentGame.WorkItem.RequestToDownloadUpdates(this.ParentGame))
                {
                    return ForceResume(applyPatchesAfterDownload);
                }
                else
                {
                    return CommandResult.Failure;
                }

            }

            /// <summary>
            /// Skips the work item check. The flag is carried into the new state, which decides
            /// after the download whether to apply the patches at once or wait in
            /// ReadyToApplyUpdatesState.
            /// </summary>
            public CommandResult ForceResume(bool applyPatchesAfterDownload)
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                else
                {
                    this.ParentGame.SetCurrentState(this,
                        new DownloadingUpdatesState(this.ParentGame, m_patchesToDownload, applyPatchesAfterDownload));
                    return CommandResult.Success;
                }
            }

            #endregion

        }
    }
}
