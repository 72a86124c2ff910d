// Stand-in for the maker's shared business library (Sage.Business.Shared): the arguments a background
// worker method is called with.
using System;

namespace Sage.Business.Shared
{
	public class WorkerEventArgs : EventArgs
	{
		public WorkerEventArgs(object eventArgsIn)
		{
			EventArgsIn = eventArgsIn;
		}

		/// <summary>What the caller handed the worker.</summary>
		public object EventArgsIn { get; private set; }
	}
}
