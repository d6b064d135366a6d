using System;
using System.Collections.Generic;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// An operation state measured in bytes (and files): the percent, the average speed over the
	/// last NumberOfSpeedAveragesRemembered seconds and the seconds remaining follow from the byte
	/// counts.
	/// </summary>
	public class ThroughputOperationState : OperationState
	{
		/// <summary>
		/// One reading of the byte count, taken at most every MillisecondsBetweenSpeedCalculations.
		/// </summary>
		struct SpeedSample
		{
			public DateTime Time;
			public long Bytes;
		}

		private long? m_bytesTotal;
		private long m_bytesProcessed;
		private int m_filesTotal;
		private int m_filesProcessed;
		private long? m_averageBytesPerSecond;
		private readonly Queue<SpeedSample> m_speedSamples = new Queue<SpeedSample>();
		private SpeedSample m_lastSpeedSample;

		public ThroughputOperationState(string operationName, AsyncProgressUpdatingOperation ownerAsyncOperation, OperationState parentOperation, OperationState childOperation)
			: this(OperationType.Unknown, operationName, ownerAsyncOperation, parentOperation, childOperation)
		{
		}

		public ThroughputOperationState(OperationType operationType, string operationName, AsyncProgressUpdatingOperation ownerAsyncOperation, OperationState parentOperation, OperationState childOperation)
			: base(operationType, operationName, ownerAsyncOperation, parentOperation, childOperation)
		{
		}

		/// <summary>
		/// Null while the total is not known (the percent then stays where it is).
		/// </summary>
		public long? BytesTotal
		{
			get { lock (this) { return m_bytesTotal; } }
			set
			{
				lock (this)
				{
					m_bytesTotal = value;
				}
				RefreshCalculatedValues();
			}
		}

		public long BytesProcessed
		{
			get { lock (this) { return m_bytesProcessed; } }
			set
			{
				lock (this)
				{
					m_bytesProcessed = value;
				}
				RefreshCalculatedValues();
			}
		}

		public int FilesTotal
		{
			get { return m_filesTotal; }
			set
			{
				m_filesTotal = value;
				Dirty = true;
			}
		}

		public int FilesProcessed
		{
			get { return m_filesProcessed; }
			set
			{
				m_filesProcessed = value;
				Dirty = true;
			}
		}

		/// <summary>
		/// Null until two readings of the byte count lie at least a speed interval apart.
		/// </summary>
		public long? AverageBytesPerSecond
		{
			get { lock (this) { return m_averageBytesPerSecond; } }
		}

		/// <summary>
		/// Works out the percent, the average speed and the seconds remaining from the byte counts,
		/// then sends one change notification.
		/// </summary>
		protected void RefreshCalculatedValues()
		{
			SuspendChangeNotifications();
			try
			{
				long total, processed;
				lock (this)
				{
					total = m_bytesTotal ?? 0;
					processed = m_bytesProcessed;

					DateTime now = DateTime.Now;
					// A count that went down starts the measurement again.
					if (m_speedSamples.Count > 0 && processed < m_lastSpeedSample.Bytes)
					{
						m_speedSamples.Clear();
						m_averageBytesPerSecond = null;
					}
					if (m_speedSamples.Count == 0 || (now - m_lastSpeedSample.Time).TotalMilliseconds >= Constants.MillisecondsBetweenSpeedCalculations)
					{
						m_lastSpeedSample.Time = now;
						m_lastSpeedSample.Bytes = processed;
						m_speedSamples.Enqueue(m_lastSpeedSample);
						while (m_speedSamples.Count > Constants.NumberOfSpeedAveragesRemembered + 1)
						{
							m_speedSamples.Dequeue();
						}
						SpeedSample first = m_speedSamples.Peek();
						double seconds = (now - first.Time).TotalSeconds;
						if (m_speedSamples.Count > 1 && seconds > 0)
						{
							m_averageBytesPerSecond = (long)((processed - first.Bytes) / seconds);
						}
					}
				}

				if (total > 0)
				{
					ProgressPercent = (int)(Math.Min(processed, total) * 100 / total);
					long? speed = AverageBytesPerSecond;
					if (speed.HasValue && speed.Value > 0)
					{
						SecondsRemaining = (double)Math.Max(0, total - processed) / speed.Value;
					}
				}
				Dirty = true;
			}
			finally
			{
				ResumeChangeNotifications();
			}
		}
	}
}
