using System.Collections.Generic;


namespace TALNOVIO.Launcher.GameItems
{
    public partial class GameItem
    {
        /// <summary>
        /// A special state reached from the <see cref="PreparingToInstallState"/> when the install is done, but the launcher hasnt' yet attempted to check for updates.
        /// The behavior is to immediately start checking for updates and promptly transition to the CheckingForUpdatesState.
        /// </summary>
        public partial class ReadyToCheckForUpdatesState : LaunchableState,
            ICanCheckForUpdatesState,
            ICanRepairState /* not waiting for patcher, no updates applied yet */
        {
            /// <summary>
            /// Unlike ReadyToPlayPatchableState, this state has no auto-run or bypass option.
            /// </summary>
            public ReadyToCheckForUpdatesState(GameItem parent) : base(parent) { }

            #region impl GameItemState methods and properties

            public override Status StateStatus
            {
                get { return Status.Processing; }
            }

            public override string StateText
            {
                get
                {
                    return Resources.SR.ReadyToCheckForUpdatesStateText;
                }
            }

            #endregion

            /// <summary>
            /// Same command set as ReadyToPlayPatchableState: the base commands, an update check,
            /// and repair when the game is repairable.
            /// </summary>
            public override Command[] GetValidCommands()
            {
                List<Command> retVal = new List<Command>();
                retVal.AddRange(base.GetValidCommands());
                retVal.Add(new RequestCheckForUpdatesCommand(this));
                if (this.ParentGame.IsRepairable)
                {
                    retVal.Add(new RequestRepairCommand(this));
                }
                return retVal.ToArray();
            }

            #region ICanCheckForUpdatesState impl

            /// <summary>
            /// Request to check for new Updates/Patches.
            /// </summary>
            /// <param name="startDownloadIfAvailable">If true, will transition
            /// to downloading patches *if any are available*.</param>
            /// <returns></returns>
            public CommandResult RequestCheckForUpdates(bool startDownloadIfAvailable)
            {
                // Calls ForceCheckForUpdates, which must come from another part of this partial
                // class, since it is not defined in this file.
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                else if (this.ParentGame.WorkItem.RequestToCheckForUpdates(this.ParentGame))
                {
                    return ForceCheckForUpdates(startDownloadIfAvailable);
                }
                else
                {
                    return CommandResult.Failure;
                }
            }

            #endregion

        }
    }
}
