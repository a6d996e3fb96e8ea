/*
 * Rate modifiers numbered 1 to 12, each with Description text; values 1 to 8 pair markup or mark
 * down, as a percentage or a fixed value, with UnitRate or MRP.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum MRPTypeModifierList
    {
        [Description("Markup % on UnitRate")]
        MarkuponUnitRate = 1,
        [Description("Markup Value on UnitRate")]
        MarkupValueonUnitRate = 2,
        [Description("Mark Down % on UnitRate")]
        MarkDownonUnitRate = 3,
        [Description("Mark Down Value on UnitRate")]
        MarkDownValueonUnitRate = 4,
        [Description("Markup % on MRP")]
        MarkuponMRP = 5,
        [Description("Markup Value on MRP")]
        MarkupValueonMRP = 6,
        [Description("Mark Down % on MRP")]
        MarkDownonMRP = 7,
        [Description("Mark Down Value on MRP")]
        MarkDownValueonMRP = 8,
        /// <summary>
        /// Across 1 to 10, each odd value's Description names a percentage and each even one a
        /// fixed value.
        /// </summary>
        [Description("Markup % on New UnitRate")]
        MarkuponNewUnitRate = 9,
        [Description("Markup Value on New UnitRate")]
        MarkupValueonNewUnitRate = 10,
        [Description("Multiply With MRP")]
        MultiplyWithMRP = 11,
        [Description("None/Manual")]
        None = 12
    }
}
