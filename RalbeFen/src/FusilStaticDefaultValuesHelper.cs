using System;

namespace TalleTor
{
    /// <summary>
    /// The date range the date pickers offer: the range of the database's datetime columns.
    /// </summary>
    public static class FusilStaticDefaultValuesHelper
    {
        public static readonly DateTime Min_DateTime = new DateTime(1753, 1, 1);
        public static readonly DateTime Max_DateTime = new DateTime(9999, 12, 31);
    }
}
