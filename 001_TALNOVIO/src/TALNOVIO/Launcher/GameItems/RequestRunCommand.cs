/*
 * A command that runs a game item through its ICanRunState, with a display name that comes only
 * from the constructor. Execute returns Success after RequestRun, or CommandObsolete if the
 * command is obsolete.
 */
using TALNOVIO.Utilities;
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.GameItems 
{
    public class RequestRunCommand : StateCommand 
    {
			string m_displayName;

			public override string DisplayName
			{
				get { return m_displayName; }
			}

      public new GameItem.ICanRunState ParentState
      {
        get{ return ( GameItem.ICanRunState ) base.ParentState; }
      }

			/// <summary>
			/// The state must also derive from GameItemState for this cast to succeed.
			/// </summary>
			public RequestRunCommand( GameItem.ICanRunState parentState, string displayName ) : base( CommandId.RequestRun, ( GameItemState ) parentState ) 
			{
				this.m_displayName = displayName;
			}

      public override CommandResult Execute()
      {
        if( !this.IsObsolete )
        {
          ParentState.RequestRun();
          return CommandResult.Success;
        }
        else
        {
          return CommandResult.CommandObsolete;
        }                
      }
    }
}
