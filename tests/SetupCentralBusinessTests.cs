/*
 * Checks ConfigurationService task handling on an empty temporary data folder. One test shows that
 * a state written through one instance is read back through a second instance, along with the
 * derived checks on prior tasks, finished tasks and the next task. The other checks the task order
 * and the rejection of an unknown task id.
 */
using System;
using System.IO;
using NUnit.Framework;
using Sage.Business.CRE.SetupCentral;
using Sage.Data.CRE;

namespace Tests
{
	/// <summary>
	/// The business layer of the setup hub on a data folder of its own.
	/// </summary>
	[TestFixture]
	public class SetupCentralBusinessTests
	{
		private string _dataFolder;

		[SetUp]
		public void SetUp()
		{
			_dataFolder = Path.Combine(Path.GetTempPath(), "SetupCentralBusinessTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_dataFolder);
			// ConfigurationService instances created afterwards store their state in this folder.
			CurrentConnectionInfo.SetAccountingInfo(new AccountingConnectionInfo(_dataFolder));
		}

		[TearDown]
		public void TearDown()
		{
			Directory.Delete(_dataFolder, true);
		}

		[Test]
		public void TaskSetCompleteByTheHubReadsAsFinishedThroughAnotherInstance()
		{
			ConfigurationService hub = new ConfigurationService();
			ConfigurationService registry = new ConfigurationService();
			string first = registry.SetupTasks[0];
			string second = registry.SetupTasks[1];
			// Before any task is complete, the second task is blocked by the first and no task
			// counts as finished.
			Assert.IsFalse(registry.AllPriorTasksAreComplete(second));
			Assert.IsFalse(registry.AnyTaskHasFinished);

			// Written through one instance and read through the other; Complete reads back as
			// Finished, and NextTask moves on to the second task.
			hub.SetSetupTaskState(first, SetupTaskState.Complete);

			Assert.AreEqual(SetupTaskState.Finished, registry.GetSetupTaskState(first));
			Assert.IsTrue(registry.AllPriorTasksAreComplete(second));
			Assert.IsTrue(registry.AnyTaskHasFinished);
			Assert.AreEqual(second, registry.NextTask);
		}

		[Test]
		public void TasksAreListedInSequenceOrderAndUnknownIdsAreRejected()
		{
			ConfigurationService config = new ConfigurationService();
			CollectionAssert.AreEqual(new[] { "BB", "GL", "CM" }, config.SetupTasks);
			// An id that is not among SetupTasks throws ArgumentException rather than returning a
			// path.
			Assert.Throws<ArgumentException>(() => config.GetConfigFilePath("NOSUCHTASK"));
		}
	}
}
