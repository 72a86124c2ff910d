namespace Sage.Data
{
    /// <summary>
    /// The description mode the data driver reads from the parameter block, stored as an int.
    /// No mode is named by the code; a fresh block holds 0.
    /// </summary>
    public enum DescriptionModeEnum
    {
    }
}
