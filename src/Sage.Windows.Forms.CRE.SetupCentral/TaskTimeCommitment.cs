/*
 * Two time-commitment levels; an unset value reads as Moderate, the first.
 */
namespace Sage.Windows.Forms.CRE.SetupCentral
{
    public enum TaskTimeCommitment
    {
        Moderate,
        Extended
    }
}
