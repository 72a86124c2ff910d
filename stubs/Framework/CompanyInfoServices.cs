// Stand-in for the maker's company information service (Sage.Business.CRE): the company record of the
// data folder (CRE_COMPANY; a folder without one starts from the dictionary's initial values).
using System;
using System.Data;
using Sage.Data.CRE;
using Sage.Data.MetaData;

namespace Sage.Business.CRE
{
	public enum AccountingMethodEnum
	{
		Cash,
		Accrual
	}

	/// <summary>The company settings a caller reads and changes.</summary>
	public interface ICompanyInfo
	{
		bool BatchTotal { get; set; }

		AccountingMethodEnum AccountingMethod { get; set; }
	}

	public class CompanyInfoServices
	{
		private const string CompanyTable = "CRE_COMPANY";
		private readonly AccountingConnectionInfo _connection;

		public CompanyInfoServices(AccountingConnectionInfo connection)
		{
			_connection = connection;
		}

		public ICompanyInfo GetCompanyInfo()
		{
			DataTable table = DataFolder.LoadTable(_connection.DataFolder, CompanyTable);
			if (table.Rows.Count == 0)
			{
				DataRow row = table.NewRow();
				foreach (IDataField field in new MetaDataLoader().GetMetaData(CompanyTable, MetaDataLoader.ConnectionType.Accounting).Fields)
				{
					row[field.Name] = field.InitialValue;
				}
				table.Rows.Add(row);
			}
			return new CompanyInfo(table);
		}

		public void SaveCompanyInfo(ICompanyInfo info)
		{
			DataFolder.SaveTable(_connection.DataFolder, ((CompanyInfo)info).Table);
		}

		private class CompanyInfo : ICompanyInfo
		{
			public CompanyInfo(DataTable table)
			{
				Table = table;
			}

			public DataTable Table { get; private set; }

			public bool BatchTotal
			{
				get { return true.Equals(Table.Rows[0]["BATCH_TOTAL"]); }
				set { Table.Rows[0]["BATCH_TOTAL"] = value; }
			}

			public AccountingMethodEnum AccountingMethod
			{
				get { return (AccountingMethodEnum)Enum.Parse(typeof(AccountingMethodEnum), (string)Table.Rows[0]["ACCOUNTING_METHOD"]); }
				set { Table.Rows[0]["ACCOUNTING_METHOD"] = value.ToString(); }
			}
		}
	}
}
