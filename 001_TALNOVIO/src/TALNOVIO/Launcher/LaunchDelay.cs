/*
 * Waits a fixed number of milliseconds as a cancellable operation that reports progress. It runs
 * synchronously through Delay, or asynchronously through BeginDelay followed by EndDelay. Both
 * paths run InternalDelay, which registers an operation state, polls the clock every millisecond
 * while updating ProgressPercent, and ends the operation in a finally block.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher
{
	public class LaunchDelay : AsyncProgressUpdatingOperation
	{
		protected delegate bool DelayDelegate( );


		int m_delayInMilliseconds = 0;

		public LaunchDelay( int delayInMilliseconds )
			: base( null )
		{
			m_delayInMilliseconds = delayInMilliseconds;
		}
		

		public bool EndDelay ( IAsyncResult result )
		{
			return ( bool ) EndAsynchronousCall ( result );
		}

		public bool EndDelay ( )
		{
			return EndDelay ( CurrentlyExecutingAsyncResult );
		}

		public IAsyncResult BeginDelay( )
		{
			return Start ( new DelayDelegate( InternalDelay ), new object[ 0 ] );
		}

		public bool Delay()
		{
			return ( bool ) StartSynchronous ( new DelayDelegate ( InternalDelay ), new object[ 0 ] );
		}
		
		protected bool InternalDelay()
		{
			OperationState state = BeginOperation ( new OperationState ( OperationType.DelayProcess, "DelayProcess", this, TailOperationProgress, null ) );

			try
			{
				int progress = 0;
				DateTime startTime = DateTime.Now;
				DateTime endTime = startTime.AddMilliseconds( m_delayInMilliseconds );

				TimeSpan totalTime = endTime.Subtract( DateTime.Now );
				// The loop runs while elapsed time is below the delay and no cancel is requested.
				// For a 2000 ms delay with 500 ms remaining, progress is (2000-500)/2000*100 = 75,
				// and any overshoot past the end is clamped to 100.
				while( m_delayInMilliseconds - totalTime.TotalMilliseconds < m_delayInMilliseconds && false == CancelRequested )
				{
					totalTime = endTime.Subtract( DateTime.Now );

					progress = ( int )(( m_delayInMilliseconds - totalTime.TotalMilliseconds ) / m_delayInMilliseconds * 100 );
					if( progress <= 100 && progress >= 0 )
					{
						state.ProgressPercent = progress;
					}
					else
					{
						state.ProgressPercent = 100;
					}

					Thread.Sleep( 1 );
				}

				// Returns true whether the wait finished or was cancelled.
				return true;
			}
			finally
			{
				EndOperation();
			}
		}
	}
}
