// Stand-in for the maker's agent framework (Sage.AOF), continued: the message board a working set
// reaches, the scopes it is asked for, and the interface of parts that take a working set.
using Sage.Messaging;

namespace Sage.AOF
{
	/// <summary>Which board a working set is asked for.</summary>
	public enum WorkingSetScope
	{
		Local,
		NearestTask,
		Application
	}

	/// <summary>A part that is handed the working set it runs in.</summary>
	public interface IRequireWorkingSet
	{
		WorkingSet WorkingSet { get; set; }
	}

	public partial class WorkingSet
	{
		private MessageBoard _messageBoard;

		/// <summary>Adds a key that must not be there yet.</summary>
		public void AddValue(string key, object value)
		{
			_values.Add(key, value);
		}

		/// <summary>
		/// A working set here is a root: every scope reaches its one board.
		/// </summary>
		public MessageBoard MessageBoard(WorkingSetScope scope)
		{
			lock (_values)
			{
				if (_messageBoard == null)
				{
					_messageBoard = new MessageBoard();
				}
				return _messageBoard;
			}
		}
	}
}
