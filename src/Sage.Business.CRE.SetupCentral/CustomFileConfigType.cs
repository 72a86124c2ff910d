namespace Sage.Business.CRE.SetupCentral
{
    /// <summary>
    /// How a custom file configuration applies its rows: update the existing rows or insert new ones.
    /// </summary>
    public enum CustomFileConfigType
    {
        CT_UPDATE,
        CT_INSERT
    }
}
