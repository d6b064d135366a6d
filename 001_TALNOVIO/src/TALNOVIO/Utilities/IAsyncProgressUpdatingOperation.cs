/*
 * Adds completion, cancellation and a busy flag to progress notification; Cancel returns a bool,
 * and IsCancelAllowedChanged is raised so listeners can re-read IsCancelAllowed.
 */
using System;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// Interface for async version-controlled patch operations.
	/// </summary>
	public interface IAsyncProgressUpdatingOperation : IProgressNotifier
	{
		event AsyncOperationCompletedEventHandler Completed;
		event EventHandler IsCancelAllowedChanged;

		bool IsCancelAllowed { get; }
		bool IsBusy { get; }
		bool Cancel();

		OperationState TopOperationProgress { get; }
		OperationState BottomOperationProgress { get; }
	}
}
