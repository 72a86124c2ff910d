// Stand-in for the maker's domain-service invoker (Sage.Business.AOF.EntityService): runs a named
// "Service:Command" of the data server stand-in, a public static method Command(IConnectionInfo, Hashtable)
// of the class Sage.Business.AOF.Commands.Service, which reads its inputs from the table and adds its outputs.
using System;
using System.Collections;
using System.Reflection;
using Sage.AOF;
using Sage.Data.AOF;
using Sage.Data.CRE;

namespace Sage.Business.AOF
{
	public class EntityService
	{
		private readonly IConnectionInfo _connection;

		public EntityService(IConnectionInfo connection)
		{
			_connection = connection;
		}

		/// <summary>The working set's accounting connection, else the program's current one.</summary>
		public static IConnectionInfo GetDefaultConnection(WorkingSet workingSet)
		{
			if (workingSet != null && workingSet.GetValue("AccountingConnection") is IConnectionInfo)
			{
				return (IConnectionInfo)workingSet.GetValue("AccountingConnection");
			}
			return CurrentConnectionInfo.GetAccountingInfo();
		}

		public Hashtable ExecuteAndReturn(string command, Hashtable inParams, string returnName)
		{
			return Run(_connection, command, inParams);
		}

		public void Execute(string command, Hashtable inParams)
		{
			Run(_connection, command, inParams);
		}

		public void Execute(string command)
		{
			Run(_connection, command, new Hashtable());
		}

		/// <summary>Runs the command on a copy of the inputs and returns the inputs with the outputs added.</summary>
		public static Hashtable Run(IConnectionInfo connection, string command, Hashtable inParams)
		{
			string[] parts = command.Split(':');
			MethodInfo method = null;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type service = assembly.GetType("Sage.Business.AOF.Commands." + parts[0]);
				if (service != null && parts.Length == 2)
				{
					method = service.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Static);
					if (method != null)
					{
						break;
					}
				}
			}
			if (method == null)
			{
				throw new InvalidOperationException(string.Format("The data server has no command {0}.", command));
			}
			Hashtable parms = inParams == null ? new Hashtable() : (Hashtable)inParams.Clone();
			try
			{
				method.Invoke(null, new object[] { connection, parms });
			}
			catch (TargetInvocationException ex)
			{
				throw ex.InnerException;
			}
			return parms;
		}
	}
}
