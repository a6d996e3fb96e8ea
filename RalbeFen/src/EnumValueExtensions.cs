using System;

namespace RalbeFen
{
    /// <summary>
    /// An enum member's number, as the screens' request XML carries it (e.g. a pending type's id,
    /// a menu item's id).
    /// </summary>
    public static class EnumValueExtensions
    {
        public static long ToLong(this Enum value)
        {
            return Convert.ToInt64(value);
        }

        public static int ToInt32(this Enum value)
        {
            return Convert.ToInt32(value);
        }

        public static int ToInt(this Enum value)
        {
            return Convert.ToInt32(value);
        }
    }
}
