/*
 * Turns an enum value into display text, using its Description attribute when present and
 * otherwise the value's own name.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Windows;
using System.Drawing.Printing;


namespace IxneTor
{
    public static class PrintLibHelper
    {
        public static string GetEnumDescription(Enum value)
        {
            // Flag combinations or undefined numeric values yield names like "A, B" or "5" that
            // match no field, so fi is null.
            FieldInfo fi = value.GetType().GetField(value.ToString());

            if (fi != null)
            {
                DescriptionAttribute[] attributes =
                    (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attributes != null && attributes.Length > 0)
                    return attributes[0].Description;
            }

            // Fallback when no matching field or no Description is found.
            return value.ToString();
        }
    }
}
