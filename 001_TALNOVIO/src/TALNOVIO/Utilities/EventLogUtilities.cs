using System.Diagnostics;

namespace TALNOVIO.Utilities
{
    public static class EventLogUtilities
    {
        /// <summary>
        /// Logs an error to the Windows application error log.
        /// </summary>
        /// <param name="message"></param>
        public static void LogErrorToApplicationLog(string message)
        {
            // Source is set to the module name before writing. If that source is not registered,
            // WriteEntry tries to create it, which may need rights the process lacks.
            EventLog eventLog = new EventLog();
            eventLog.Source = SystemUtilities.GetModuleName();
            eventLog.WriteEntry(message, EventLogEntryType.Error);
        }
    }
}
