// Stand-in for the maker's service proxy (Sage.Windows.Forms.CRE.Shared.ServiceProxy): runs the data
// server's "Service:Command" commands on a connection; a failure is shown to the user under the proxy's
// caption and thrown on as a ServiceProxyException.
using System;
using System.Collections;
using System.Windows.Forms;
using Sage.Business.AOF;
using Sage.Data.AOF;

namespace Sage.Windows.Forms.CRE.Shared
{
	public class ServiceProxy
	{
		private readonly IConnectionInfo _connection;
		private readonly string _caption;

		public ServiceProxy(IConnectionInfo connection) : this(connection, "")
		{
		}

		public ServiceProxy(IConnectionInfo connection, string caption)
		{
			_connection = connection;
			_caption = caption;
		}

		public void Execute(string command)
		{
			Run(command, null);
		}

		public void Execute(string command, Hashtable parameters)
		{
			Run(command, parameters);
		}

		public Hashtable ExecuteAndReturn(string command, params string[] returnKeys)
		{
			return ExecuteAndReturn(command, null, returnKeys);
		}

		public Hashtable ExecuteAndReturn(string command, Hashtable parameters, string returnKey)
		{
			return ExecuteAndReturn(command, parameters, new string[] { returnKey });
		}

		/// <summary>The outputs named by the keys that the command gave; null when it gave none of them (e.g. a lock refused).</summary>
		public Hashtable ExecuteAndReturn(string command, Hashtable parameters, string[] returnKeys)
		{
			Hashtable results = Run(command, parameters);
			Hashtable returns = new Hashtable();
			foreach (string key in returnKeys)
			{
				if (results.Contains(key))
				{
					returns[key] = results[key];
				}
			}
			return returns.Count == 0 && returnKeys.Length > 0 ? null : returns;
		}

		private Hashtable Run(string command, Hashtable parameters)
		{
			try
			{
				return EntityService.Run(_connection, command, parameters);
			}
			catch (Exception e)
			{
				ServiceProxyException reported = new ServiceProxyException(string.Format("{0} failed: {1}", command, e.Message), e);
				MessageBox.Show(reported.Message, _caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw reported;
			}
		}
	}

	/// <summary>A command failure that the service proxy has already shown to the user.</summary>
	public class ServiceProxyException : Exception
	{
		public ServiceProxyException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
