/*
 * A queue of byte arrays of one size that hands buffers out and takes them back. It starts with
 * the initial number of buffers and adds more when a grab finds it empty. All three methods lock
 * the pool object.
 */
using System;
using System.Collections.Generic;

namespace PeldeFen
{
  public class BufferPool
  {
    private int _bufferSize;

    public int BufferSize
    {
      get
      {
        return _bufferSize;
      }
    }

    private int _poolSize;

    public int PoolSize
    {
      get
      {
        return _poolSize;
      }
    }

    private float _autoPoolGrowthFactor;

    public float AutoPoolGrowthFactor
    {
      get
      {
        return _autoPoolGrowthFactor;
      }
    }

    private Queue<byte[]> _buffers = new Queue<byte[]>();

    public BufferPool(
      int bufferSize,
      int initialPoolSize,
      float autoPoolGrowthFactor)
    {
      _bufferSize = bufferSize;
      _poolSize = initialPoolSize;
      _autoPoolGrowthFactor = autoPoolGrowthFactor;

      for (int i = 0; i < PoolSize; i++)
      {
        _buffers.Enqueue(new byte[BufferSize]);
      }
    }

    public byte[] GrabBuffer()
    {
      byte[] returnableBuffer = null;

      lock (this)
      {
        if (_buffers.Count == 0)
        {
          // Growth is based on PoolSize, which growth itself never updates. For example, size 4
          // and factor 0.5 give 6, so 2 buffers are added.
          int newPoolSize = (int)(PoolSize * AutoPoolGrowthFactor) + PoolSize;

          // Guarantees at least one new buffer. For example, factor 0 with size 4 gives 5, adding
          // one.
          newPoolSize = Math.Max(newPoolSize, PoolSize + 1);

          GrowBufferCount(newPoolSize - PoolSize);
        }

        returnableBuffer = _buffers.Dequeue();
      }

      return returnableBuffer;
    }

    public void ReplaceBuffer(byte[] buffer)
    {
      lock (this)
      {
        // Returned arrays are queued as they are, with no check of their length.
        _buffers.Enqueue(buffer);
      }
    }

    public void GrowBufferCount(int additionalBufferCount)
    {
      lock (this)
      {
        for (int i = 0; i < additionalBufferCount; i++)
        {
          _buffers.Enqueue(new byte[BufferSize]);
        }
      }
    }
  }
}
