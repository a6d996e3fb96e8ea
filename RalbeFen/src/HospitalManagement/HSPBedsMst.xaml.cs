/*
 * Ties the shared BaseMasterUC master screen to the HSP_BEDS type id; the bool overload calls the
 * base overload that takes a leading true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.LandevelEnums;



namespace RalbeFen.HospitalManagement
{
    public class HSPBedsMst : BaseMasterUC
    {
        public HSPBedsMst() : base(Convert.ToInt32(MstTypeId.HSP_BEDS))
        {
        }
        
        public HSPBedsMst(bool forConfiguration)
            : base(true, Convert.ToInt32(MstTypeId.HSP_BEDS))
        {
        }
    }
}
