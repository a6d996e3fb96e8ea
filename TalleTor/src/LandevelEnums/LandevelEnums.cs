/*
 * Enumerations whose members carry System.ComponentModel Description attributes, which attach
 * display text such as "Credit Note" to CreditNote. Explicit numbers fix a member's stored value,
 * and a member without one takes the previous value plus one.
 */
using System.ComponentModel;
using System.Linq.Expressions;

namespace TalleTor.LandevelEnums
{
    public enum TransactionType
    {
        [Description("Normal")]
        Normal = 0,
        [Description("Credit Note")]
        CreditNote = 1,
        [Description("Debit Note")]
        DebitNote = 2,
        /// <summary>
        /// By implicit numbering Insert is 3 and DeliveryReturn is 4, and neither has a
        /// Description. Adding or reordering members above them changes these values.
        /// </summary>
        Insert,
        DeliveryReturn
    }
    /// <summary>
    /// Numbering starts at 1, so the members run from 1 to 12, with None as 12. The default value 0
    /// matches no member.
    /// </summary>
    public enum UnitRateTypeModifierList
    {
        [Description("Markup % on UnitRate")]
        MarkuponUnitRate = 1,
        [Description("Markup Value on UnitRate")]
        MarkupValueonUnitRate,
        [Description("Mark Down % on UnitRate")]
        MarkDownonUnitRate,
        [Description("Mark Down Value on UnitRate")]
        MarkDownValueonUnitRate,
        [Description("Markup % on MRP")]
        MarkuponMRP,
        [Description("Markup Value on MRP")]
        MarkupValueonMRP,
        [Description("Mark Down % on MRP")]
        MarkDownonMRP,
        [Description("Mark Down Value on MRP")]
        MarkDownValueonMRP,
        [Description("Mark Down % on New MRP")]
        MarkDownonNewMRP,
        [Description("Mark Down Value on New MRP")]
        MarkDownValueonNewMRP,
        [Description("Multiply With Unit Rate")]
        MultiplyWithUnitRate,
        [Description("None/Manual")]
        None
    }
    public enum UserLog
    {
        [Description("Login")]
        Login = 1,
        [Description("Logout")]
        Logout = 2,
        [Description("Synchronization Login")]
        SynchronizationLogin = 3,
        [Description("Synchronization Logout")]
        SynchronizationLogout = 4,
        [Description("Access Denied")]
        AccessDenied = 5,
        [Description("User Name Wrong")]
        UserNameWrong = 6,
        [Description("User Password Wrong")]
        UserPasswordWrong = 7,
    }
    public enum VoucherCharacter
    {
        [Description("Space<>")]
        Space = 1,
        [Description("_")]
        Underscore = 2,
        [Description("-")]
        Hyphen = 3
    }
}
