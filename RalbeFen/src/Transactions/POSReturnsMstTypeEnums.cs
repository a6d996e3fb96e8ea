namespace RalbeFen.Transactions
{
    /// <summary>
    /// The master type ids the point-of-sale returns gives its labels and the round-off combo box
    /// for the configuration screen; the values are those its sibling screens
    /// (AccPOSWithoutFinancialPostingUC) set as numbers.
    /// </summary>
    public enum MstTypeIdForForms
    {
        Party = 5,
        Branch = 7,
        Location = 8,
        StorageBin = 9,
        Customer = 22
    }

    public enum Common1038
    {
        RoundoffTypes = 10
    }
}
