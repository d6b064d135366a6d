namespace TALNOVIO.Patcher
{
	/// <summary>
	/// A warning from the patcher: the work went on, but the user may want to know.
	/// </summary>
	public class PatcherWarningEventArgs : PatcherEventArgs
	{
		private WarningTypeId m_warningId;
		private string m_text;

		public WarningTypeId WarningId
		{
			get { return m_warningId; }
		}

		public string Text
		{
			get { return m_text; }
		}

		public PatcherWarningEventArgs(WarningTypeId warningId, string text)
		{
			m_warningId = warningId;
			m_text = text;
		}
	}
}
