using System;
using System.Collections.Generic;
using SharpBits.Base.Win32;

namespace SharpBits.Base
{
    /// <summary>
    /// The jobs BITS listed for one EnumJobs call, keyed by job id. The list does not follow later
    /// changes; callers enumerate again for a fresh one.
    /// </summary>
    public class BitsJobs : Dictionary<Guid, BitsJob>
    {
        internal BitsJobs(BitsManager manager, IEnumBackgroundCopyJobs jobList)
        {
            uint count;
            uint fetched;

            jobList.Reset();
            jobList.GetCount(out count);
            for (uint i = 0; i < count; i++)
            {
                IBackgroundCopyJob job;
                jobList.Next(1, out job, out fetched);

                // A job that went away between GetCount and Next comes back unfetched and is
                // skipped.
                if (fetched == 1)
                {
                    Guid id;
                    job.GetId(out id);
                    this[id] = new BitsJob(manager, job);
                }
            }
        }
    }
}
