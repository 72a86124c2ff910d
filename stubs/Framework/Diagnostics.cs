// Stand-in for the maker's diagnostics library (Sage.Diagnostics): argument checks and an event log,
// which here is a text file a user can read (EventLog.txt in the temp folder, or SAGE_EVENT_LOG).
using System;
using System.IO;

namespace Sage.Diagnostics
{
	public enum MessageType
	{
		Information,
		Warning,
		Error
	}

	public static class ArgumentValidator
	{
		public static void ValidateNonEmptyString(string value, string name, string source)
		{
			if (string.IsNullOrEmpty(value))
			{
				throw new ArgumentException(string.Format("{0}: {1} must not be empty.", source, name), name);
			}
		}

		public static void ValidateMinIntegerValue(int value, string name, string source, int min)
		{
			if (value < min)
			{
				throw new ArgumentOutOfRangeException(name, value, string.Format("{0}: {1} must be at least {2}.", source, name, min));
			}
		}
	}

	public static class EventLogger
	{
		public static string LogFile
		{
			get
			{
				string file = Environment.GetEnvironmentVariable("SAGE_EVENT_LOG");
				return string.IsNullOrEmpty(file) ? Path.Combine(Path.GetTempPath(), "EventLog.txt") : file;
			}
		}

		public static void WriteMessage(string source, string message, MessageType type)
		{
			File.AppendAllText(LogFile, string.Format("{0:s} {1} {2}: {3}{4}", DateTime.Now, type, source, message, Environment.NewLine));
		}

		public static void LogException(Exception ex)
		{
			WriteMessage(ex.Source, ex.ToString(), MessageType.Error);
		}
	}
}
