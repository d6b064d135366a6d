using System;

namespace TALNOVIO.Launcher.StateMachine
{	
	#region Event Handler delegates

	/// <summary>
	/// Handler to use for StateMachineStateChanged events.
	/// </summary>
	/// <param name="sender">Object sending the event</param>
	/// <param name="args">Additional EventArgs for the event</param>
	public delegate void StateMachineStateChangedEventHandler(object sender, StateMachineStateChangedEventArgs args);

	#endregion
}
