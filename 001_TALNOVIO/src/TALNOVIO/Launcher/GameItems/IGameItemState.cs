namespace TALNOVIO.Launcher.GameItems
{
	/// <summary>
	/// Define an interface for a GameItemState.
	/// </summary>
	/// <remarks>
	/// This interface is necessary to have GameItemState objects be recursive, self-owning state machines. The
	/// outermost GameItemState object (the State Machine within a GameItem object) is an instance of
	/// GameItemStateMachine, for example, but it is also a type of GameItemState. These interfaces allow for
	/// can make the implementation of that relationship work, and are simply beter than using the class
	/// relationship for that purpose.
	/// </remarks>
	public interface IGameItemState : TALNOVIO.Launcher.StateMachine.IState
	{
		/// <summary>
		/// This hides IState.ParentStateMachine with a GameItem-typed member, so an implementer
		/// must supply both, one of them explicitly.
		/// </summary>
		GameItems.GameItem ParentStateMachine { get; }
	    GameItems.GameItem ParentGame { get; }

        /// <summary>
        /// These loads are read when deciding whether to start more resource-heavy states at once.
        /// </summary>
        GameItems.ResourceLoad CPULoad { get; }

        GameItems.ResourceLoad BandwidthLoad { get; }

        bool IsObsolete { get; }

		Command[] GetValidCommands();
	}
}
