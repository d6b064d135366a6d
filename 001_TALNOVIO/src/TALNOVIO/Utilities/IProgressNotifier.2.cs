namespace TALNOVIO.Utilities
{
	/// <summary>
	/// Interface for async version-controlled patch operations.
	/// </summary>
	public interface IProgressNotifier
	{
		event ProgressEventHandler OperationBegin;
		event ProgressEventHandler OperationEnd;
		event ProgressEventHandler OperationProgressChanged;

		/// <summary>
		/// Head/Tail here and Top/Bottom on IAsyncProgressUpdatingOperation are separate
		/// properties.
		/// </summary>
		OperationState HeadOperationProgress { get; }
		OperationState TailOperationProgress { get; }
	}
}
