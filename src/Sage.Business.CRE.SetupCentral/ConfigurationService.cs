using System;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;

using Sage.Configuration;
using Sage.Diagnostics;

namespace Sage.Business.CRE.SetupCentral
{
    /// <summary>
    /// Class that exposes configuration services to consuming components
    /// </summary>
	[CLSCompliant(false)]
	public class ConfigurationService
	{
        public ConfigurationService()
        {
        }

        /// <summary>
        /// Returns the purpose specific Setup Central configuration settings stored
        /// in the IndustryConfiguration.xml configuration file.  If no such file 
        /// exists, an IndustryConfiguration object is created and returned.
        /// </summary>
        public IndustryConfiguration Industry
        {
            get
            {
                if (_industryConfiguration == null)
                {
                    _industryConfiguration = new IndustryConfiguration();
                }
                return _industryConfiguration;
            }
        }

        /// <summary>
        /// Provides access to the configuration settings for the
        /// current Setup Central data folder.  If no such configuration
        /// settings exist, an object of this type is created.
        /// </summary>
        public DatabaseFolderSettings DataFolderSettings
        {
            get
            {
                if (_dataFolderSettings == null)
                {
                    _dataFolderSettings = new DatabaseFolderSettings();
                }
                return _dataFolderSettings;
            }
        }

        /// <summary>
        /// Returns solution specific configuration file settings for
        /// this Setup Central instance.
        /// </summary>
        public FileConfiguration FileConfiguration
        {
            get
            {
                if (_fileConfiguration == null)
                {
                    _fileConfiguration = new FileConfiguration();
                }
                return _fileConfiguration;
            }
        }

        /// <summary>
        /// Builds and returns the ordered list of available Setup Central Tasks
        /// </summary> 
        public StringCollection SetupTasks
        {
            get
            {
                // ReadSetupTasks only reads from disk the first time it runs. Later calls return
                // the same cached collection, so task files added after that are not seen by this
                // instance.
                ReadSetupTasks();
                return _setupTasks;
            }
        }

        public static string SetupCentralFilesFolder
        {
            get
            {
                return Path.Combine(TaskConfigurationFolder, "Files");
            }
        }

        public static string SetupCentralSupportingFilesFolder
        {
            get
            {
                return Path.Combine(TaskConfigurationFolder, "Supporting Files");
            }
        }

        public static string TaskConfigurationFolder
        {
            get
            {
                // All Setup Central task files are read from this fixed subfolder of the shared
                // configuration location.
                return Path.Combine(Sage.Configuration.LibraryManager.SharedConfigLocation, "CRE\\SetupCentral");
            }
        }

        /// <summary>
        /// Returns or configures the current Setup Central instance state.
        /// </summary>
        public SetupState SetupCentralState
        {
            get
            {
                return DataFolderSettings.SetupState;
            }
            set
            {
                DataFolderSettings.SetupState = value;
            }
        }

        /// <summary>
        /// Returns the first not yet completed setup task.
        /// </summary>
        public string NextTask
        {
            get
            {
                // An empty string is returned when there are no tasks, or when the last task in
                // sequence is already finished.
                string nextTask = "";

                if ((SetupTasks != null) && (SetupTasks.Count > 0))
                {
                    // Iterate the setup tasks backward and determine the first not yet started or
                    // still in-progress setup task.  
                    for (int i = SetupTasks.Count - 1; i >= 0; i--)
                    {
                        // Tasks are walked from last to first, so the loop ends at the last
                        // finished task and nextTask is left holding the earliest task after it.
                        // For example, with states [Finished, NotStarted, Finished, NotStarted]
                        // the result is the fourth task, not the second. If the last task is
                        // finished, the result is an empty string.
                        if (GetSetupTaskState(SetupTasks[i]) == SetupTaskState.Finished)
                        {
                            break;
                        }
                        else
                        {
                            nextTask = SetupTasks[i];
                        }
                    }
                }

                return nextTask;
            }
        }

        /// <summary>
        /// Returns true if any of the defined setup tasks have reached the finished state.
        /// </summary>
        public bool AnyTaskHasFinished
        {
            get
            {
                bool foundOne = false;

                foreach (string task in SetupTasks)
                {
                    if (GetSetupTaskState(task) == SetupTaskState.Finished)
                    {
                        foundOne = true;
                        break;
                    }
                }

                return foundOne;
            }
        }

        /// <summary>
        /// Returns true if any of the defined setup tasks have been started.
        /// </summary>
        public bool AnyTaskHasStarted
        {
            get
            {
                bool foundOne = false;

                foreach (string task in SetupTasks)
                {
                    if (GetSetupTaskState(task) != SetupTaskState.NotStarted)
                    {
                        foundOne = true;
                        break;
                    }
                }

                return foundOne;
            }
        }

        /// <summary>
        /// Returns the task configuration settings for the specified Setup Central task ID.
        /// </summary>
        /// <param name="taskID">Task ID.  Valid values are found in the Setup Central task configuration
        /// files, which are located in the shared configuration folder (CRE\SetupCentral)</param>
        public XmlNode GetTaskConfiguration(string taskID)
        {
            XmlNode configuration = null;

            string taskConfigFile = GetConfigFilePath(taskID);

            // GetConfigFilePath throws for an unknown ID rather than returning an empty string, so
            // the empty-path branch is reached only if a task was mapped to an empty path.
            if (taskConfigFile.Length > 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(taskConfigFile);
                configuration = doc;
            }

            return configuration;
        }

        /// <summary>
        /// Returns the the fully qualified configuration file path
        /// for the specified setup central task ID.
        /// </summary>
        /// <param name="taskID">Setup Central Task ID</param>
        public string GetConfigFilePath(string taskID)
        {
            // This call makes sure _configFileMap is built before the lookup. Without it the map
            // would be null on first use.
            ReadSetupTasks();

            string configFilePath = "";

            if (_configFileMap.Contains(taskID))
            {
                configFilePath = (string)_configFileMap[taskID];
            }
            else
            {
                // Unknown task IDs are rejected with an exception rather than mapped to an empty
                // path. Callers must pass an ID found in a task file.
                throw new ArgumentException(string.Format("Unsupported setup task ID: {0}", taskID ));
            }

            return configFilePath;
        }

        /// <summary>
        /// Retrieves the state of a specified setup task.  The state is persists to disk
        /// such that tasks that don't actually touch data such as a Get Started Tour will
        /// still return an accurate value that indicates that at least the task was visited
        /// and presumably the user was shown the overview.
        /// </summary>
        /// <param name="taskID">Setup Central Task ID</param>
        public SetupTaskState GetSetupTaskState(string taskID)
        {
            // A missing data store, an empty stored value or a value that does not parse all count
            // as NotStarted.
            SetupTaskState state = SetupTaskState.NotStarted;

            if (DataFolderSettings.DataStore != null)
            {
                string taskState = DataFolderSettings.DataStore.GetValue(_taskStatesPath, taskID);

                if (taskState.Length > 0)
                {
                    try
                    {
                        // Enum.Parse is case-sensitive here, so the stored text must match a
                        // member name exactly, as written by SetSetupTaskState through ToString.
                        state = (SetupTaskState)Enum.Parse(typeof(SetupTaskState),taskState);
                    }
                    catch
                    {
                        // Don't worry if the value can't be parsed into a SetupTaskState.
                    }
                }
            }

            return state; 
        }

        /// <summary>
        /// Persists the state of the specified setup task to disk.
        /// </summary>
        /// <param name="taskID">Setup Central Task ID</param>
        /// <param name="state">The state information to persist.</param>
        public void SetSetupTaskState(string taskID, SetupTaskState state)
        {
            if (DataFolderSettings.DataStore != null)
            {
                // The state is stored as the enum member name so that GetSetupTaskState can parse
                // it back. With no data store the call does nothing and the state is not kept.
                DataFolderSettings.DataStore.SetValue(_taskStatesPath, taskID, state.ToString());
            }
        }

        /// <summary>
        /// Determines if all the specified task's predecessor tasks have been completed.
        /// </summary>
        /// <param name="taskID">Setup Central Task ID</param>
        public bool AllPriorTasksAreComplete(string taskID)
        {
            bool priorComplete = true;

            // An empty ID, or having no tasks, counts as all prior tasks complete. An ID that is
            // not in the list is checked against every task.
            if (SetupTasks != null && SetupTasks.Count > 0 && taskID != string.Empty)
            {
                // The loop stops at the first unfinished predecessor or at the task itself. Tasks
                // after taskID in the sequence are never checked.
                for (int i = 0; i < SetupTasks.Count && priorComplete != false; i++)
                {
                    if (SetupTasks[i] == taskID)
                    {
                        break;
                    }
                    if (GetSetupTaskState(SetupTasks[i]) != SetupTaskState.Finished)
                    {
                        priorComplete = false;
                    }
                }
            }

            return priorComplete;
        }

        // The setup tasks are defined in a series of XML files that describe the tasks
        // and configure specific UI elements used to perform those tasks.
        private void ReadSetupTasks()
        {
            if (_setupTasks == null)
            {
                StringCollection setupTasks = new StringCollection();
                Hashtable configFileMap = new Hashtable();

                // The setup tasks use the Sequence property to specify the ordering of Setup Central tasks.
                // Sort the tasks by sequence when reading them from the configuration files.
                Hashtable idMap = new Hashtable();
                ArrayList idList = new ArrayList();

                // Read the Setup Central task configuration files.
                string[] taskFiles = Directory.GetFiles(TaskConfigurationFolder,"*.xml");
                foreach (string taskFile in taskFiles)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(taskFile);
                    XmlNodeReader reader = new XmlNodeReader(doc);
                    reader.MoveToContent();
                    // Files with no root ID or Sequence attribute are skipped, so they are neither
                    // listed nor resolvable through GetConfigFilePath.
                    if ((reader["ID"] != null) && (reader["ID"] != string.Empty) &&
                        (reader["Sequence"] != null) && (reader["Sequence"] != string.Empty))
                    {
                        // Sequence is parsed as Int16, so values outside -32768..32767 or
                        // non-numeric text throw and stop the whole read. The short is widened to
                        // int before boxing, which lets the (int) unbox below succeed.
                        int sequence = XmlConvert.ToInt16(reader["Sequence"]);

                        if (!idMap.Contains(sequence))
                        {
                            // Record the task ID's sequence.
                            idList.Add(sequence); 
                            idMap[sequence] = new ArrayList();
                        }

                        // Add the task ID, by sequence, to the cross reference. Tasks that share a
                        // sequence are kept in the order they were read.
                        ((ArrayList)idMap[sequence]).Add(reader["ID"]);

                        // Record the fully qualified path to the configuration settings file.
                        configFileMap.Add(reader["ID"], taskFile);
                    }
                }

                // Sort the task ID's by sequence.
                idList.Sort();

                // Finally construct the list, in order of sequence, of Setup Central task ID's.
                for (int i = 0; i < idList.Count; i++)
                {
                    int sequence = (int)idList[i];
                    foreach (string id in (ArrayList)idMap[sequence])
                        setupTasks.Add(id);
                }

                // Kept only once every file was read, so a failed read is tried again on the next call.
                _configFileMap = configFileMap;
                _setupTasks = setupTasks;
            }
        }

        // This path specifies where the Setup Central task states are persisted to disk.
        private const string _taskStatesPath = "SetupTaskStates";  

        // Holds the ID's of the Setup Central tasks.  The order of tasks is determined by specifying
        // a Sequence value in each Setup Central task file.
        private StringCollection _setupTasks;

        // Provides a hashtable with Setup Central task ID's as keys and the corresponding fully qualified
        // path to the configuration file describing that Setup Central task.
        private Hashtable _configFileMap;

        private IndustryConfiguration _industryConfiguration;
        private DatabaseFolderSettings _dataFolderSettings;
        private FileConfiguration _fileConfiguration;
    }
}
