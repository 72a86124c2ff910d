namespace Sage.Business.CRE.SetupCentral
{
    /// <summary>
    /// The order in which file overrides are applied.
    /// </summary>
    public enum OverrideLevels
    {
        Static,
        Industry,
        Custom
    }
}
