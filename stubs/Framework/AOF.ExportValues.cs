// Stand-in for the maker's agent framework (Sage.AOF), continued: handing named values of a working set
// to a service call.
using System.Collections;

namespace Sage.AOF
{
	public partial class WorkingSet
	{
		/// <summary>The named values (key to value) the working set holds.</summary>
		public Hashtable ExportValues(string[] keys)
		{
			Hashtable values = new Hashtable();
			foreach (string key in keys)
			{
				if (Contains(key))
				{
					values[key] = GetValue(key);
				}
			}
			return values;
		}
	}
}
