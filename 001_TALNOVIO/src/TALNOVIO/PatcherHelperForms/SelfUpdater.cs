using System;

using TALNOVIO.Logging;
using TALNOVIO.Patcher;
using TALNOVIO.Utilities;

namespace TALNOVIO.PatcherHelperForms
{
	/// <summary>
	/// Updates a program through its own patcher. JustDownloadOrCheckInterrupted only fetches
	/// what is waiting (the patches are applied on a later run, after a restart);
	/// DownloadAndApplyUpdates applies them now. A progress form, when given, cancels the update
	/// through its CancelClicked; it stays open for its owner to close.
	/// </summary>
	public class SelfUpdater
	{
		public UpdateSelfResult UpdateSelf(Task task, TALNOVIO.Patcher.Patcher patcher, IProgressReportingForm progressForm)
		{
			EventHandler cancel = delegate { patcher.Cancel(); };
			if (progressForm != null)
			{
				progressForm.CancelClicked += cancel;
			}
			try
			{
				CheckForPatchesResult check = patcher.CheckForPatches();
				bool interrupted = !ArrayUtilities.IsNullOrEmpty(check.InterruptedPatches);
				bool available = !ArrayUtilities.IsNullOrEmpty(check.UnappliedPatches);
				if (!interrupted && !available)
				{
					return UpdateSelfResult.NoUpdateNeeded;
				}

				if (task == Task.DownloadAndApplyUpdates)
				{
					patcher.UpdateToLatest();
					return UpdateSelfResult.PatchAppliedRestartRequired;
				}

				if (available)
				{
					patcher.DownloadPatches(check.UnappliedPatches);
				}
				return UpdateSelfResult.PatchAvailable;
			}
			catch (OperationCanceledException)
			{
				return UpdateSelfResult.UserCanceled;
			}
			catch (Exception e)
			{
				Logger.LogAndSwallowException("The self update failed.", e);
				return UpdateSelfResult.Error;
			}
			finally
			{
				if (progressForm != null)
				{
					progressForm.CancelClicked -= cancel;
				}
			}
		}
	}
}
