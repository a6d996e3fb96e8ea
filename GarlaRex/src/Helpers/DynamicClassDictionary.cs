using System.Collections.Generic;

namespace GarlaRex.Helpers
{
    public static class DynamicClassDictionary
    {
        /// <summary>
        /// Cache of compiled rule instances keyed by function name; shared process-wide, with no
        /// locking.
        /// </summary>
        public static Dictionary<string, object> ClassDic = new Dictionary<string, object>();
    }
}
