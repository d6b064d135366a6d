namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Raised when programs the patch requires to be closed are still running. The handler sets
	/// Response; None (the default) means no handler made a choice.
	/// </summary>
	public class PatcherEnsureNotRunningEventArgs : PatcherEventArgs
	{
		public enum Choice
		{
			None,
			Retry,
			Cancel
		}

		private string m_prompt;
		private string[] m_runningApplications;
		private Choice m_response = Choice.None;

		public string Prompt
		{
			get { return m_prompt; }
		}

		public string[] RunningApplications
		{
			get { return m_runningApplications; }
		}

		public Choice Response
		{
			get { return m_response; }
			set { m_response = value; }
		}

		public PatcherEnsureNotRunningEventArgs(string prompt, string[] runningApplications)
		{
			m_prompt = prompt;
			m_runningApplications = runningApplications;
		}
	}
}
