using System;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// Keeps a head and a tail of nested OperationStates; operations are begun and ended in stack
	/// order at the tail.
	/// </summary>
	public class OperationStateChain : IProgressNotifier
	{
		// Events
		public event ProgressEventHandler OperationBegin;
		public event ProgressEventHandler OperationEnd;
		public event ProgressEventHandler OperationProgressChanged;

		private OperationState m_headOperationProgress;
		public virtual OperationState HeadOperationProgress
		{
			get 
			{
				return m_headOperationProgress;
			}
		}

		protected OperationState m_tailOperationProgress;

		private bool m_isCancelAllowed;
		public virtual bool IsCancelAllowed
		{
			get 
			{
				return m_isCancelAllowed;
			}
			set 
			{
				if (m_isCancelAllowed != value) 
				{
					m_isCancelAllowed = value;
					this.OnIsCancelAllowedChanged ();
				}
			}
		}

		public virtual OperationState TailOperationProgress
		{
			get 
			{
				return m_tailOperationProgress;
			}
		}

		public OperationStateChain()
		{
			m_isCancelAllowed = true;
		}

		/// <summary>
		/// The new state is linked under the current tail and becomes the tail; if the
		/// OperationBegin handlers throw, it is ended again.
		/// </summary>
		public OperationState BeginOperation(OperationState operation)
		{
			OperationState progress = operation;

			// Subscribed before linking so that the Dirty set in BeginChildOperation is forwarded.
			progress.Changed += new EventHandler(SubOperationProgressChanged);

			if (m_headOperationProgress == null) 
			{
				m_headOperationProgress = operation;
				m_tailOperationProgress = operation;
			} 
			else 
			{
				m_tailOperationProgress.BeginChildOperation(progress);
				m_tailOperationProgress = progress;
			}

			try 
			{
				ProgressEventArgs args = new ProgressEventArgs(m_tailOperationProgress);
				DelegateUtilities.InvokeDelegate(OperationBegin, this, args);
				
				return progress;
			}
			catch(Exception) 
			{
				// Make sure we back out this operation, otherwise
				// we're left with a bum data structure.
				this.EndOperation();

				// REthrow the original exception so that the person doing the Begin can Try/Catch as
				// necessary
				throw;
			}
		}

		public OperationState BeginOperation(AsyncProgressUpdatingOperation owningOperation)
		{
			return this.BeginOperation(owningOperation, null);
		}

		public OperationState BeginOperation(AsyncProgressUpdatingOperation owningOperation, string operationName)
		{
			// The tail is passed as the parent, so the new state links under the current tail.
			return this.BeginOperation(
				new OperationState(
				operationName, 
				owningOperation, 
				m_tailOperationProgress,
				null
				)
				);
		}

		/// <summary>
		/// Pops the tail. OperationEnd handlers run first, and the finally blocks still unlink the
		/// state and stop its mapping if a handler throws.
		/// </summary>
		public void EndOperation()
		{
			if (m_tailOperationProgress != null) 
			{
				// Saved here because the tail field is reassigned below.
				OperationState endingProgress = m_tailOperationProgress;
				ProgressEventArgs args = new ProgressEventArgs(m_tailOperationProgress);

				try 
				{
					DelegateUtilities.InvokeDelegate(OperationEnd, this, args);
				} 
				finally 
				{
					try 
					{
						// Save off the destination to which we will be assigning the tail
						OperationState parent = m_tailOperationProgress.ParentOperation;
						
						// If we have only one node in the list, both the head and the tail
						// will be the same. 
						if (m_headOperationProgress == m_tailOperationProgress) 
						{
							m_headOperationProgress = null;
							m_tailOperationProgress = null;
						}

						// If the tail isn't it's own parent, we'll want to indicate
						// that the parent no longer has a child.
						if (parent != null) 
						{
							try 
							{
								parent.EndChildOperation();
							} 
							finally 
							{
								// If there are issues with updating the child/parent chain, we
								// still have to set the new tail so that we can recover and keep
								// going.
								m_tailOperationProgress = parent;
							}
						}
					} 
					finally 
					{
						// If there are issues completing the operation, we do the same
						// thing if any exceptions take place when indicating that the operation
						// is over.

						endingProgress.StopMappingProgress();
					}
				}
			} else 
			{
				// Throws when the chain is empty.
				throw new InvalidOperationException("There is no current operation to complete.  Did you call EndOperation too many times?");
			}
		}

		public void UpdateOperationProgress(OperationState progress, string progressContext, int progressPercent)
		{
			// Unlike the ProgressPercent setter, which clamps, this rejects out-of-range values.
			if (progressPercent < 0 || progressPercent > 100) 
			{
				throw new ArgumentException("Must be between 0 and 100 inclusive", "progressPercent");
			}

			// Suspending the notifications groups the two updates into one.
			progress.SuspendChangeNotifications();
			progress.ProgressPercent = progressPercent;
			progress.ProgressContext = progressContext;
			progress.ResumeChangeNotifications();
		}

		
		/// <summary>
		/// The call is compiled out in non-DEBUG builds.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		void ValidateProgressInfo(OperationState progress)
		{
			if (progress == null) 
			{
				throw new ArgumentNullException("progress");
			}

			// Walk the chain to look for the passed in progress instance
			OperationState head = this.HeadOperationProgress;
			while (head != null && head != progress) 
			{
				head = head.ChildOperation;
			}

			if (head != progress) 
			{
				throw new ArgumentException("Operation not found in current list of operation progresses");
			}
		}

		private void OnProgressChanged(OperationState operationProgress)
		{
			ProgressEventArgs args = new ProgressEventArgs(operationProgress);
			DelegateUtilities.InvokeDelegate(OperationProgressChanged, this, args);
		}

		/// <summary>
		/// Linear scan from the head; returns null when no node belongs to segmentOwner.
		/// </summary>
		public OperationState GetSegmentTop(AsyncProgressUpdatingOperation segmentOwner) 
		{
			OperationState headOperation = this.HeadOperationProgress;
			while (headOperation != null) 
			{
				if (headOperation.OwnerAsyncOperation == segmentOwner && headOperation.IsTopOfSegment) 
				{
					return headOperation;
				}

				headOperation = headOperation.ChildOperation;
			}

			return null;
		}

		public OperationState GetSegmentBottom(AsyncProgressUpdatingOperation segmentOwner) 
		{
			OperationState headOperation = this.HeadOperationProgress;
			while (headOperation != null) 
			{
				if (headOperation.OwnerAsyncOperation == segmentOwner && headOperation.IsBottomOfSegment) 
				{
					return headOperation;
				}

				headOperation = headOperation.ChildOperation;
			}

			return null;
		}

		#region Event Delegation 


		/// <summary>
		/// Sender must be an OperationState; the cast throws otherwise.
		/// </summary>
		private void SubOperationProgressChanged(object sender, EventArgs e)
		{
			OperationState progress = (OperationState)sender;
			DelegateUtilities.InvokeDelegate(OperationProgressChanged, this, new ProgressEventArgs(progress));
		}

		public event EventHandler IsCancelAllowedChanged;
		private void OnIsCancelAllowedChanged()
		{
			IsCancelAllowedChanged?.Invoke(this, EventArgs.Empty);
		}

		#endregion

	}
}
