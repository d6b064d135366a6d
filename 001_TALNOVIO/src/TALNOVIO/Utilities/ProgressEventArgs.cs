using System;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// Carries the operation state that began, ended or changed.
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
		private OperationState m_progress;

		public ProgressEventArgs(OperationState progress)
		{
			m_progress = progress;
		}

		public OperationState Progress
		{
			get
			{
				return m_progress;
			}
		}
	}
}
