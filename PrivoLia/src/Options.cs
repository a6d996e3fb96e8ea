namespace PrivoLia
{
    /// <summary>
    /// The choice that stands for every entry of a selection list (its text is shown through ToString()).
    /// </summary>
    public enum Options
    {
        All
    }
}
