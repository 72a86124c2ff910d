/*
 * Two task styles; Simple is zero, so an unset value reads Simple.
 */
namespace Sage.Windows.Forms.CRE.SetupCentral
{
    public enum TaskStyle
    {
        Simple,
        Normal
    }
}
