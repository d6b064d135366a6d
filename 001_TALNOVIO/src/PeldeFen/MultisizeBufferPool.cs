/*
 * Keeps BufferPool instances sorted by buffer size and serves each request from the smallest pool
 * whose buffers are large enough, creating larger pools on demand. Returned buffers are routed by
 * their length the same way. Every public member locks this object, and each pool also locks
 * itself.
 */
using System;
using System.Collections.Generic;

namespace PeldeFen
{
  public class MultisizeBufferPool
  {
    public MultisizeBufferPool()
    {
    }

    public float BufferCountGrowthFactor
    {
      get
      {
        lock (this)
        {
          return _bufferCountGrowthFactor;
        }
      }
      set
      {
        lock (this)
        {
          _bufferCountGrowthFactor = value;
        }
      }
    }

    public float BufferSizeGrowthFactor
    {
      get
      {
        lock (this)
        {
          return _bufferSizeGrowthFactor;
        }
      }
      set
      {
        lock (this)
        {
          _bufferSizeGrowthFactor = value;
        }
      }
    }

    public void GrowBufferCount(int bufferSize, int additionalBufferCount)
    {
      lock (this)
      {
        BufferPool bufferPool = null;
        if (_bufferPools.TryGetValue(bufferSize, out bufferPool))
        {
          // Found a bufferPool that already exists, grow it's buffer count.
          bufferPool.GrowBufferCount(additionalBufferCount);
        }
        else
        {
          // Didn't find one? Create a new one
          BufferPool newBufferPool = new BufferPool(
              bufferSize,
              additionalBufferCount,
              BufferCountGrowthFactor);

          // The key here is the caller's exact size, so it need not follow the growth sequence
          // used by _GetBufferPoolByBufferSize.
          _bufferPools.Add(bufferSize, newBufferPool);
        }
      }
    }

    public byte[] GrabBuffer(int bufferSize)
    {
      byte[] returnableBuffer = null;

      lock (this)
      {
        returnableBuffer = _GetBufferPoolByBufferSize(bufferSize).GrabBuffer();
      }

      return returnableBuffer;
    }

    public void ReplaceBuffer(byte[] buffer)
    {
      lock (this)
      {
        _GetBufferPoolByBufferSize(buffer.Length).ReplaceBuffer(buffer);
      }
    }

    private BufferPool _GetBufferPoolByBufferSize(int bufferSize)
    {
      // passed buffer size is larger than this bufferPool, move to next bufferPool
      int lastBufferSize = 0;
      int lastBufferPoolSize = 0;
      // SortedList enumerates keys in ascending order, so the first match is the smallest fitting
      // pool.
      foreach (KeyValuePair<int, BufferPool> i in _bufferPools)
      {
        if (i.Value.BufferSize >= bufferSize)
        {
          return i.Value;
        }
        else
        {
          lastBufferSize = i.Value.BufferSize;
          lastBufferPoolSize = i.Value.PoolSize;
        }
      }

      // The new size is the largest existing size times one plus the factor. The new pool is given
      // the PoolSize of that largest pool, or zero if there are no pools.
      int newBufferSize =
          (int)(lastBufferSize * BufferSizeGrowthFactor) + lastBufferSize;

      newBufferSize = Math.Max(newBufferSize, lastBufferSize + 1);

      BufferPool newPool = new BufferPool(
          newBufferSize,
          lastBufferPoolSize,
          BufferCountGrowthFactor);

      _bufferPools.Add(newPool.BufferSize, newPool);

      // Recursion repeats until a pool fits. From an empty set with factor 1, a request for 100
      // bytes creates pools of 1, 2, 4, up to 128, each with zero buffers, so the first grab adds
      // one buffer.
      return _GetBufferPoolByBufferSize(bufferSize);
    }

    private SortedList<
        int,
        BufferPool> _bufferPools = new SortedList<int, BufferPool>();

    private float _bufferCountGrowthFactor = 1.0f;
    private float _bufferSizeGrowthFactor = 1.0f;
  }
}
