/*
 * Vehicle type master screen. Both constructors pass the VehicleType master id to BaseMasterUC,
 * and the second also passes true, which is used for configuration.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GarlaRex;
using TalleTor;
using GarlaRex.Helpers;
using Newtonsoft.Json.Linq;
using ZendaVan;

namespace RalbeFen
{
    public class VehicleTypes : BaseMasterUC
    {
        public VehicleTypes()
            : base(Convert.ToInt32(LandevelEnums.MstTypeId.VehicleType))
        {

        }

        public VehicleTypes(bool forConfiguration)
            : base(true,Convert.ToInt32(LandevelEnums.MstTypeId.VehicleType))
        {

        }
    }
}
