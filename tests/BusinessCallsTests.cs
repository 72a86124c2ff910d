/*
 * Tests the business-layer calls against a new temporary data folder for each test. The calls
 * covered are file creation and its trial run, the custom file configuration updater and loader
 * agents, the header-account prefill agent, and the industry lists and formats. SetUp makes the
 * folder and registers it as the current accounting connection before each test. TearDown restores
 * the two environment variables a test may redirect, then deletes the folder. The Update and Load
 * helpers wire agents to a WorkingSet by name, and both use the same update id, so what Update
 * writes Load can read back.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using NUnit.Framework;
using Sage.AOF;
using Sage.Business.CRE;
using Sage.Business.CRE.SetupCentral;
using Sage.Data.CRE;

namespace Tests
{
	/// <summary>
	/// The business layer's public calls on data folders of their own: file creation and its trial run,
	/// the custom file configuration agents, the header prefill, the industry lists and formats.
	/// </summary>
	[TestFixture]
	public class BusinessCallsTests
	{
		/// <summary>
		/// Scratch folder for the current test; every file the tests read or compare lives under
		/// it, and TearDown deletes it with all its contents.
		/// </summary>
		private string _dataFolder;
		private AccountingConnectionInfo _connection;
		/// <summary>
		/// Captured when the fixture instance is built, so TearDown can restore what SharedConfig
		/// and the event-log test overwrite; restoring a captured null removes the variable again.
		/// </summary>
		private string _sharedConfigLocation = Environment.GetEnvironmentVariable("SharedConfigLocation");
		private string _eventLog = Environment.GetEnvironmentVariable("SAGE_EVENT_LOG");

		[SetUp]
		public void SetUp()
		{
			// The Guid in "N" form is 32 hex digits without hyphens, which keeps the folders of
			// separate runs apart.
			_dataFolder = Path.Combine(Path.GetTempPath(), "BusinessCallsTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_dataFolder);
			_connection = new AccountingConnectionInfo(_dataFolder);
			// Also set as the current connection, for the services the tests construct without a
			// connection, such as ConfigurationService.
			CurrentConnectionInfo.SetAccountingInfo(_connection);
		}

		[TearDown]
		public void TearDown()
		{
			Environment.SetEnvironmentVariable("SharedConfigLocation", _sharedConfigLocation);
			Environment.SetEnvironmentVariable("SAGE_EVENT_LOG", _eventLog);
			// The recursive delete also removes config/, SharedConfig/ and any event log a test
			// placed inside the folder.
			Directory.Delete(_dataFolder, true);
		}

		#region File creation

		[Test]
		public void CreateAllFilesCreatesEveryFileAndRecordsTheAppliedDefaultSettings()
		{
			// Besides the success flag, the test expects ItemImport.db with three master items,
			// and DefDbOverrides.xml recording the BB settings and the GL setting that were
			// applied.
			Assert.IsTrue(new FileCreationService(_connection).CreateAllFiles());
			Assert.IsTrue(File.Exists(DataFile("ItemImport.db")));
			Assert.AreEqual(3, Table("ITM_MASTER_ITEM").Rows.Count);
			XmlDocument overrides = new XmlDocument();
			overrides.Load(Path.Combine(_dataFolder, "config", "DefDbOverrides.xml"));
			// Ids keeps document order, so AreEqual checks the order of the recorded settings as
			// well as their membership.
			CollectionAssert.AreEqual(new[] { "StandardItems", "ItemMarkup", "DefaultUnit" }, Ids(overrides.SelectNodes("/DefaultOverrides/BB/DefaultSetting/@ID")));
			Assert.AreEqual(1, overrides.SelectNodes("/DefaultOverrides/GL/DefaultSetting[@ID='ItemCostAnalysis']").Count);
		}

		[Test]
		public void CreateFileBuildsDependenciesFirstAndRunsThePostCreateStepOnlyForANewFile()
		{
			FileCreationService service = new FileCreationService(_connection);
			// Creating ADL is expected to build ItemImport.db first, because the written
			// definition reads from ITM_MASTER_ITEM.
			service.CreateFile("ADL");
			Assert.IsTrue(File.Exists(DataFile("ItemImport.db")));
			string definitions = File.ReadAllText(DataFile("Business.adl"));
			StringAssert.Contains("DEFINE ItemCost FROM ITM_MASTER_ITEM", definitions);

			// The second call meets an existing file, and the text must stay identical; this shows
			// the post-create step did not write the definition a second time.
			service.CreateFile("ADL");
			Assert.AreEqual(definitions, File.ReadAllText(DataFile("Business.adl")));
		}

		[Test]
		public void OverridesApplyDefaultThenIndustryThenCustom()
		{
			// The selection is made through one ConfigurationService and is expected to reach the
			// FileCreationService built afterwards, so it must persist outside that instance.
			new ConfigurationService().Industry.SelectedIndustry = "RESIDENTIAL";
			new FileCreationService(_connection).CreateFile("ITM");
			// The industry level is expected to raise the markup to 15. Its reference file adds
			// two items to the three defaults, which gives 5.
			Assert.AreEqual(15m, Table("ITM_SETTINGS").Rows[0]["MARKUP"]);
			Assert.AreEqual(5, Table("ITM_MASTER_ITEM").Rows.Count, "default items and those of the industry's reference file");
			StringAssert.Contains("ResidentialItems", File.ReadAllText(Path.Combine(_dataFolder, "config", "DefDbOverrides.xml")));

			// Deleting the database forces a fresh creation that applies the levels again. The
			// custom markup of 20 must win, while DEFAULTUNIT, which the custom data does not
			// name, keeps EA from a lower level.
			StoreCustomMarkup(20m);
			File.Delete(DataFile("ItemImport.db"));
			new FileCreationService(_connection).CreateFile("ITM");
			DataTable settings = Table("ITM_SETTINGS");
			Assert.AreEqual(1, settings.Rows.Count);
			Assert.AreEqual(20m, settings.Rows[0]["MARKUP"]);
			Assert.AreEqual("EA", settings.Rows[0]["DEFAULTUNIT"]);
		}

		[Test]
		public void RequiredSettingIsAppliedOncePerDataFolder()
		{
			// The first creation applies the required setting; SetDefaultUnit then changes the
			// stored unit to BOX.
			new FileCreationService(_connection).CreateFile("ITM");
			SetDefaultUnit("BOX");
			// The file exists and the setting is already recorded for this folder, so the second
			// creation is expected to keep BOX.
			new FileCreationService(_connection).CreateFile("ITM");
			Assert.AreEqual("BOX", Table("ITM_SETTINGS").Rows[0]["DEFAULTUNIT"], "the file was there and the setting applied");

			// A data folder that has not had the setting yet gets it on its existing file.
			File.Delete(Path.Combine(_dataFolder, "config", "config.xml"));
			// Without config/config.xml the folder no longer records the applied setting, so
			// creation writes EA over BOX in the existing file.
			new FileCreationService(_connection).CreateFile("ITM");
			Assert.AreEqual("EA", Table("ITM_SETTINGS").Rows[0]["DEFAULTUNIT"]);
		}

		[Test]
		public void DependencyCycleIsReportedNotLooped()
		{
			// SharedConfigLocation now points under the scratch folder, where the two file
			// specifications written below are expected to be read.
			string root = SharedConfig();
			string files = Directory.CreateDirectory(Path.Combine(root, "CRE", "SetupCentral", "Files")).FullName;
			// Each pair is a file abbreviation followed by its single dependency, so A needs B and
			// B needs A.
			foreach (string pair in new[] { "A,B", "B,A" })
			{
				string[] abbr = pair.Split(',');
				File.WriteAllText(Path.Combine(files, abbr[0] + ".xml"), string.Format("<FileSpecification Abbreviation='{0}' Service='ItemImportService' CreateFileCommand='CreateItemDatabase' BaseFileName='ItemImport' Extension='db'><Dependency Abbreviation='{1}' /></FileSpecification>", abbr[0], abbr[1]));
			}
			string log = Path.Combine(_dataFolder, "EventLog.txt");
			// The event log goes into the data folder, so the cycle message can be read here and
			// is deleted with the folder.
			Environment.SetEnvironmentVariable("SAGE_EVENT_LOG", log);

			// Expected to return false instead of recursing, and to create no file, since neither
			// dependency can be built first.
			Assert.IsFalse(new FileCreationService(_connection).CreateAllFiles());
			StringAssert.Contains("circular dependency", File.ReadAllText(log));
			Assert.IsFalse(File.Exists(DataFile("ItemImport.db")));
		}

		[Test]
		public void TrialRunListsTheOverridesOfEachLevelAndLeavesTheDataFolderUnchanged()
		{
			new ConfigurationService().Industry.SelectedIndustry = "RESIDENTIAL";
			StoreCustomMarkup(20m);
			// Snapshot joins every file's path and content; comparing the snapshots before and
			// after proves TrialRun wrote nothing.
			string before = Snapshot();

			TrialRunInfo info = new FileCreationService(_connection).TrialRun("ITM");

			Assert.AreEqual(before, Snapshot());
			string text = info.ToString();
			// The report must open with the static level and list industry before custom, which is
			// the order the levels apply in.
			Assert.That(text.IndexOf("<StaticOverrides>"), Is.EqualTo(0));
			Assert.That(text.IndexOf("<IndustryOverrides>"), Is.LessThan(text.IndexOf("<CustomOverrides>")));
			Assert.AreEqual(2, info.GetOverridesForLevel(OverrideLevels.Static).SelectNodes("//NodesProcessed/*").Count, "the required setting is not a default override");
			Assert.AreEqual(2, info.GetOverridesForLevel(OverrideLevels.Industry).SelectNodes("//NodesProcessed/*").Count);
			// The custom level's UpdateRow holds the markup stored by StoreCustomMarkup, rendered
			// as text.
			Assert.AreEqual("20", info.GetOverridesForLevel(OverrideLevels.Custom).SelectSingleNode("//UpdateRow/MARKUP").InnerText);
		}

		#endregion

		#region Custom file configuration agents

		[Test]
		public void UpdaterWritesAWorkingSetTableThatTheLoaderReadsBack()
		{
			DataSet jobs = new DataSet("Jobs");
			DataTable job = jobs.Tables.Add("Job");
			job.Columns.Add("JOB");
			job.Columns.Add("JBLEVEL", typeof(int));
			job.Columns.Add("JESTSD", typeof(DateTime));
			// String, int and DateTime columns check that the round trip keeps value types,
			// because ItemArray comparison uses typed equality.
			job.Rows.Add("24-00101", 2, new DateTime(2005, 12, 7));
			Update(jobs, "JOB", "JCM_MASTER_JOB", CustomFileConfigType.CT_UPDATE);
			// The updater is expected to name the file after the file abbreviation.
			Assert.IsTrue(File.Exists(Path.Combine(_dataFolder, "config", "JOB.xml")));

			// Same abbreviation, update id, service table and config type as the update. The
			// columns are in source order, so ItemArray positions line up.
			DataTable loaded = Load("JOB", "JCM_MASTER_JOB", CustomFileConfigType.CT_UPDATE, "JOB", "JBLEVEL", "JESTSD");
			Assert.AreEqual(1, loaded.Rows.Count);
			CollectionAssert.AreEqual(job.Rows[0].ItemArray, loaded.Rows[0].ItemArray);
		}

		[Test]
		public void UpdaterLeavesOutRowsDeletedFromALoadedList()
		{
			DataSet list = new DataSet("Items");
			DataTable items = list.Tables.Add("Item");
			items.Columns.Add("ITEM");
			foreach (string item in new[] { "LABOR", "CONCRETE", "LUMBER" })
			{
				items.Rows.Add(item);
			}
			// AcceptChanges marks all three rows Unchanged. Delete then marks CONCRETE as Deleted
			// instead of removing an Added row outright, which is the case being tested.
			items.AcceptChanges();
			items.Rows[1].Delete();
			// The row marked Deleted must be left out of what is written, so only LABOR and LUMBER
			// load back.
			Update(list, "ITM", "ITM_MASTER_ITEM", CustomFileConfigType.CT_INSERT);

			DataTable loaded = Load("ITM", "ITM_MASTER_ITEM", CustomFileConfigType.CT_INSERT, "ITEM");
			CollectionAssert.AreEqual(new[] { "LABOR", "LUMBER" }, Column(loaded, "ITEM"));
		}

		#endregion

		[Test]
		public void PrefillFillsEmptyHeaderFieldsWithTheMatchingFullOrBaseAccount()
		{
			new ConfigurationService().Industry.ApplyAccountFormat(_connection);
			WorkingSet ws = new WorkingSet();
			DataTable defaults = new DataTable();
			defaults.Columns.Add("FieldEnum");
			defaults.Columns.Add("Account");
			defaults.Rows.Add("Cash", "1000");
			defaults.Rows.Add("Payable", "2000");
			defaults.Rows.Add("Revenue", "4000");
			// The Defaults view gives each FieldEnum its default base account; DataMapper then
			// maps each FieldEnum to a header column.
			ws.SetValue("Defaults", defaults.DefaultView);
			DataSet inputs = new DataSet();
			DataTable header = inputs.Tables.Add("Header");
			header.Columns.Add("CASH");
			header.Columns.Add("AP");
			header.Columns.Add("REV");
			// CASH and REV are empty and should be filled; AP already holds a value that must not
			// change.
			header.Rows.Add("", "2999-00", "");
			ws.SetValue("Inputs", inputs);
			DataSet gl = new DataSet();
			// 1000 appears in both tables. 2000 exists only as a full account, and 4000 only as a
			// base account.
			gl.Tables.Add("Full").Columns.Add("AACCT");
			gl.Tables["Full"].Rows.Add("1000-10");
			gl.Tables["Full"].Rows.Add("2000-00");
			gl.Tables.Add("Base").Columns.Add("BSBASE");
			gl.Tables["Base"].Rows.Add("1000");
			gl.Tables["Base"].Rows.Add("4000");
			ws.SetValue("GL", gl);
			PrefillHeaderBaseAccountsAgent agent = new PrefillHeaderBaseAccountsAgent();
			agent.DataMapper = new Hashtable { { "Cash", "CASH" }, { "Payable", "AP" }, { "Revenue", "REV" } };
			agent.DataViewName = "Defaults";
			agent.DataSetName = "Inputs";
			agent.DataTableName = "Header";
			agent.GLDataSetName = "GL";
			agent.GLFullAccountsDataTableName = "Full";
			agent.GLBaseAccountsDataTableName = "Base";

			// Cash default 1000 has the full account 1000-10, so CASH gets it. AP is kept. REV is
			// expected to stay empty while a full-accounts table is named, although 4000 is a base
			// account.
			agent.Activate(ws);
			CollectionAssert.AreEqual(new[] { "1000-10", "2999-00", "" }, header.Rows[0].ItemArray);

			header.Rows[0]["CASH"] = "";
			// With no full-accounts table named, the agent is expected to fill from base accounts:
			// CASH becomes 1000, REV becomes 4000, and AP is still kept.
			agent.GLFullAccountsDataTableName = "";
			agent.Activate(ws);
			CollectionAssert.AreEqual(new[] { "1000", "2999-00", "4000" }, header.Rows[0].ItemArray);
		}

		#region Industry lists and formats

		[Test]
		public void ListsComeFromTheSelectedIndustryAndItsReferenceFiles()
		{
			new ConfigurationService().Industry.SelectedIndustry = "RESIDENTIAL";
			// A new ConfigurationService is expected to see the industry selected through the
			// previous one.
			IndustryConfiguration industry = new ConfigurationService().Industry;
			DataTable accounts = industry.AccountLists.Tables["Account"];
			// List 1 comes from the selected industry and list 2 from its reference file, seven
			// accounts each.
			Assert.AreEqual(7, accounts.Select("AccountList_ID = 1").Length);
			Assert.AreEqual(7, accounts.Select("AccountList_ID = 2").Length, "the list of the reference file");
			Assert.AreEqual(5, industry.CostCodeLists.Tables["CostCode"].Rows.Count);
			Assert.AreEqual(4, industry.ExampleCostAccountLists.Tables["CostAccount"].Rows.Count);
		}

		[Test]
		public void ListRowsAreCleanedDeDuplicatedAndCheckedAgainstTheDictionary()
		{
			XmlDocument other = new XmlDocument();
			// Loads the shipped Other.xml, appends bad rows, and saves the copy into the test's
			// shared config folder, so the industry loaded below reads the altered lists.
			other.Load(Path.Combine(ConfigurationService.TaskConfigurationFolder, "Industries", "Other.xml"));
			// The appended rows are a duplicate 1000, a padded 60-00 split by a soft hyphen with a
			// long title and type 9, a 7000 without title, and an 11-digit number.
			other.SelectSingleNode("//AccountLists/AccountList").InnerXml +=
				Row("Account", "1", "1000", "Petty cash", "Asset", "1") + Row("Account", "1", " 60\u00AD00 ", "Equipment expense for the heavy equipment fleet", "Expense", "9")
				+ Row("Account", "1", "7000", "", "Expense", "5") + Row("Account", "1", "12345678901", "Too long", "Asset", "1");
			// The appended cost codes are a duplicate 03-000, 04-000 with category YES, 05-000
			// without description, and a 13-character code.
			other.SelectSingleNode("//CostCodeLists/CostCodeList").InnerXml +=
				Row("CostCode", "1", "03-000", "Concrete again", "Y", "", "") + Row("CostCode", "1", "04-000", "Masonry", "YES", "", "")
				+ Row("CostCode", "1", "05-000", "", "", "", "") + Row("CostCode", "1", "1234567890123", "Too long", "", "", "");
			other.Save(Path.Combine(Directory.CreateDirectory(Path.Combine(SharedConfig(), "CRE", "SetupCentral", "Industries")).FullName, "Other.xml"));

			IndustryConfiguration industry = new ConfigurationService().Industry;
			DataTable accounts = industry.AccountLists.Tables["Account"];
			// AreEquivalent ignores order. Of the appended accounts only the cleaned 6000
			// survives, so the empty title, the duplicate and the overlong number are dropped.
			CollectionAssert.AreEquivalent(new[] { "1000", "1200", "2000", "3000", "4000", "5000", "6000" }, Column(accounts, "Account"));
			DataRow equipment = accounts.Select("Account = '6000'")[0];
			// The 47-character title is cut to its first 30 characters.
			Assert.AreEqual("Equipment expense for the heav", equipment["Title"]);
			Assert.AreEqual(1, equipment["AccountTypeEnum"], "an account type the dictionary lacks becomes its initial value");
			DataTable costCodes = industry.CostCodeLists.Tables["CostCode"];
			CollectionAssert.AreEquivalent(new[] { "01-000", "02-000", "03-000", "04-000" }, Column(costCodes, "SPHASE"));
			// The YES category is expected to be stored as Y.
			Assert.AreEqual("Y", costCodes.Select("SPHASE = '04-000'")[0]["SPCAT1"]);
		}

		[Test]
		public void FormatsWriteTheSectionsOfTheirFields()
		{
			new ConfigurationService().Industry.SelectedIndustry = "RESIDENTIAL";
			IndustryConfiguration industry = new ConfigurationService().Industry;
			// Before any format is applied, field code 16 has a single section.
			Assert.AreEqual(1, new FormattingService(_connection).GetSectionsForFieldCode(16).Rows.Count);

			industry.ApplyJobFormat(_connection, "Subdivision");
			industry.ApplyCostCodeFormat(_connection, "Standard");
			industry.ApplyContractFormat(_connection, "Subdivision");
			// The job format is applied a second time, and code 16 must still list three sections,
			// so re-applying replaces the earlier sections rather than adding to them.
			industry.ApplyJobFormat(_connection, "Subdivision");

			// Each lookup uses a new FormattingService, so the sections read back are the ones
			// written to the data folder.
			CollectionAssert.AreEqual(new[] { "Lot", "Subdivision", "Lot number" }, Column(new FormattingService(_connection).GetSectionsForFieldCode(16), "Description"));
			CollectionAssert.AreEqual(new[] { "Cost code", "Division", "Code" }, Column(new FormattingService(_connection).GetSectionsForFieldCode(18), "Description"));
			CollectionAssert.AreEqual(new[] { "Contract", "Subdivision", "Lot number" }, Column(new FormattingService(_connection).GetSectionsForFieldCode(303), "Description"));
		}

		#endregion

		#region Helpers

		private string DataFile(string name)
		{
			return Path.Combine(_dataFolder, name);
		}

		private DataTable Table(string name)
		{
			// The tests call this after each service run to read the table as it is stored in the
			// folder.
			return DataFolder.LoadTable(_dataFolder, name);
		}

		private void SetDefaultUnit(string unit)
		{
			// Expects ITM_SETTINGS to exist with at least one row, and changes only the first row.
			DataTable settings = Table("ITM_SETTINGS");
			settings.Rows[0]["DEFAULTUNIT"] = unit;
			DataFolder.SaveTable(_dataFolder, settings);
		}

		/// <summary>A shared configuration folder of the test's own, used instead of config/.</summary>
		private string SharedConfig()
		{
			// Under the data folder, so TearDown deletes it, and TearDown puts the variable back.
			string root = Path.Combine(_dataFolder, "SharedConfig");
			Environment.SetEnvironmentVariable("SharedConfigLocation", root);
			return root;
		}

		private void StoreCustomMarkup(decimal markup)
		{
			DataSet settings = new DataSet("Settings");
			settings.Tables.Add("ItemSettings").Columns.Add("MARKUP", typeof(decimal));
			settings.Tables[0].Rows.Add(markup);
			// Stored as a custom CT_UPDATE of ITM_SETTINGS, which the override test expects to
			// apply after the default and industry levels.
			Update(settings, "ITM", "ITM_SETTINGS", CustomFileConfigType.CT_UPDATE);
		}

		private static void Update(DataSet data, string abbreviation, string serviceTable, CustomFileConfigType type)
		{
			// The agent finds its input by name, so DataSetName must match the key set here.
			WorkingSet ws = new WorkingSet();
			ws.SetValue("Data", data);
			CustomFileConfigUpdaterAgent agent = new CustomFileConfigUpdaterAgent();
			agent.DataSetName = "Data";
			// Uses the first table's name, so callers put their rows in table 0.
			agent.DataTableName = data.Tables[0].TableName;
			agent.FileAbbreviation = abbreviation;
			// Load uses the same id, which is what links a test's reads to its writes.
			agent.UpdateID = "test";
			agent.DomainServiceName = "DataFolderConfigurationService";
			agent.GetCommand = "BuildDataTable";
			agent.UpdateCommand = "XmlDataUpdates";
			agent.DomainServiceDataSetName = "ServiceData";
			agent.DomainServiceDataTableName = serviceTable;
			agent.ConfigType = type;
			agent.Activate(ws);
		}

		private static DataTable Load(string abbreviation, string serviceTable, CustomFileConfigType type, params string[] columns)
		{
			WorkingSet ws = new WorkingSet();
			CustomFileConfigLoaderAgent agent = new CustomFileConfigLoaderAgent();
			agent.DataSetName = "Loaded";
			agent.DataTableName = "Rows";
			agent.FileAbbreviation = abbreviation;
			agent.UpdateID = "test";
			agent.SourceTableName = serviceTable;
			// The column list sets which columns the loaded table has, and in what order.
			agent.Columns.AddRange(columns);
			agent.DomainServiceDataSetName = "ServiceData";
			agent.DomainServiceDataTableName = serviceTable;
			agent.ConfigType = type;
			agent.Activate(ws);
			// The loader's result is read from the WorkingSet under DataSetName, table
			// DataTableName.
			return ((DataSet)ws.GetValue("Loaded")).Tables["Rows"];
		}

		/// <summary>A list row: the list id, then the values of the list's columns in their order.</summary>
		private static string Row(string table, params string[] values)
		{
			// Values match columns by position. For example, Row("Account", "1", "1000") gives
			// <Account><AccountList_ID>1</AccountList_ID><Account>1000</Account></Account>, and
			// any columns after the last value are left out.
			string[] columns = table == "Account"
				? new[] { "AccountList_ID", "Account", "Title", "AccountType", "AccountTypeEnum" }
				: new[] { "CostCodeList_ID", "SPHASE", "SPDESC", "SPCAT1", "SPCAT2", "SPCAT3" };
			StringBuilder row = new StringBuilder("<" + table + ">");
			for (int i = 0; i < values.Length; i++)
			{
				row.AppendFormat("<{0}>{1}</{0}>", columns[i], values[i]);
			}
			return row.Append("</" + table + ">").ToString();
		}

		private static ArrayList Column(DataTable table, string column)
		{
			ArrayList values = new ArrayList();
			// Select() with no filter returns current rows only, so rows marked Deleted are not
			// listed.
			foreach (DataRow row in table.Select())
			{
				values.Add(row[column]);
			}
			return values;
		}

		private static string[] Ids(XmlNodeList attributes)
		{
			string[] ids = new string[attributes.Count];
			for (int i = 0; i < ids.Length; i++)
			{
				ids[i] = attributes[i].Value;
			}
			return ids;
		}

		private string Snapshot()
		{
			// Sorting makes the result independent of the order the file system lists files in.
			// Putting each path before its content also catches files that are added or renamed.
			string[] files = Directory.GetFiles(_dataFolder, "*", SearchOption.AllDirectories);
			Array.Sort(files);
			StringBuilder all = new StringBuilder();
			foreach (string file in files)
			{
				all.Append(file).Append(File.ReadAllText(file));
			}
			return all.ToString();
		}

		#endregion
	}
}
