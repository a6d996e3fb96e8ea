namespace TalleTor
{
    /// <summary>
    /// The captions the views take by name ({x:Static FusilMessages.LS_...}).
    /// </summary>
    public static class FusilMessages
    {
        public static string LS_Date = "Date";
        public static string LS_Branch = "Branch";
    }
}
