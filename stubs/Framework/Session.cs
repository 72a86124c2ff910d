// Stand-in for the maker's data session and connection classes (Sage.Data.CRE, Sage.Data.CRE.Connect):
// a session is the program's current company data folder; establishing it opens a connection to the
// folder and keeps it in the pool until it is released.
using System;
using System.Collections;
using System.Data;
using System.IO;
using Sage.Data.CRE.Connect;

namespace Sage.Data.CRE
{
	public partial class AccountingConnectionInfo
	{
		private readonly Hashtable _flags = new Hashtable();

		/// <summary>Connections to the same data folder have the same string.</summary>
		public string ConnectionString
		{
			get { return "Data Folder=" + DataFolder; }
		}

		/// <summary>Marks the connection with a named value.</summary>
		public void SetFlag(string name, string value)
		{
			_flags[name] = value;
		}
	}

	/// <summary>The program's session with its company data folder.</summary>
	public class CRESession
	{
		public CRESession(AccountingConnectionInfo companyDataFolderConnection)
		{
			CompanyDataFolderConnection = companyDataFolderConnection;
		}

		public AccountingConnectionInfo CompanyDataFolderConnection { get; private set; }
	}

	public static class CRESessionFactory
	{
		/// <summary>A session on the current company data folder.</summary>
		public static CRESession GetCRESession()
		{
			AccountingConnectionInfo current = CurrentConnectionInfo.GetAccountingInfo();
			if (current == null)
			{
				throw new InvalidOperationException("No company data folder is open.");
			}
			return new CRESession(current);
		}
	}

	public static class ConnectionProvider
	{
		/// <summary>Opens the session's data folder, pools the connection and makes the folder current.</summary>
		public static void EstablishCoreConnection(CRESession session)
		{
			tsDbConnection connection = new tsDbConnection(session.CompanyDataFolderConnection);
			connection.Open();
			ConnectionPool.Add(connection);
			CurrentConnectionInfo.SetAccountingInfo(session.CompanyDataFolderConnection);
		}
	}

	/// <summary>The open connections of the program.</summary>
	public class ConnectionPool
	{
		private static readonly ArrayList _connections = new ArrayList();

		public static ArrayList GetConnections()
		{
			lock (_connections)
			{
				return new ArrayList(_connections);
			}
		}

		internal static void Add(IDbConnection connection)
		{
			lock (_connections)
			{
				_connections.Add(connection);
			}
		}

		/// <summary>Closes the connection and takes it out of the pool.</summary>
		public void ReleaseConnection(IDbConnection connection)
		{
			connection.Close();
			lock (_connections)
			{
				_connections.Remove(connection);
			}
		}
	}
}

namespace Sage.Data.CRE.Connect
{
	/// <summary>Resets what a connection has cached of its data.</summary>
	public interface ICacheCoherencyControl
	{
		void Reset();
	}

	/// <summary>An open company data folder. It runs no SQL: the data server's commands do the work.</summary>
	public class tsDbConnection : IDbConnection, ICacheCoherencyControl
	{
		private readonly AccountingConnectionInfo _info;
		private ConnectionState _state = ConnectionState.Closed;

		public tsDbConnection(AccountingConnectionInfo info)
		{
			_info = info;
			ConnectionString = info.ConnectionString;
		}

		/// <summary>The connection's cache control.</summary>
		public object Transactional
		{
			get { return this; }
		}

		public string ConnectionString { get; set; }

		public int ConnectionTimeout
		{
			get { return 0; }
		}

		public string Database
		{
			get { return _info.DataFolder; }
		}

		public ConnectionState State
		{
			get { return _state; }
		}

		public void Open()
		{
			if (!Directory.Exists(_info.DataFolder))
			{
				throw new DirectoryNotFoundException(string.Format("The company data folder {0} does not exist.", _info.DataFolder));
			}
			_state = ConnectionState.Open;
		}

		public void Close()
		{
			_state = ConnectionState.Closed;
		}

		/// <summary>Opens the folder again, so that its files are read afresh.</summary>
		public void Reset()
		{
			Close();
			Open();
		}

		public IDbTransaction BeginTransaction()
		{
			throw new NotSupportedException();
		}

		public IDbTransaction BeginTransaction(IsolationLevel il)
		{
			throw new NotSupportedException();
		}

		public void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		public IDbCommand CreateCommand()
		{
			throw new NotSupportedException();
		}

		public void Dispose()
		{
			Close();
		}
	}
}
