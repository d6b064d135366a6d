namespace TALNOVIO.Patcher
{
	/// <summary>
	/// An error from the patcher, with the id that identifies its kind.
	/// </summary>
	public class PatcherErrorEventArgs : PatcherEventArgs
	{
		private ErrorTypeId m_errorId;
		private string m_text;

		public ErrorTypeId ErrorId
		{
			get { return m_errorId; }
		}

		public string Text
		{
			get { return m_text; }
		}

		public PatcherErrorEventArgs(ErrorTypeId errorId, string text)
		{
			m_errorId = errorId;
			m_text = text;
		}
	}
}
