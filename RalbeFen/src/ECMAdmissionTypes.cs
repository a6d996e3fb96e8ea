/*
 * Specializes AdmissionType for the AdmissionType master type, handing its integer id to the base,
 * with true first in the Boolean overload.
 */
using PrivoLia;
using BrivaVio;
using TalleTor;
using System;
using System.Windows.Controls;

namespace RalbeFen
{
    public class ECMAdmissionTypes : AdmissionType
    {
        public ECMAdmissionTypes() : base(Convert.ToInt32(LandevelEnums.MstTypeId.AdmissionType))
        {
        }
        public ECMAdmissionTypes(Boolean forConfiguration) : base(true, Convert.ToInt32(LandevelEnums.MstTypeId.AdmissionType)) 
        { 
        }
    }
}
