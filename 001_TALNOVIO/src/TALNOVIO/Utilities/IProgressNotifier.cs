using System;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// Summary description for IProgressNotifier.
	/// </summary>

	public interface IProgressNotifier
	{
		// These should all be implemented as synchronized events
		event ProgressEventHandler OperationBegin;
		/// <summary>
		/// Raised with the state that is being ended.
		/// </summary>
		event ProgressEventHandler OperationEnd;
		/// <summary>
		/// Raised for any change on any state in the chain, not only the tail.
		/// </summary>
		event ProgressEventHandler OperationProgressChanged;
		/// <summary>
		/// Plain EventHandler, since the new value is read from the sender.
		/// </summary>
		event EventHandler IsCancelAllowedChanged;
	}
}
