/*
 * Holds one step of a progress chain: a node with parent and child links, the operation that owns
 * it, a start time, and progress values that clamp their input and set Dirty, which raises Changed
 * through the base class. An OperationStateChain links states through BeginChildOperation and
 * EndChildOperation, and it calls StopMappingProgress as each state ends. A state can mirror
 * another state's percent into a range of its own. StartMappingProgress subscribes to the watched
 * state's Changed, or first waits for a sub-operation's OperationBegin, and
 * MapNextChildOperationProgress holds that mapping back until the next child is attached.
 */
using System;

namespace TALNOVIO.Utilities
{
	public class OperationState : BaseObservable
	{
		/// <summary>
		/// Builds a state of type Unknown by passing everything to the full constructor.
		/// </summary>
		public OperationState(string operationName, AsyncProgressUpdatingOperation ownerAsyncOperation, OperationState parentOperation, OperationState childOperation) : this (OperationType.Unknown, operationName, ownerAsyncOperation, parentOperation, childOperation)
		{
		}

		private OperationType m_operationType;
		public OperationType OperationType
		{
			get 
			{
				return m_operationType;
			}
		}

		/// <summary>
		/// An explicitly set remaining time; while it is null, SecondsRemaining works it out from
		/// TotalEstimatedSeconds.
		/// </summary>
		private double? m_secondsRemaining;
		
		private AsyncProgressUpdatingOperation m_ownerAsyncOperation;
		public AsyncProgressUpdatingOperation OwnerAsyncOperation
		{
			get 
			{
				return m_ownerAsyncOperation;
			}
		}

		/// <summary>
		/// Set at construction and by ResetStartTime; ElapsedTime counts from it.
		/// </summary>
		private DateTime m_startTime;
		public DateTime StartTime
		{
			get 
			{
				return m_startTime;
			}
		}

		protected int m_progress_percent;
		public int ProgressPercent
		{
			get 
			{ 
				lock(this) 
				{
					return m_progress_percent; 
				} 
			}
			// The equality test uses the unclamped value, so setting 150 while the percent is
			// already 100 still clamps to 100 and marks the state dirty. Changed is raised after
			// this state's lock is released.
			set 
			{
				bool notify = false;
				lock(this) 
				{
					if (m_progress_percent != value) 
					{
						m_progress_percent = value;
						m_progress_percent = Math.Max(0, m_progress_percent);
						m_progress_percent = Math.Min(100, m_progress_percent);
						notify = true;
					}
				}

				if (notify) 
				{
					Dirty = true;
				}
			}
		}
		
		protected OperationState m_parentOperation;
		public OperationState ParentOperation
		{
			get 
			{
				return m_parentOperation;
			}
		}

		protected OperationState m_childOperation;
		public OperationState ChildOperation
		{
			get
			{
				return m_childOperation;
			}
		}

		/// <summary>
		/// Follows parent links to the first state of the chain, and returns this state when it has
		/// no parent.
		/// </summary>
		public OperationState GetHeadOperation() 
		{
			OperationState state = this;
			while (state.ParentOperation != null) 
			{
				state = state.ParentOperation;
			}

			return state;
		}

		public OperationState GetTailOperation() 
		{
			OperationState state = this;
			while (state.ChildOperation != null) 
			{
				state = state.ChildOperation;
			}

			return state;
		}

		/// <summary>
		/// Starts at the parent, so this state itself is never returned; the result is null when no
		/// ancestor has the type.
		/// </summary>
		public OperationState FindAncestorOfType(OperationType operationType) 
		{
			OperationState state = ParentOperation;
			while (state != null && state.OperationType != operationType) 
			{
				state = state.ParentOperation;
			}

			return state;
		}

		/// <summary>
		/// Starts at the child and follows child links, returning null when no descendant has the
		/// type.
		/// </summary>
		public OperationState FindDescendentOfType(OperationType operationType) 
		{
			OperationState state = ChildOperation;
			while (state != null && state.OperationType != operationType) 
			{
				state = state.ChildOperation;
			}

			return state;
		}

		public bool IsRootOfChain
		{
			get 
			{
				return m_parentOperation == null;
			}
		}

		public bool IsTailOfChain
		{
			get 
			{
				return m_childOperation == null;
			}
		}

		/// <summary>
		/// A segment is a run of linked states with the same owner; for owners A, A, B the tops are
		/// the first A and B.
		/// </summary>
		public bool IsTopOfSegment
		{
			get 
			{
				// I'm the top element if:
				// 1) I don't have a parent
				// OR
				// 2) My parent has a different owning operation
				if (m_parentOperation == null) 
				{
					return true;
				} 
				else 
				{
					if (m_parentOperation.OwnerAsyncOperation != this.OwnerAsyncOperation) 
					{
						return true;
					}

					return false;
				}
			}
		}
	
		/// <summary>
		/// For owners A, A, B the bottoms are the second A and B, so a one-state segment is both
		/// top and bottom.
		/// </summary>
		public bool IsBottomOfSegment
		{
			get 
			{
				// I'm the bottom element of a segment if:
				// 1) I don't have a child
				// OR
				// 2) My child has a different owning operation
				if (m_childOperation == null) 
				{
					return true;
				} 
				else 
				{
					if (m_childOperation.OwnerAsyncOperation != this.OwnerAsyncOperation) 
					{
						return true;
					}

					return false;
				}
			}
		}

		public double? TotalEstimatedSeconds 
		{
			get 
			{
				lock (this) 
				{
					return m_total_estimated_seconds;
				}
			}
			// A negative estimate is stored as 0 and null is kept as is; setting -3 over a current
			// 0 counts as a change, stores 0 and still marks the state dirty.
			set 
			{
				bool notify = false;
			
				lock(this) 
				{
					if (m_total_estimated_seconds != value) 
					{
						if (value.HasValue) 
						{
							m_total_estimated_seconds = Math.Max(0, value.Value);
						} else 
						{
							m_total_estimated_seconds = value;
						}
						notify = true;
					}
				}
			
				if (notify) 
				{
					Dirty = true;
				}
			}
		}

		protected double? m_total_estimated_seconds;
		/// <summary>
		/// With no explicit value set, the getter works one out: a 10 second estimate after 4
		/// elapsed seconds gives 6, and it never goes below 0.
		/// </summary>
		public double? SecondsRemaining
		{
			get 
			{
				lock(this) 
				{
					if (m_secondsRemaining == null && TotalEstimatedSeconds != null)
					{
						// Auto calculate the remaining seconds
						return Math.Max(0, TotalEstimatedSeconds.Value - ElapsedTime.TotalSeconds);
					} else 
					{
						return m_secondsRemaining;
					}
				}
			}
			set 
			{
				bool notify = true;
			
				lock(this) 
				{
					if (m_secondsRemaining != value) 
					{
						if (value.HasValue) 
						{
							m_secondsRemaining = Math.Max(0, value.Value);
						} else 
						{
							m_secondsRemaining = value;
						}
						notify = true;
					}
				}
			
				if (notify) 
				{
					Dirty = true;
				}
			}
		}

		/// <summary>
		/// Measured on the local clock from StartTime, so ResetStartTime restarts it.
		/// </summary>
		public TimeSpan ElapsedTime 
		{
			get 
			{
				return DateTime.Now - this.StartTime;
			}
		}

		protected string m_operationName;
		public string OperationName
		{
			get 
			{
				return m_operationName;
			}
			set 
			{
				if (m_operationName != value) 
				{
					m_operationName = value;
					Dirty = true;
				}
			}
		}

		protected TimeSpan m_elapsed_time;
		protected string m_progressContext;
		public string ProgressContext
		{
			get 
			{
				return m_progressContext; 
			}
			set 
			{
				if (m_progressContext != value) 
				{
					m_progressContext = value;
					Dirty = true;
				}
			}
		}

		/// <summary>
		/// Set by the owner's Cancel down the chain and read by CancelRequested; setting it does
		/// not mark the state dirty.
		/// </summary>
		private  bool m_cancelOperation;
		public bool CancelOperation 
		{
			get 
			{
				return m_cancelOperation;
			}
			set 
			{
				m_cancelOperation = value;
			}
		}

		/// <summary>
		/// Set by MapNextChildOperationProgress and used once by BeginChildOperation, which then
		/// maps the new child into the stored range.
		/// </summary>
		protected bool  m_mappingNextChildOperationProgress;
		/// <summary>
		/// Both are -1 while no range is mapped; StopMappingProgress sets them back to -1.
		/// </summary>
		protected int m_mappedPercentageRangeBegin = -1;
		protected int m_mappedPercentageRangeEnd = -1;

		protected bool m_isProgressMapped;
		
		/// <summary>
		/// Stores the links as given and leaves the parent's and child's own links unchanged.
		/// </summary>
		public OperationState(OperationType operationType, string operationName, AsyncProgressUpdatingOperation ownerAsyncOperation, OperationState parentOperation, OperationState childOperation)
		{
			m_operationType = operationType;
			m_operationName = operationName;
			m_parentOperation = parentOperation;
			m_childOperation = childOperation;
			m_startTime = DateTime.Now;
			m_ownerAsyncOperation = ownerAsyncOperation;
		}

		/// <summary>
		/// Lets a caller leave setup time out of ElapsedTime and SecondsRemaining, as the hash
		/// calculator does after opening its file.
		/// </summary>
		public void ResetStartTime() 
		{
			m_startTime = DateTime.Now;
		}
			

		/// <summary>
		/// Only one child can be attached at a time; the current child must be ended before another
		/// can begin.
		/// </summary>
		public void BeginChildOperation(OperationState child)
		{
			if (m_childOperation != null) 
			{
				throw new InvalidOperationException("This operation already has a child operation.  You must call CompleteChildOperation before you can begin another child operation.");
			}

			m_childOperation = child;
			try 
			{
				Dirty = true;

				// A pending request from MapNextChildOperationProgress is cleared before the
				// mapping starts, so it applies to this child only.
				if (m_mappingNextChildOperationProgress) 
				{
					m_mappingNextChildOperationProgress = false;
					StartMappingProgress(child, m_mappedPercentageRangeBegin, m_mappedPercentageRangeEnd);
				}
			} catch(Exception) 
			{
				// On any failure the child is detached again, so the links are not left half made,
				// and the exception is rethrown.
				EndChildOperation();
				throw;
			}
		}

		/// <summary>
		/// Throws when no child is attached, so each BeginChildOperation must be paired with
		/// exactly one call to this method.
		/// </summary>
		public void EndChildOperation()
		{
			if (m_childOperation == null)
			{
				throw new InvalidOperationException("This operation does not have a child operation to end.  Did you call EndChildOperation too many times?");
			}

			m_childOperation = null;
			Dirty = true;
		}

		public override string ToString()
		{
			return this.OperationName + " : (" + ProgressContext + ") : " + ProgressPercent.ToString() + "%";
		}

		protected AsyncProgressUpdatingOperation m_watchedAsyncOperation;
		protected OperationState m_watchedOperationState;

		/// <summary>
		/// If the sub-operation has no top state yet, this waits for its OperationBegin; otherwise
		/// it maps onto that top state at once. Either way this state shows beginPercentage right
		/// away.
		/// </summary>
		public virtual void StartMappingProgress(AsyncProgressUpdatingOperation subOperation, int beginPercentage, int endPercentage) 
		{
			m_watchedAsyncOperation = subOperation;

			m_mappedPercentageRangeBegin = beginPercentage;
			m_mappedPercentageRangeEnd = endPercentage;
			
			this.ProgressPercent = beginPercentage;

			if (m_watchedAsyncOperation.TopOperationProgress == null) 
			{
				m_watchedAsyncOperation.OperationBegin += new ProgressEventHandler(this.m_watchedAsyncOperation_OperationBegin);
			}
			else
			{
				StartMappingProgress(m_watchedAsyncOperation.TopOperationProgress, beginPercentage, endPercentage);
			}
		}

		/// <summary>
		/// Every Changed of the watched state recomputes this state's percent in
		/// m_watchedOperationState_Changed.
		/// </summary>
		public virtual void StartMappingProgress(OperationState progressInfo, int beginPercentage, int endPercentage) 
		{
			m_watchedOperationState = progressInfo;

			m_mappedPercentageRangeBegin = beginPercentage;
			m_mappedPercentageRangeEnd = endPercentage;
			
			this.ProgressPercent = beginPercentage;

			m_watchedOperationState.Changed += new EventHandler (this.m_watchedOperationState_Changed);
		}

		/// <summary>
		/// Only stores the range; the mapping starts when BeginChildOperation attaches the next
		/// child.
		/// </summary>
		public virtual void MapNextChildOperationProgress(int beginPercentage, int endPercentage)
		{
			if (ChildOperation != null) 
			{
				throw new InvalidOperationException("Cannot ask to map the next child operation if there is already a child operation.");
			}

			m_mappedPercentageRangeBegin = beginPercentage;
			m_mappedPercentageRangeEnd = endPercentage;
			m_mappingNextChildOperationProgress = true;
		}
		
		/// <summary>
		/// Run by the chain's EndOperation as each state ends. Removing a newly built delegate
		/// works because delegate equality compares target and method.
		/// </summary>
		public virtual void StopMappingProgress() 
		{
			m_mappingNextChildOperationProgress = false;
			m_isProgressMapped = false;

			m_mappedPercentageRangeBegin = -1;
			m_mappedPercentageRangeEnd = -1;

			if (m_watchedOperationState != null) 
			{
				m_watchedOperationState.Changed -= new EventHandler (this.m_watchedOperationState_Changed);
				m_watchedOperationState = null;
			}

			if (m_watchedAsyncOperation != null)
			{
				m_watchedAsyncOperation.OperationBegin -= new ProgressEventHandler(this.m_watchedAsyncOperation_OperationBegin);
				m_watchedAsyncOperation = null;
			}
		}

		/// <summary>
		/// Maps the watched percent into this state's range: with a range of 20 to 60 and the
		/// watched state at 50%, the result is 20 + (int)(40 * 0.5) = 40. The cast truncates toward
		/// the range's start.
		/// </summary>
		protected virtual void m_watchedOperationState_Changed(object sender, EventArgs e)
		{
			OperationState progress = (OperationState)sender;

			float mappedRange = m_mappedPercentageRangeEnd - m_mappedPercentageRangeBegin;
			float mappedProgress = progress.ProgressPercent / 100.0f;

			this.ProgressPercent = m_mappedPercentageRangeBegin + (int)(mappedRange * mappedProgress);
		}

		/// <summary>
		/// Unsubscribes first so that it runs only once, then maps onto the watched operation's top
		/// state using the stored range.
		/// </summary>
		protected virtual void m_watchedAsyncOperation_OperationBegin(object sender, ProgressEventArgs args)
		{
			m_watchedAsyncOperation.OperationBegin -= new ProgressEventHandler(this.m_watchedAsyncOperation_OperationBegin);
			
			StartMappingProgress(m_watchedAsyncOperation.TopOperationProgress, m_mappedPercentageRangeBegin, m_mappedPercentageRangeEnd);
		}
	}
}
