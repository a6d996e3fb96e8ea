/*
 * Order kinds. Service and Product have no label and take the next values, 3 and 4.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum OrderType
    {
        [Description("BN")]
        BN=1,
        [Description("MTO")]
        MTO=2,
        Service,
        Product
    }
}
