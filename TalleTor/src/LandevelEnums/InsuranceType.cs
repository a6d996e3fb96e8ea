/*
 * Two account kinds: PatientAccount is 1 and InsuranceAccount is 2.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum InsuranceType
    {
        [Description("Patient Account")]
        PatientAccount = 1,
        [Description("Insurance Account")]
        InsuranceAccount = 2
    }
}
