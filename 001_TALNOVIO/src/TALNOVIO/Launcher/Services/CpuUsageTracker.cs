using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TALNOVIO.Utilities;

using Microsoft.Practices.ObjectBuilder;

namespace TALNOVIO.Launcher.Services
{
    /// <summary>
    /// Samples the busy fraction of each processor from NtQuerySystemInformation idle times on
    /// every poll. The kept samples are shared across all processors.
    /// </summary>
    class CpuUsageTracker
    {
        private Timer _timer = new Timer();
        /// <summary>
        /// Holds at most _maxSampleSize values, each from 0 to 1. Because processors are mixed, 10
        /// samples with 4 processors cover 2.5 polls.
        /// </summary>
        LinkedList<float> _samples = new LinkedList<float>();
        private int _maxSampleSize = 10;
        private int _cpuCount = 0;
        /// <summary>
        /// A FIFO holding one previous idle time per processor. Each read pops the head and pushes
        /// to the tail, so processor i's old value is at the head when processor i is read.
        /// </summary>
        LinkedList<long> _idleTimes = new LinkedList<long>();
        private int _maxIdleTimesSize = 12;
        private DateTime _lastQueryTime = DateTime.Now;

        /// <summary>
        /// Sets or gets whether the timer is enabled
        /// </summary>
        public bool Enabled
        {
            get { return _timer.Enabled; }
            set { _timer.Enabled = value; }
        }

        public TimeSpan PollingInterval
        {
            get { return TimeSpan.FromMilliseconds(_timer.Interval); }
            set { _timer.Interval = (int)value.TotalMilliseconds; }
        }

        private void AddToSamples(float valueToAdd)
        {
            if (_samples != null)
            {                
                if (_samples.Count >= _maxSampleSize)                  
                    _samples.RemoveFirst();

                _samples.AddLast(valueToAdd);
            }
        }

        /// <summary>
        /// Threshold is a 0-100 percentage, clamped and scaled to 0-1, so 25 becomes 0.25. Any
        /// sample at or above that value makes the result false.
        /// </summary>
        public bool AllProcessorsUnderThreshold(float Threshold)
        {
            const float MAX_CPU_THRESHOLD = 1.0f; // this equals to 100%

            // Get threshold relative to max-possible threshold
            // The range for both Threshold and MAX_CPU_THRESHOLD is from 0 to 1
            // Therefore, we need to normalize to 0 and 1 because the give Threshold value
            //  may be from 0 to 100
            // Threshold values are supplied in a 0-100 range, but the samples are all 
            //  stored as a percentage of MAX_CPU_THRESHOLD
            float normalizedThreshold = Threshold;

            // normalize to max value
            normalizedThreshold = Math.Min(Threshold, 100);

            // normalize to non-negative
            normalizedThreshold = Math.Max(normalizedThreshold, 0);

            // finally, normalize to MAX_CPU_THRESHOLD
            normalizedThreshold /= (100 / MAX_CPU_THRESHOLD);

            foreach (float f in _samples)
            {
                float sample = (float)f;
                if (sample >= normalizedThreshold)
                    return false;
            }

            // If _samples does not have enough samples, assume false
            if (_samples.Count > 0)
                return true;
            else
                return false;                
        }

        private void PushToIdleTimes(long valueToAdd)
        {
            if (_idleTimes != null)
            {
                // The FIFO is capped at one entry per processor. It falls back to 12 entries only
                // when the processor count is zero.
                if (_cpuCount > 0)
                {
                    if (_idleTimes.Count >= _cpuCount)                  
                        _idleTimes.RemoveFirst();
                }
                else
                {
                    if (_idleTimes.Count >= _maxIdleTimesSize)                  
                        _idleTimes.RemoveFirst();
                }

                _idleTimes.AddLast(valueToAdd);
            }
        }

        private long PopFromIdleTimes()
        {
            // Returns -1 when the FIFO is empty.
            long retVal = -1;
            if (_idleTimes.Count > 0)
            {
                retVal = _idleTimes.First.Value;
                _idleTimes.RemoveFirst();
            }

            return retVal;
        }

        [InjectionConstructor]
        public CpuUsageTracker()           
        {
            // NtQuerySystemInformation call for the number of processors
            int sysapiSize = Marshal.SizeOf(typeof(Win32.SYSTEM_BASIC_INFORMATION));
            int returnSizeValue = 0;
            IntPtr sysapiData = Marshal.AllocHGlobal(sysapiSize);
            Win32.NtQuerySystemInformation(Win32.SystemBasicInformation, sysapiData,
                sysapiSize, out returnSizeValue);
            Win32.SYSTEM_BASIC_INFORMATION sysinfobasic = Marshal.PtrToStructure(sysapiData,
                typeof(Win32.SYSTEM_BASIC_INFORMATION)) as Win32.SYSTEM_BASIC_INFORMATION;  
          
            _cpuCount = sysinfobasic.NumberOfProcessors;
            _maxSampleSize = 10;

            // Set polling interval to 2 seconds
            PollingInterval = TimeSpan.FromMilliseconds(2000);

            _timer.Tick += new EventHandler(_timer_Tick);
            
            // Fire the first event manually
            _timer_Tick(this, EventArgs.Empty);           
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            //
            // NtQuerySystemInformation call for the processor performance information
            //
            int sysapiSize = Marshal.SizeOf(typeof(Win32.SYSTEM_PROCESSOR_PERFORMANCE_INFORMATION));
            // Room is allocated for _cpuCount structures laid out back to back, and each one is
            // read at index * sysapiSize.
            int accountednumbersize = (sysapiSize * _cpuCount);
            int returnSizeValue = 0;
            IntPtr sysapiData = Marshal.AllocHGlobal(accountednumbersize);
            Win32.NtQuerySystemInformation(Win32.SystemProcessorPerformanceInformation, sysapiData,
                accountednumbersize, out returnSizeValue);

            // Calculate how much time has elapsed since last query
            TimeSpan queryInterval = DateTime.Now - _lastQueryTime;
            _lastQueryTime = DateTime.Now;

            long idletime = 0;

            int index = 0;
            for (index = 0; index < _cpuCount; index++)
            {   
                IntPtr systemProcessorPerfDataPointer = new IntPtr((long)sysapiData + (index * sysapiSize));
                Win32.SYSTEM_PROCESSOR_PERFORMANCE_INFORMATION systemProcessorPerfData =
                        Marshal.PtrToStructure(systemProcessorPerfDataPointer,
                            typeof(Win32.SYSTEM_PROCESSOR_PERFORMANCE_INFORMATION)) as Win32.SYSTEM_PROCESSOR_PERFORMANCE_INFORMATION;


                idletime = systemProcessorPerfData.IdleTime;

                long oldValIdleTime = 0;

                // Until every processor has a stored value, readings are only stored.
                if (_idleTimes.Count < _cpuCount)
                {
                    this.PushToIdleTimes(idletime);
                    continue;
                }
                else
                {
                    oldValIdleTime = PopFromIdleTimes();

                    // Differences
                    if (idletime != 0)
                    {
                        long diffIdleTime = idletime - oldValIdleTime;

                        // This is a float representing idle processor time relative to previous time
                        //  (which idle time was sampled from as well)
                        float idlePercent = (float)diffIdleTime / queryInterval.Ticks;                    

                        // Get the processor active time relative to the last sampled time
                        float cpuActive = 1.0f - idlePercent;

                        // normalize to max value
                        cpuActive = Math.Min(cpuActive, 1.0f);

                        // normalize to non-negative
                        cpuActive = Math.Max(cpuActive, 0.0f);
                        
                        AddToSamples(cpuActive);
                    }
                    PushToIdleTimes(idletime);
                }
            }
            Marshal.FreeHGlobal(sysapiData);
        }
    }
}
