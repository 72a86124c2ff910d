// Stand-in for the maker's agent framework (Sage.AOF): the working set that pages and agents share,
// and the agent base class that the host activates with it.
using System.Collections;

namespace Sage.AOF
{
	/// <summary>Named values shared by the parts of one window or wizard.</summary>
	public partial class WorkingSet
	{
		private readonly Hashtable _values = new Hashtable();

		public bool Contains(string key) { return _values.ContainsKey(key); }

		public object GetValue(string key) { return _values[key]; }

		public void SetValue(string key, object value) { _values[key] = value; }

		public object this[string key]
		{
			get { return GetValue(key); }
			set { SetValue(key, value); }
		}
	}

	/// <summary>A unit of work the host runs over a working set.</summary>
	public abstract class Agent
	{
		protected WorkingSet workingSet;

		public void Activate(WorkingSet ws)
		{
			workingSet = ws;
			OnActivate();
		}

		protected abstract void OnActivate();
	}
}
