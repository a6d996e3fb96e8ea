using System;

namespace PrivoLia
{
    /// <summary>
    /// Small shared helpers of the transaction screens.
    /// </summary>
    public static class CommonMethods
    {
        /// <summary>
        /// A new unique id that ties the rows of one screen's saves together.
        /// </summary>
        public static string SyncId()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
