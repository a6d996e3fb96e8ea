namespace RalbeFen
{
    /// <summary>
    /// A stage's issue status in the stages execution report (the id looked up in the issue
    /// status list), numbered in order; they may not match the stored ids.
    /// </summary>
    public enum StockIssueStatus
    {
        Stock_Available = 1,
        Partially_Available,
        Not_Available
    }

    /// <summary>
    /// A stage's Status: 1 is finished, as the stages execution save reads it; not finished is
    /// Pending.
    /// </summary>
    public enum StagesExecutionStatus
    {
        Pending = 0
    }

    /// <summary>
    /// A stage's Started flag: 1 is started, as the stages execution save reads it.
    /// </summary>
    public enum StagesExecutionStarted
    {
        Not_Started = 0,
        Started = 1
    }
}
