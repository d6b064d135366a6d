using System;
using System.IO;
using TALNOVIO.Utilities;

namespace TALNOVIO.Logging
{
	/// <summary>
	/// Appends timestamped lines to one log file beside the program (DefaultFilename). A failure
	/// to write the log never reaches the caller.
	/// </summary>
	public abstract class Logger
	{
		static readonly object s_syncRoot = new object();

		/// <summary>
		/// The log file: the module's name with ".log", in the original application folder.
		/// </summary>
		public static readonly string DefaultFilename = Path.Combine(SystemUtilities.GetOriginalAppDirectory(),
			Path.GetFileNameWithoutExtension(SystemUtilities.GetModuleName()) + ".log");

		public static void LogInformation(string message)
		{
			Write("INFO", message);
		}

		public static void LogWarning(string message)
		{
			Write("WARN", message);
		}

		public static void LogError(string message)
		{
			Write("ERROR", message);
		}

		public static void LogAndSwallowException(Exception exception)
		{
			Write("ERROR", exception.ToString());
		}

		public static void LogAndSwallowException(string message, Exception exception)
		{
			Write("ERROR", message + Environment.NewLine + exception);
		}

		/// <summary>
		/// Logs the message and the exception, then throws a new exception carrying the message,
		/// with the given one as its inner exception.
		/// </summary>
		public static void LogAndThrowException(string message, Exception exception)
		{
			LogAndSwallowException(message, exception);
			throw new Exception(message, exception);
		}

		static void Write(string level, string message)
		{
			string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}: {3}", DateTime.Now,
				System.Threading.Thread.CurrentThread.ManagedThreadId, level, message);
			lock (s_syncRoot)
			{
				try
				{
					File.AppendAllText(DefaultFilename, line + Environment.NewLine);
				}
				catch (IOException)
				{
				}
				catch (UnauthorizedAccessException)
				{
				}
			}
		}
	}
}

namespace NC.Logging
{
	/// <summary>
	/// The older name of TALNOVIO.Logging.Logger; its static members are the same ones.
	/// </summary>
	public abstract class Logger : TALNOVIO.Logging.Logger
	{
	}
}
