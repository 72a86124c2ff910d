namespace Sage.Business.CRE.SetupCentral
{
    /// <summary>
    /// Progress of a Setup Central task.  The hub and the task registry use different
    /// names for the same states, so each state carries both names.
    /// </summary>
    public enum SetupTaskState
    {
        NotStarted = 0,
        NotBegun = 0,
        Launched = 1,
        InProgress = 1,
        Complete = 2,
        Finished = 2
    }

    /// <summary>
    /// The order in which file overrides are applied.
    /// </summary>
    public enum OverrideLevels
    {
        Static,
        Industry,
        Custom
    }

    /// <summary>
    /// How a custom file configuration applies its rows: update the existing rows or insert new ones.
    /// </summary>
    public enum CustomFileConfigType
    {
        CT_UPDATE,
        CT_INSERT
    }

    /// <summary>
    /// Receives the nodes applied while a file is created.
    /// </summary>
    public interface IFileCreationServiceMonitor
    {
        void MonitorAppliedNodes(string strXmlNode, System.Xml.XmlNode baseNode, OverrideLevels overrideLevel);
    }
}
