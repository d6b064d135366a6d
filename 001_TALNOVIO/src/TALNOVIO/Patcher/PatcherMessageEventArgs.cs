namespace TALNOVIO.Patcher
{
	/// <summary>
	/// An informational message from the patcher.
	/// </summary>
	public class PatcherMessageEventArgs : PatcherEventArgs
	{
		private string m_text;

		public string Text
		{
			get { return m_text; }
		}

		public PatcherMessageEventArgs(string text)
		{
			m_text = text;
		}
	}
}
