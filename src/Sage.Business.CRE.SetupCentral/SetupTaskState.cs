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
}
