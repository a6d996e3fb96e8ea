/*
 * Declares the floor master screen as a BaseMasterUC bound to the Floor master type id; the
 * configuration constructor passes true to the base along with that id, whatever its argument.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor;
using System.Windows.Markup;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using TalleTor.Rules;
using RalbeFen.Helpers;

namespace RalbeFen
{
    public class FloorMst : BaseMasterUC
    {

        public FloorMst() : base(Convert.ToInt32(LandevelEnums.MstTypeId.Floor))
        {

        }
        public FloorMst(bool forConfiguration) : base(true, Convert.ToInt32(LandevelEnums.MstTypeId.Floor))
        {

        }
    }
}
