using System;

namespace TalleTor
{
    /// <summary>An enum value as the number it stands for.</summary>
    public static class EnumExtensions
    {
        public static int ToInt(this Enum value)
        {
            return Convert.ToInt32(value);
        }
    }
}
