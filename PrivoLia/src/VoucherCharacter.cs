/*
 * Names three characters, coded one to three, each with its symbol or a label as Description.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public enum VoucherCharacter
    {
        [Description(description:"Space<>")]
                Space = 1,

        [Description(description: "_")]
        Underscore = 2,

        [Description(description: "-")]
                Hyphen = 3,
    }
}
