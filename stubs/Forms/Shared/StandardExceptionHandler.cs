// Stand-in for the maker's exception handler (Sage.Windows.Forms.CRE.Shared.StandardExceptionHandler):
// recognises failures that have already been reported to the user; anything else is logged and left to
// the caller as unexpected.
using System;
using Sage.Diagnostics;

namespace Sage.Windows.Forms.CRE.Shared
{
	public class StandardExceptionHandler
	{
		private readonly string _caption;

		public StandardExceptionHandler(string caption)
		{
			_caption = caption;
		}

		/// <summary>True when the exception (or one it wraps) was a reported service failure; false when unexpected.</summary>
		public bool HandleException(Exception exception)
		{
			for (Exception e = exception; e != null; e = e.InnerException)
			{
				if (e is ServiceProxyException)
				{
					return true;
				}
			}
			EventLogger.WriteMessage(_caption, exception.ToString(), MessageType.Error);
			return false;
		}
	}
}
