/*
 * Kinds of service, numbered 1 to 3 with display text; zero is unnamed.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum ServiceType
    {
        [Description("Free")]
        Free= 1,
        [Description("Paid")]
        Paid=2,
        [Description("Accidental")]
        Accidental=3
    }
}
