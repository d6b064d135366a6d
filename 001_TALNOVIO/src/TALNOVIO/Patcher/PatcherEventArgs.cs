using System;

namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Base of the arguments of every event a Patcher raises.
	/// </summary>
	public class PatcherEventArgs : EventArgs
	{
	}
}
