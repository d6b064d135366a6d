/*
 * A command bound to a game item's error state that forwards to its RequestGetErrorInformation and
 * returns that result. An obsolete command returns CommandObsolete and never reaches the state.
 */
using TALNOVIO.Utilities;
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.GameItems 
{
  public class RequestGetErrorInformation : StateCommand 
  {
    public override string DisplayName
    {
      get { return SR.CommandRequestGetErrorInformation; }
    }

    public new GameItem.ErrorState ParentState
    {
      get{ return ( GameItem.ErrorState ) base.ParentState; }
    }

    public RequestGetErrorInformation( GameItem.ErrorState parentState ) : base( CommandId.RequestGetErrorInformation, parentState ) {}

    public override CommandResult Execute()
    {
      if( !this.IsObsolete )
      {
        return ParentState.RequestGetErrorInformation();
      }
      else
      {
        return CommandResult.CommandObsolete;
      }
    }		
  }
}
