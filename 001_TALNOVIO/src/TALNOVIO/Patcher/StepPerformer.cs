/*
 * Base for every patch step: each subclass performs its step and returns an inverse XML step, or
 * null when it has none. The rollback manifest builder prepends any non-null result. File-locked,
 * warning and message events from helpers are re-raised to this object's subscribers, with the
 * performer itself as the sender.
 */
using TALNOVIO.Patcher;
using TALNOVIO.Utilities;
using TALNOVIO.PatchShared;

namespace TALNOVIO.Patcher
{
	internal abstract class StepPerformer : AsyncProgressUpdatingOperation
	{
		public event FileLockedEventHandler FileLocked;
		public event WarningEventHandler Warning;
		public event MessageEventHandler Message;

		/// <summary>
		/// Every performer the factory creates receives null here.
		/// </summary>
		protected PatchApplier m_parentPatchApplier;

		public StepPerformer(PatchApplier parentApplier, OperationStateChain stateChain)
			: base(stateChain)
		{
			m_parentPatchApplier = parentApplier;
		}

		public abstract System.Xml.XmlNode GetRollbackStep();

		public abstract void Perform();

		protected void OnFileLocked(object sender, PatcherFileLockedEventArgs args)
		{
			// Skips raising the event when nobody has subscribed.
			if (this.FileLocked != null)
			{
				this.FileLocked(this, args);
			}
		}

		protected void OnMessage(object sender, PatcherMessageEventArgs args)
		{
			if (this.Message != null)
			{
				this.Message(this, args);
			}
		}

		protected void OnWarning(object sender, PatcherWarningEventArgs args)
		{
			if (this.Warning != null)
			{
				this.Warning(this, args);
			}
		}
	}
}
