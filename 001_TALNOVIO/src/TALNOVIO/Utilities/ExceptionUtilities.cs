using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using TALNOVIO.Utilities;

namespace TALNOVIO.Utilities
{
    public static class ExceptionUtilities
    {
        /// <summary>
        /// We have to do this to preserve the stack trace of an exception which we are
        /// rethrowing. This essentially forces the stack trace of the parameter to be
        /// "cached", which prevents the CLR from overwriting this when we rethrow.
        /// </summary>
        /// <param name="exception"></param>
        public static void RestoreStackTraceForDelayedRethrow(Exception exception)
        {
            // Writes private fields of Exception by reflection. The current trace is stored as the
            // remote trace, so it is kept when the exception is thrown again. If either field is
            // absent in the runtime, GetField returns null and SetValue throws.
            FieldInfo remoteStackTraceField = typeof(Exception).GetField("_remoteStackTraceString", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo stackTraceField = typeof(Exception).GetField("_stackTraceString", BindingFlags.NonPublic | BindingFlags.Instance);

            remoteStackTraceField.SetValue(exception, exception.StackTrace + Environment.NewLine + "<--Saving Stack Frame-->" + Environment.NewLine);
            stackTraceField.SetValue(exception, null);
        }

        public static Exception StripTargetInvocationExceptions(TargetInvocationException outerException)
        {
            Exception ret = outerException.InnerException;
            // Unwraps any depth of nested TargetInvocationException. The result is null when the
            // chain ends without another kind of exception.
            while (ret != null && ret is TargetInvocationException)
            {
                ret = ret.InnerException;
            }
            return ret;
        }

        public static string GetAllInnerExceptionMessages(Exception exception, bool includeTopLevelMessage, int startingIndentLevel, int indentAmountPerLevel)
        {
            // Each message is indented indentAmountPerLevel deeper than the one before it. For
            // example, with start 0 and step 2, the levels are 0, 2, 4.
            StringBuilder returnValue = new StringBuilder();
            int currentIndentLevel = startingIndentLevel;

            Exception currentException = exception;
            if (!includeTopLevelMessage)
            {
                currentException = exception.InnerException;
            }
            while (currentException != null)
            {
                returnValue.Append(StringUtilities.Indent(currentException.Message, currentIndentLevel) + "\n");

                currentIndentLevel += indentAmountPerLevel;
                currentException = currentException.InnerException;
            }
            return returnValue.ToString();
        }
    }
}
