namespace Sage.Business.CRE.SetupCentral
{
    /// <summary>
    /// Receives the nodes applied while a file is created.
    /// </summary>
    public interface IFileCreationServiceMonitor
    {
        void MonitorAppliedNodes(string strXmlNode, System.Xml.XmlNode baseNode, OverrideLevels overrideLevel);
    }
}
