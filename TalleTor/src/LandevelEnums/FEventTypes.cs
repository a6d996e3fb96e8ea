/*
 * Event kinds numbered implicitly from LostFocus = 0, so None is 6.
 */
namespace TalleTor.LandevelEnums
{
    public enum FEventTypes
    {
        LostFocus,
        RowAdd,
        CarryForwardHeaderValueToBody,
        Checked,
        sa,
        ba,
        None,
        CarryForwardHeaderToBody
    }
}
