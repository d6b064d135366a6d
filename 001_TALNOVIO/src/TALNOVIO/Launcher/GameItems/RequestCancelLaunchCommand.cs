/*
 * A command that asks a game item state that can cancel a launch to cancel it, and returns that
 * state's own result. Once the command is obsolete, it returns CommandObsolete without calling the
 * state.
 */
using TALNOVIO.Utilities;
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.GameItems 
{
    public class RequestCancelLaunchCommand : StateCommand 
    {
			public override string DisplayName
			{
				get { return SR.CommandRequestCancelLaunch; }
			}

      public new GameItem.ICanCancelLaunchState ParentState
      {
        get{ return ( GameItem.ICanCancelLaunchState ) base.ParentState; }
      }

      public RequestCancelLaunchCommand( GameItem.ICanCancelLaunchState parentState ) : base( CommandId.RequestCancelLaunch, parentState ) {}

      public override CommandResult Execute()
      {
        if( !this.IsObsolete )
        {
          return ParentState.RequestCancel();
        }
        else
        {
          return CommandResult.CommandObsolete;
        }
      }
  }
}
