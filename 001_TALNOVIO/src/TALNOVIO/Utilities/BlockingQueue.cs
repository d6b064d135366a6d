using System.Collections.Generic;
using System.Threading;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// A queue whose Dequeue waits until an item is there.
	/// </summary>
	public class BlockingQueue<T>
	{
		private readonly Queue<T> m_queue = new Queue<T>();

		public void Enqueue(T item)
		{
			lock (m_queue)
			{
				m_queue.Enqueue(item);
				Monitor.Pulse(m_queue);
			}
		}

		public T Dequeue()
		{
			lock (m_queue)
			{
				while (m_queue.Count == 0)
				{
					Monitor.Wait(m_queue);
				}
				return m_queue.Dequeue();
			}
		}
	}
}
