/*
 * A command that starts a launch on a game item state, showing either a label supplied by the
 * caller or the default launch text. Execute reports Success once RequestLaunch returns, or
 * CommandObsolete without calling it.
 */
using TALNOVIO.Utilities;
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.GameItems 
{
    public class RequestLaunchCommand : StateCommand 
    {
			string m_overrideDisplayName;

			public override string DisplayName
			{
				get 
				{ 
					if(m_overrideDisplayName != null)
					{
						return m_overrideDisplayName;
					}
					else 
					{
						return SR.CommandLaunch; 
					}
				}
			}

      public new GameItem.ICanLaunchState ParentState
      {
        get{ return ( GameItem.ICanLaunchState ) base.ParentState; }
      }

			public RequestLaunchCommand( GameItem.ICanLaunchState parentState ) : this( parentState, null )
			{}

			/// <summary>
			/// The parent state is cast to GameItemState for the base constructor, so it must be a
			/// GameItemState as well as an ICanLaunchState, or the cast throws.
			/// </summary>
			public RequestLaunchCommand( GameItem.ICanLaunchState parentState, string overrideDisplayName ) : base( CommandId.RequestLaunch, ( GameItemState ) parentState ) 
			{
				m_overrideDisplayName = overrideDisplayName;
			}

      public override CommandResult Execute()
      {
        if( !this.IsObsolete )
        {
          ParentState.RequestLaunch();
          return CommandResult.Success;
        }
        else
        {
          return CommandResult.CommandObsolete;
        }
      }
    }
}
