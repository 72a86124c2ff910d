/*
 * These NUnit tests drive a CustomFileConfigLoaderAgent against a per-test folder under the shared
 * configuration location. SetUp creates that folder and registers it as the accounting connection,
 * and TearDown deletes it with everything inside. Each test sets the agent's properties, may write
 * an XML file at config\<abbreviation>.xml in the folder, and calls Activate on a WorkingSet. It
 * then reads the DataSet stored under DataSetName and checks the table's columns, values and row
 * states. The cases cover rejected property sets, a missing file, an update block whose id matches
 * or doesn't, and an insert block.
 */
using System;
using System.IO;
using NUnit.Framework;

namespace Sage.Business.CRE.SetupCentral.Tests
{
  using System.Data;
  using Sage.AOF;
  using Sage.Configuration;
  using Sage.Data.CRE;

  [TestFixture]
  public class Test_CustomFileConfigLoaderAgent
  {
    /// <summary>
    /// Rebuilt on every access from the shared location. SetUp, TearDown and GetConfigFilePath all
    /// use it, so the connection folder, the cleanup target and the config file location stay the
    /// same place.
    /// </summary>
    string TempDSN
    {
      get { 
        return Path.Combine(LibraryManager.SharedConfigLocation, @"Tests\Test_CustomFileConfigLoaderAgent");
      }
    }

	/// <summary>
	/// Builds the path the tests write the agent's file to. For example, abbreviation "QQQ" gives
	/// &lt;TempDSN&gt;\config\QQQ.xml. SetUp does not create the config subfolder, so each test
	/// that writes a file makes it first.
	/// </summary>
	string GetConfigFilePath(string strAbbreviation)
    {
	  return Path.Combine(this.TempDSN, string.Format(@"config\{0}.xml", strAbbreviation));
    }

    [SetUp]
    public void SetUp()
    {
      if (!Directory.Exists(TempDSN))
      {        
        Directory.CreateDirectory(TempDSN);
      }      

      // Points the process-wide current accounting connection at the temporary folder before every
      // test. Every Activate call in this fixture runs with that setting.
      CurrentConnectionInfo.SetAccountingInfo(new AccountingConnectionInfo(TempDSN));
    }

    [TearDown]
    public void TearDown()
    {
      if (Directory.Exists(TempDSN))
      {
        // The recursive delete also removes the config subfolder and any file written in it. The
        // next test's File.Exists check relies on starting from this empty state.
        Directory.Delete(TempDSN, true);
      }
    }

    [Test]
    public void Test_PropertyValidation()
    {
      CustomFileConfigLoaderAgent agent = new CustomFileConfigLoaderAgent();
      WorkingSet ws = new WorkingSet();

      //Nothing set - agent should bomb
      try
      {
        // A fresh agent with no properties must make Activate throw. Assert.Fail raises
        // AssertionException, which the first catch rethrows so NUnit records the failure. The
        // bare catch swallows the exception Activate is expected to throw. Every negative check
        // below repeats this pattern.
        agent.Activate(ws);
        Assert.Fail("Activate should fail with invalid properties");
      }
      catch (AssertionException ex)
      {
        throw ex;
      }
      catch {}

      //Set what we need for the rest of the tests
      agent.DataSetName = "myDataSet";
      // After this block every scalar property holds a usable value. The next Activate can
      // therefore fail only because Columns is still empty.
      agent.DataTableName = "myDataTable";
      agent.SourceTableName = "JCM_MASTER_JOB";
      agent.FileAbbreviation = "QQQ";
      agent.UpdateID = "unique";
      agent.DomainServiceDataSetName = "blah";
      agent.DomainServiceDataTableName = "blahblahblah";

      //No columns - still should bomb
      try
      {
        agent.Activate(ws);
        Assert.Fail("Activate should fail with invalid properties");
      }
      catch (AssertionException ex)
      {
        throw ex;
      }
      catch {}

      //Add a few columns
      agent.Columns.AddRange(new string[] { "JOB", "JDESC", "JBLEVEL"});

      //Bogus values - should bomb
      agent.DataSetName = "";
      // From here each block blanks exactly one property to "" while the others keep good values
      // and Columns holds three names. Each expected failure is therefore tied to that one
      // property, which is restored before the next one is blanked.
      try
      {
        agent.Activate(ws);
        Assert.Fail("Activate should fail with invalid properties");
      }
      catch (AssertionException ex)
      {
        throw ex;
      }
      catch {}
      agent.DataSetName = "myDataSet";
      agent.DataTableName = "";
      try
      {
        agent.Activate(ws);
        Assert.Fail("Activate should fail with invalid properties");
      }
      catch (AssertionException ex)
      {
        throw ex;
      }
      catch {}
      agent.DataTableName = "myDataTable";
      agent.FileAbbreviation = "";
      try
      {
        agent.Activate(ws);
        Assert.Fail("Activate should fail with invalid properties");
      }
      catch (AssertionException ex)
      {
        throw ex;
      }
      catch {}
      agent.FileAbbreviation = "QQQ";
      agent.UpdateID = "";
      try
      {
        agent.Activate(ws);
        Assert.Fail("Activate should fail with invalid properties");
      }
      catch (AssertionException ex)
      {
        throw ex;
      }
      catch {}
      agent.UpdateID = "unique";
      // Only five properties are blanked. The two DomainService names are never emptied in this
      // test.
      agent.SourceTableName = "";
      try
      {
        agent.Activate(ws);
        Assert.Fail("Activate should fail with invalid properties");
      }
      catch (AssertionException ex)
      {
        throw ex;
      }
      catch {}
    }

    [Test]
    public void Test_LoadNoCurrentConfig()
    {
      CustomFileConfigLoaderAgent agent = new CustomFileConfigLoaderAgent();
      WorkingSet ws = NewWorkingSet();

      //Set the properties
      agent.DataSetName = "myDataSet";
      agent.DataTableName = "myDataTable";
      agent.FileAbbreviation = "QQQ";
      agent.UpdateID = "unique";
      agent.SourceTableName = "JCM_MASTER_JOB";
      agent.Columns.AddRange(new string[] { "JOB", "JDESC", "JBLEVEL"});
      agent.DomainServiceDataSetName = "blah";
      agent.DomainServiceDataTableName = "blahblahblah";      

      // No file is written here, so the agent runs against a config folder that doesn't exist.
      string strPath = GetConfigFilePath(agent.FileAbbreviation);

      //Make certain the file doesn't exist
      Assert.IsFalse(File.Exists(strPath));

      //Run the agent
      agent.Activate(ws);

      //Make certain we have the table
      Assert.IsTrue(ws.Contains(agent.DataSetName));
      DataSet ds = (DataSet)ws.GetValue(agent.DataSetName);
      Assert.IsTrue(ds.Tables.Contains(agent.DataTableName));
      DataTable dt = ds.Tables[agent.DataTableName];

      // Even without a file the agent yields a table with one row and one column per Columns
      // entry, which is three here. Unchanged means no values were applied to that row after its
      // changes were last accepted.
      Assert.AreEqual(1, dt.Rows.Count);
      Assert.AreEqual(3, dt.Columns.Count);

      Assert.IsTrue(dt.Columns.Contains("JOB"));
      Assert.IsTrue(dt.Columns.Contains("JDESC"));
      Assert.IsTrue(dt.Columns.Contains("JBLEVEL"));

      Assert.AreEqual(DataRowState.Unchanged, dt.Rows[0].RowState);
    }

    [Test]
    public void Test_LoadBadColumn()
    {
      CustomFileConfigLoaderAgent agent = new CustomFileConfigLoaderAgent();
      WorkingSet ws = NewWorkingSet();

      //Set the properties - note BOGUS is not a valid column in the test scenario
      agent.DataSetName = "myDataSet";
      agent.DataTableName = "myDataTable";
      agent.FileAbbreviation = "QQQ";
      agent.UpdateID = "unique";
      agent.SourceTableName = "JCM_MASTER_JOB";
      // BOGUS joins the column list. No assertions follow Activate, so this test passes as long as
      // Activate returns without throwing.
      agent.Columns.AddRange(new string[] { "JOB", "JDESC", "JBLEVEL", "BOGUS"});
      agent.DomainServiceDataSetName = "blah";
      agent.DomainServiceDataTableName = "blahblahblah";      

      string strPath = GetConfigFilePath(agent.FileAbbreviation);

      //Make certain the file doesn't exist
      Assert.IsFalse(File.Exists(strPath));

      //Run the agent
      agent.Activate(ws);
    }

    [Test]
    public void Test_LoadValidConfig()
    {
      CustomFileConfigLoaderAgent agent = new CustomFileConfigLoaderAgent();
      WorkingSet ws = NewWorkingSet();

      //Set the properties
      agent.DataSetName = "myDataSet";
      agent.DataTableName = "myDataTable";
      agent.FileAbbreviation = "QQQ";
      agent.UpdateID = "unique";
      agent.SourceTableName = "JCM_MASTER_JOB";
      agent.Columns.AddRange(new string[] { "JOB", "JDESC", "JBLEVEL", "JESTSD"});
      agent.DomainServiceDataSetName = "blah";
      agent.DomainServiceDataTableName = "blahblahblah";

      string strPath = GetConfigFilePath(agent.FileAbbreviation);

      //Make certain the file doesn't exist
      Assert.IsFalse(File.Exists(strPath));

      //Create the folder if it doesn't exist.
      if (!Directory.Exists(Path.GetDirectoryName(strPath)))
      {
        // File.CreateText throws DirectoryNotFoundException if the config folder is missing. SetUp
        // only creates TempDSN itself.
        Directory.CreateDirectory(Path.GetDirectoryName(strPath));
      }

      //Create the file
      StreamWriter sw = File.CreateText(strPath);
      // One UpdateRows block whose DataSetName, DataTableName and id equal the agent's
      // DomainServiceDataSetName, DomainServiceDataTableName and UpdateID: "blah", "blahblahblah"
      // and "unique". It holds one UpdateRow with a value for each of the four columns.
      sw.Write("<FileConfiguration Abbreviation=\"QQQ\"><UpdateRows DataSetName=\"blah\" DataTableName=\"blahblahblah\" id=\"unique\"><UpdateRow><JOB>123</JOB><JDESC>My job</JDESC><JBLEVEL>1</JBLEVEL><JESTSD>2005-12-07</JESTSD></UpdateRow></UpdateRows></FileConfiguration>");
      sw.Flush();
      // Closing the writer releases the file handle before Activate reads the file.
      sw.Close();

      //Make certain the file exists
      Assert.IsTrue(File.Exists(strPath));

      //Run the agent
      agent.Activate(ws);

      //Make certain we have the table
      Assert.IsTrue(ws.Contains(agent.DataSetName));
      DataSet ds = (DataSet)ws.GetValue(agent.DataSetName);
      Assert.IsTrue(ds.Tables.Contains(agent.DataTableName));
      DataTable dt = ds.Tables[agent.DataTableName];

      Assert.AreEqual(1, dt.Rows.Count);
      Assert.AreEqual(4, dt.Columns.Count);

      Assert.IsTrue(dt.Columns.Contains("JOB"));
      Assert.IsTrue(dt.Columns.Contains("JDESC"));
      Assert.IsTrue(dt.Columns.Contains("JBLEVEL"));
      Assert.IsTrue(dt.Columns.Contains("JESTSD"));
      // The file's text comes back typed per column: JOB stays the string "123", JBLEVEL becomes
      // the integer 1 and JESTSD a DateTime. The table's column types, not the XML, decide each
      // value's type.
      Assert.AreEqual("123", dt.Rows[0]["JOB"]);
      Assert.AreEqual("My job", dt.Rows[0]["JDESC"]);
      Assert.AreEqual(1, dt.Rows[0]["JBLEVEL"]);
      Assert.AreEqual(new DateTime(2005, 12, 7), dt.Rows[0]["JESTSD"]);

      // Modified, where the no-file case gives Unchanged, shows the file's values were written
      // onto the one existing row after it was accepted.
      Assert.AreEqual(DataRowState.Modified, dt.Rows[0].RowState);
    }

    [Test]
    public void Test_LoadAlternateUpdate()
    {
      CustomFileConfigLoaderAgent agent = new CustomFileConfigLoaderAgent();
      WorkingSet ws = NewWorkingSet();

      //Set the properties
      agent.DataSetName = "myDataSet";
      agent.DataTableName = "myDataTable";
      agent.FileAbbreviation = "QQQ";
      // The file below still carries id "unique", so the agent's UpdateID of "other" does not
      // match its block.
      agent.UpdateID = "other"; //Not the same as the the file
      agent.SourceTableName = "JCM_MASTER_JOB";
      agent.Columns.AddRange(new string[] { "JOB", "JDESC", "JBLEVEL", "JESTSD"});
      agent.DomainServiceDataSetName = "blah";
      agent.DomainServiceDataTableName = "blahblahblah";      

      string strPath = GetConfigFilePath(agent.FileAbbreviation);

      //Make certain the file doesn't exist
      Assert.IsFalse(File.Exists(strPath));

      //Create the folder if not present.
      if (!Directory.Exists(Path.GetDirectoryName(strPath)))
      {
        Directory.CreateDirectory(Path.GetDirectoryName(strPath));
      }

      //Create the file
      StreamWriter sw = File.CreateText(strPath);
      sw.Write("<FileConfiguration Abbreviation=\"QQQ\"><UpdateRows DataSetName=\"blah\" DataTableName=\"blahblahblah\" id=\"unique\"><UpdateRow><JOB>123</JOB><JDESC>My job</JDESC><JBLEVEL>1</JBLEVEL><JESTSD>2005-12-07</JESTSD></UpdateRow></UpdateRows></FileConfiguration>");
      sw.Flush();
      sw.Close();

      //Make certain the file exists
      Assert.IsTrue(File.Exists(strPath));

      //Run the agent
      agent.Activate(ws);

      //Make certain we have the table
      Assert.IsTrue(ws.Contains(agent.DataSetName));
      DataSet ds = (DataSet)ws.GetValue(agent.DataSetName);
      Assert.IsTrue(ds.Tables.Contains(agent.DataTableName));
      DataTable dt = ds.Tables[agent.DataTableName];

      Assert.AreEqual(1, dt.Rows.Count);
      Assert.AreEqual(4, dt.Columns.Count);

      Assert.IsTrue(dt.Columns.Contains("JOB"));
      Assert.IsTrue(dt.Columns.Contains("JDESC"));
      Assert.IsTrue(dt.Columns.Contains("JBLEVEL"));
      Assert.IsTrue(dt.Columns.Contains("JESTSD"));
      // With the id mismatch the block is not applied. Every column stays DBNull and the row stays
      // Unchanged, the same result as having no file at all.
      Assert.AreEqual(DBNull.Value, dt.Rows[0]["JOB"]);
      Assert.AreEqual(DBNull.Value, dt.Rows[0]["JDESC"]);
      Assert.AreEqual(DBNull.Value, dt.Rows[0]["JBLEVEL"]);
      Assert.AreEqual(DBNull.Value, dt.Rows[0]["JESTSD"]);

      Assert.AreEqual(DataRowState.Unchanged, dt.Rows[0].RowState);
    }

    [Test]
    public void Test_LoadFromInsert()
    {
      CustomFileConfigLoaderAgent agent = new CustomFileConfigLoaderAgent();
      WorkingSet ws = NewWorkingSet();

      //Set the properties
      agent.DataSetName = "myDataSet";
      agent.DataTableName = "myDataTable";
      agent.FileAbbreviation = "QQQ";
      agent.UpdateID = "unique";
      agent.SourceTableName = "JCM_MASTER_JOB";
      agent.Columns.AddRange(new string[] { "JOB", "JDESC", "JBLEVEL", "JESTSD"});
      agent.DomainServiceDataSetName = "blah";
      agent.DomainServiceDataTableName = "blahblahblah";
      // Switches the agent to the insert form. The file below uses InsertRows and InsertRow
      // elements in place of the update ones.
      agent.ConfigType = CustomFileConfigType.CT_INSERT;

      string strPath = GetConfigFilePath(agent.FileAbbreviation);

      //Make certain the file doesn't exist
      Assert.IsFalse(File.Exists(strPath));

      //Create the folder if not present.
      if (!Directory.Exists(Path.GetDirectoryName(strPath)))
      {
        Directory.CreateDirectory(Path.GetDirectoryName(strPath));
      }

      //Create the file
      StreamWriter sw = File.CreateText(strPath);
      // Two InsertRow elements under an InsertRows block whose attributes again match the agent's
      // DomainService names and UpdateID.
      sw.Write("<FileConfiguration Abbreviation=\"QQQ\"><InsertRows DataSetName=\"blah\" DataTableName=\"blahblahblah\" id=\"unique\"><InsertRow><JOB>123</JOB><JDESC>My job</JDESC><JBLEVEL>1</JBLEVEL><JESTSD>2005-12-07</JESTSD></InsertRow><InsertRow><JOB>1234</JOB><JDESC>djfa;lsd</JDESC><JBLEVEL>1</JBLEVEL><JESTSD>2005-12-07</JESTSD></InsertRow></InsertRows></FileConfiguration>");
      sw.Flush();
      sw.Close();

      //Make certain the file exists
      Assert.IsTrue(File.Exists(strPath));

      //Run the agent
      agent.Activate(ws);

      //Make certain we have the table
      Assert.IsTrue(ws.Contains(agent.DataSetName));
      DataSet ds = (DataSet)ws.GetValue(agent.DataSetName);
      Assert.IsTrue(ds.Tables.Contains(agent.DataTableName));
      DataTable dt = ds.Tables[agent.DataTableName];

      // Two InsertRow elements give exactly two rows, in file order. Unlike the update cases, no
      // extra blank row is left, since the count would otherwise be three.
      Assert.AreEqual(2, dt.Rows.Count);
      Assert.AreEqual(4, dt.Columns.Count);

      Assert.IsTrue(dt.Columns.Contains("JOB"));
      Assert.IsTrue(dt.Columns.Contains("JDESC"));
      Assert.IsTrue(dt.Columns.Contains("JBLEVEL"));
      Assert.IsTrue(dt.Columns.Contains("JESTSD"));
      Assert.AreEqual("123", dt.Rows[0]["JOB"]);
      Assert.AreEqual("My job", dt.Rows[0]["JDESC"]);
      Assert.AreEqual(1, dt.Rows[0]["JBLEVEL"]);
      Assert.AreEqual(new DateTime(2005, 12, 7), dt.Rows[0]["JESTSD"]);

      Assert.AreEqual("1234", dt.Rows[1]["JOB"]);
      Assert.AreEqual("djfa;lsd", dt.Rows[1]["JDESC"]);
      Assert.AreEqual(1, dt.Rows[1]["JBLEVEL"]);
      Assert.AreEqual(new DateTime(2005, 12, 7), dt.Rows[1]["JESTSD"]);

      // Both rows are Added, showing they were appended rather than written over an existing row.
      Assert.AreEqual(DataRowState.Added, dt.Rows[0].RowState);
      Assert.AreEqual(DataRowState.Added, dt.Rows[1].RowState);
    }

    /// <summary>
    /// Gives each test its own empty WorkingSet, so no DataSet from an earlier Activate can be
    /// found under the same name.
    /// </summary>
    private WorkingSet NewWorkingSet()
    {
      return new WorkingSet();
    }
  }
}
